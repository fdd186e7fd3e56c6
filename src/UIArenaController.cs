/*
 * Runs the client side of the arena screen. OnCreate snapshots the player, loads the saved arena
 * lineup into the six-slot formationID array, registers response handlers and asks the server for
 * arena data. UI callbacks then edit that array, keeping leaderIndex pointing at the leader's
 * slot. Outgoing requests are answered through the registered handlers. An accepted attack fills
 * the shared BattleOriginalInfo singleton and posts the fight orders to a verification server over
 * HTTP. Its reply lands in ProcessHttpResp, and the server's result message finally starts the
 * battle.
 */
using UnityEngine;
using com.tellaren.protocol;
using Libra.Unity.UI;
using g.http;
using g.net;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using PActorContent = com.tellaren.legend.net.protocol.PActorContent;

public class UIArenaController : LIBUnityUIObj<UIArena>
{
    /// <summary>
    /// Slot value 0 means an empty slot; GetTeamNumOfPeople, IsGridIsNull and SetDefaultLeader all
    /// read it that way.
    /// </summary>
    public int[] formationID = new int[6];//获取自己历史阵容，用六个id表示

    GHttpClient httpClient;

    // 以下是竞技场发送过来的数据
    public PArena arena;//竞技场信息，包含自身排名，可挑战的5个对手信息

    /// <summary>
    /// Set only by SetIsBattleCD, which runs once in OnCreate; nothing in this class updates it
    /// after a cooldown purchase.
    /// </summary>
    public bool isBattleCD;//true:pvp战斗cd
    public PBattleFormation arenaFormation;//玩家竞技场阵容(引用)

    public int leaderIndex;//领队索引 0-5
    public int leaderID;//保存一份id
    public double CDTime;//CD时间，从配表中获得

    public long deltaTime;//成功挑战时间和现在的时间差（秒）

    public int npcID;//0：是真实玩家的pid，其他：npc形象（人体和npcID码都是int32）

    /// <summary>
    /// -1 means no slot is waiting for a pick; both list callbacks return to -1 once they finish.
    /// </summary>
    int clickedIndex;//选角界面时点击位置
    public int arenaBattleTimes;//剩余挑战次数
    LogicCharacterList modifyFormation;//调整阵容的界面
    UIArenaRankController arenaRankController;
    LogicArenaShop logicArenaShop;//竞技场商店界面
    public int battlePoint;

    protected override void OnCreate()
    {
        base.OnCreate();

        // Reset the shared battle state before anything else reads it; HistoryBest is set again
        // from the fresh player data when an attack is accepted.
        BattleOriginalInfo.GetInstance().LevelID = 1;
        BattleOriginalInfo.GetInstance().SixManIndex = -1;
        BattleOriginalInfo.GetInstance().SixManCharacter = null;
        BattleOriginalInfo.GetInstance().HistoryBest = GameData.GetInstance().Player.playerFight.bestRanking;
        Debug.LogError("+++"+BattleOriginalInfo.GetInstance().HistoryBest);
        // CDTime must be computed before SetIsBattleCD runs below, because that method compares
        // against it.
        this.CDTime = g.formula.GFormula.runFormula(ConstantData.Frm_ArenaCooling);
        // Copy of the player taken before any of the responses below replace GameData's Player.
        BattleOriginalInfo.GetInstance().OldPlayer = new PPlayer();
        BattleOriginalInfo.GetInstance().OldPlayer.Replace1(GameData.GetInstance().Player);

        // Every reply to this client is routed to ProcessHttpResp, so SendToBattleServer needs no
        // callback of its own.
        this.httpClient = new GHttpClient(new GDefaultHttpCoder(this.ProcessHttpResp), LegendRoot.GetInstance(), 6f);
        GDefaultHttpCoder.factory = new g.net.GPFactory(com.battle.check.GProtocolFactory.newInstance);//注册发送给验算服务器信息的全局工厂方法

        // Stays -1 when GetFormationData finds no arena formation, or when the saved leader id is
        // not in any slot.
        this.leaderIndex = -1;


        GetFormationData();

        this.SetPrefab("UI/Arena/UIArena");

        SetIsBattleCD();

        this.logicArenaShop = new LogicArenaShop();

        this.UIScript.SetController(this);
        this.UIScript.showLeaderSelectTips = new UIArena.NoParamFunc(ShowLeaderSelectTips);
        this.UIScript.setLeader = new UIArena.OneParamFunc(SetLeader);
        this.UIScript.isGridIsNull = new UIArena.IsGridIsNull(IsGridIsNull);
        this.UIScript.onExchangeChar = new UIArena.ExchangeChar(OnExchangeChar);

        // Each handler is registered before the refresh request at the end, so the first arena
        // reply reaches OnGetArenaEnemy; OnDestroy cancels the same id and handler pairs.
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1041, OnGetArenaEnemy);
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1011, OnSaveFormation);
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(3, OnUpdatePlayerData);
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1042, OnAttackAneraRival);
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(10, ArenaBattleResultListener);
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1043, OnBuyAneraCooling);
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1062, OnBuyArenaBattleTimes);
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1076, OnGetArenaFormationInfo);
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1086, OnGetArenaMarket);

        if (GameData.GetInstance().Arena == null)//只是进入竞技场阵容，竞技场未初始化，0
        {
            SendRefreshArenaEnemy(0);
        }
        else//进入过竞技场主界面 1
        {
            SendRefreshArenaEnemy(1);
        }
    }

    /// <summary>
    /// Unregistering mirrors OnCreate one for one; a handler left registered would keep calling
    /// into a destroyed controller.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1041, OnGetArenaEnemy);
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1011, OnSaveFormation);
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(3, OnUpdatePlayerData);
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1042, OnAttackAneraRival);
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(10, ArenaBattleResultListener);
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1043, OnBuyAneraCooling);
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1062, OnBuyArenaBattleTimes);
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1076, OnGetArenaFormationInfo);
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1086, OnGetArenaMarket);
        this.arenaFormation = null;
    }

    /// <summary>
    /// Takes the first player formation with ftype 3, the same type GetNowFormationCopy writes. It
    /// copies its six members into formationID and finds the slot holding its leader. With none,
    /// formationID and leaderIndex keep their earlier values.
    /// </summary>
    public void GetFormationData()
    {
        for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
        {
            if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == 3)
            {
                Debug.Log("存在竞技场阵容！");
                this.arenaFormation = new PBattleFormation();
                // arenaFormation ends up as the object held in the player's list, so SetLeader
                // later edits that stored entry directly.
                this.arenaFormation = GameData.GetInstance().Player.playerFight.battleFormation[i];
                Debug.Log("asdadadadas" + GameData.GetInstance().Player.playerFight.battleFormation[i].member0);
                this.formationID[0] = this.arenaFormation.member0;
                this.formationID[1] = this.arenaFormation.member1;
                this.formationID[2] = this.arenaFormation.member2;
                this.formationID[3] = this.arenaFormation.member3;
                this.formationID[4] = this.arenaFormation.member4;
                this.formationID[5] = this.arenaFormation.member5;

                leaderID = this.arenaFormation.leader;
                // No break here, so if the leader id appears in two slots, the later slot wins.
                for (int j = 0; j < formationID.Length; j++)
                {
                    if (this.formationID[j] == this.arenaFormation.leader)
                    {
                        this.leaderIndex = j;
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Example: a cooldown of 600 with 601 elapsed clears isBattleCD; exactly 600 elapsed still
    /// counts as cooling down.
    /// </summary>
    public void SetIsBattleCD()
    {
        System.DateTime timeFormation = GameData.GetInstance().Player.playerFight.arenaFightTime;

        deltaTime = TimeUtil.GetDeltaWithNetWorkTime(timeFormation);
        // Divided by 1000 to reach the seconds stated on the field, and compared with CDTime
        // unchanged.
        deltaTime = deltaTime / 1000;
        if (deltaTime > this.CDTime)
        {
            this.isBattleCD = false;
        }
        else
        {
            this.isBattleCD = true;
        }
    }

    public void ShowDefenceFormation()
    {
        LogicArenaDefenceFormation logic = new LogicArenaDefenceFormation();
        LegendRoot.GetInstance().ActiveObj(logic);
    }

    public void ShowRule()
    {
        LogicArenaRule logic = new LogicArenaRule(arena.myRanking, battlePoint, true);
        LegendRoot.GetInstance().ActiveObj(logic);
    }

    public void EscArena()
    {
        BattleOriginalInfo.GetInstance().BattleType = 0;
        Finish();
    }

    /// <summary>
    /// While the rank panel is open, responses to id 1076 no longer reach OnGetArenaFormationInfo.
    /// The panel's onObjDestroy puts the handler back.
    /// </summary>
    public void OpenArenaRankPanel()
    {
        this.arenaRankController = new UIArenaRankController();
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1076, OnGetArenaFormationInfo);//请求阵容响应接口
        this.arenaRankController.onObjDestroy = delegate
        {
            Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1076, OnGetArenaFormationInfo);
        };
        LegendRoot.GetInstance().ActiveObj(arenaRankController);
    }

    /// <summary>
    /// Shows the shop from a local cache when it is still current, otherwise requests it from the
    /// server. OnGetArenaMarket then refreshes the cache and shows it.
    /// </summary>
    public void OpenArenaShop()
    {
        float autoDelteTime = (float)g.formula.GFormula.runFormula(ConstantData.Frm_ArenaMarketRefreshTime);
        // The refresh value comes from the formula in hours and is turned into milliseconds for
        // the date shifts below.
        long autoTime = TimeUtil.HourToMillisecond(autoDelteTime);

        string lasttimestr = g.save.SaveDataByKeyValue.GetStringWithPid("ArenaShopTime");
        System.DateTime lasttime = new System.DateTime(1970, 1, 2);
        // A non-empty stored time is parsed with DateTime.Parse, so it must be in the format
        // ToString wrote in OnGetArenaMarket; otherwise the early default above is kept.
        if (lasttimestr != string.Empty)
        {
            lasttime = System.DateTime.Parse(lasttimestr);
        }
        // Both times are moved back by the refresh offset before IsSameDay. The cache is reused
        // only when the last fetch and the next automatic refresh land on the same calendar day
        // after that shift.
        if (TimeUtil.IsSameDay(lasttime.AddMilliseconds(-autoTime), GameData.GetInstance().GetNextAutoRefreshArenaMarketTime().AddMilliseconds(-autoTime)))
        {//拿到历史数据随机规则相同，是同一天内用本地存储

            // The key is the pid bytes written one after another as decimal text, e.g. pid {1, -2}
            // gives "1-2". OnGetArenaMarket builds it the same way, and the two must match.
            string localkey = string.Empty;
            for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
            {
                localkey = localkey + GameData.GetInstance().Player.pid[i];
            }
            g.net.GProtocolClass[] pclass = ProtocolDataLocalCacheUtil.Load("ArenaShop" + localkey);

            if (pclass != null)
            {
                // Index 0 matches the one-element array that OnGetArenaMarket saves.
                PPlayerShop pshop = pclass[0] as PPlayerShop;
                GameData.GetInstance().Player.playerShop.arenaMarkets = pshop.arenaMarkets;
                ShowShop();
            }
            else
            {
                Debug.LogError("pclass is null");
                Libra.Unity.NetworkManager.GetHandler().SendRequest(new GetArenaMarketRequest());
            }
        }
        else
        {
            Debug.LogError("本地地宫商店数据过旧,重新获取");
            Libra.Unity.NetworkManager.GetHandler().SendRequest(new GetArenaMarketRequest());
        }

    }

    void ShowShop()
    {
        LegendRoot.GetInstance().ActiveObj(logicArenaShop);
    }

    /// <summary>
    /// Merges the returned player, stores the shop's last-refresh time under "ArenaShopTime" for
    /// OpenArenaShop's day check, caches the whole playerShop under the per-player key, then opens
    /// the shop.
    /// </summary>
    void OnGetArenaMarket(Libra.Unity.LResponse lResponse)
    {
        GetArenaMarketResponse response = lResponse as GetArenaMarketResponse;
        GameData.GetInstance().PlayerReplace2(response.Player);
        g.save.SaveDataByKeyValue.SetStringWithPid("ArenaShopTime", GameData.GetInstance().Player.daily.arenaMarketLastTime.ToString());

        string localkey = string.Empty;
        for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
        {
            localkey = localkey + GameData.GetInstance().Player.pid[i];
        }
        // The whole playerShop is cached, but the load path copies only arenaMarkets back into the
        // player.
        g.net.GProtocolClass[] ppshop = new g.net.GProtocolClass[] { GameData.GetInstance().Player.playerShop };
        ProtocolDataLocalCacheUtil.Save("ArenaShop" + localkey, ppshop);

        ShowShop();
    }

    public void OpenArenaReportPanel()
    {
        LogicArenaBattleReport logicArenaBattleReport = new LogicArenaBattleReport();
        logicArenaBattleReport.onPlayRep = GotoBattle;
        LegendRoot.GetInstance().ActiveObj(logicArenaBattleReport);
    }

    /// <summary>
    /// This class sends 0 when GameData has no arena yet, 1 when it has one, and 2 after the server
    /// reports the arena changed.
    /// </summary>
    public void SendRefreshArenaEnemy(int type)
    {
        Libra.Unity.NetworkManager.GetHandler().SendRequest(new RefreshArenaEnemyRequest(type));
    }

    /// <summary>
    /// position is 1-based here (arenaEnemies[position - 1]), unlike the 0-based index taken by
    /// SendGetArenaEnemyFormation. The reply arrives in OnAttackAneraRival.
    /// </summary>
    public void SendAttackArenaEnemy(int position)
    {
        // Cleared before the attack so that only a result written by ProcessHttpResp for this
        // fight is found later.
        BattleOriginalInfo.GetInstance().serverArenaBattleOverInfo = null;
        PBattleFormation formation = GetNowFormationCopy();

        // result stays true only when all six slots are 0; an empty lineup is only logged and
        // nothing is sent.
        bool result = true;
        for (int i = 0; i < formationID.Length; i++)
        {
            if (formationID[i] != 0)
            {
                result = false;
                break;
            }
        }
        if (result)
        {
            Debug.Log("阵容不能为空！");
            return;
        }

        // Enemy details are stored before the request so the battle can show them; this needs
        // arena from OnGetArenaEnemy and a position from 1 to the number of enemies.
        BattleOriginalInfo.GetInstance().arenaEnemyName = arena.arenaEnemies[position - 1].name;
        BattleOriginalInfo.GetInstance().arenaEnemyPortrait = arena.arenaEnemies[position - 1].portrait;
        BattleOriginalInfo.GetInstance().arenaEnemyRanking = arena.arenaEnemies[position - 1].ranking;
        BattleOriginalInfo.GetInstance().selfArenaRank = arena.myRanking;
        Libra.Unity.NetworkManager.GetHandler().SendRequest(new AttackAneraEnemyRequest(position, formation));
    }

    /// <summary>
    /// index is 0-based. A warning is shown instead when no challenges remain. NPC enemies are
    /// shown at once without a server call; real players are answered through
    /// OnGetArenaFormationInfo.
    /// </summary>
    public void SendGetArenaEnemyFormation(int index)
    {
        if (!IsEnoughBattleTimes())
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_16}"));
            return;
        }

        // An enemy whose first two pid bytes are both 0 is handled as an NPC, and its NPC id is
        // read from the pid.
        if (arena.arenaEnemies[index].pid[0] == 0 && arena.arenaEnemies[index].pid[1] == 0)
        {
            //NPC的剧情额外处理
            npcID = GetNpcIdByPid(arena.arenaEnemies[index].pid);

            PActorContent pActorContent = new PActorContent();
            pActorContent.npcid = npcID;
            UIScript.ShowArenaFormationUI(pActorContent);
        }
        else
        {
            sbyte[] pid = arena.arenaEnemies[index].pid;

            Libra.Unity.NetworkManager.GetHandler().SendRequest(new GetArenaEnemyFormationRequset(pid));
        }

    }

    /// <summary>
    /// Zero or negative remaining challenges both count as used up.
    /// </summary>
    bool IsEnoughBattleTimes()
    {
        if (this.arenaBattleTimes <= 0)
        {
            return false;
        }
        return true;
    }

    int GetNpcIdByPid(sbyte[] b)
    {
        // Reads the first four bytes as a big-endian int. The & 0xFF stops sign extension, so
        // sbyte -1 adds 255. Example: {0, 0, 1, 2} gives 0x0102 = 258.
        return ((b[3] & 0xFF) | ((b[2] & 0xFF) << 8) | ((b[1] & 0xFF) << 16) | ((b[0] & 0xFF) << 24));
    }

    /// <summary>
    /// Same empty-lineup check as SendSaveFormationRequest's sibling SendAttackArenaEnemy. The
    /// reply updates the stored formation in OnSaveFormation.
    /// </summary>
    public void SendSaveFormationRequest()
    {
        PBattleFormation formation = GetNowFormationCopy();

        bool result = true;
        for (int i = 0; i < formationID.Length; i++)
        {
            if (formationID[i] != 0)
            {
                result = false;
                break;
            }
        }
        if (result)
        {
            Debug.Log("阵容不能为空！");
            return;
        }
        Libra.Unity.NetworkManager.GetHandler().SendRequest(new SaveFormationRequest(formation));
    }

    public void SendBuyCoolingRequest()
    {
        Libra.Unity.NetworkManager.GetHandler().SendRequest(new BuyArenaCoolingRequest());
    }

    public void BuyArenaBattleTimes()
    {
        Libra.Unity.NetworkManager.GetHandler().SendRequest(new BuyArenaBattleTimesRequest());
    }

    //使用中的阵容数据的副本
    public PBattleFormation GetNowFormationCopy()
    {
        // A new object, so the request carries the slots as they are now without touching the
        // player's stored formation; id 0 is used when no arena formation exists yet.
        PBattleFormation formation = new PBattleFormation();

        if (arenaFormation != null)
        {
            formation.id = arenaFormation.id;
        }
        else
        {
            formation.id = 0;
        }
        formation.member0 = formationID[0];
        formation.member1 = formationID[1];
        formation.member2 = formationID[2];
        formation.member3 = formationID[3];
        formation.member4 = formationID[4];
        formation.member5 = formationID[5];
        // Reads formationID[leaderIndex], so leaderIndex must already be a slot 0-5, set by
        // GetFormationData, SetLeader, SetDefaultLeader or a swap.
        formation.leader = formationID[leaderIndex];
        formation.ftype = 3;

        return formation;
    }

    //调整阵容
    public void ModifyFormation(int index)
    {
        UnityEngine.Debug.Log(" index " + index);
        // Recorded for OnSelectCharacter and OnCharacterExitFormation, which both act on this slot
        // when the list calls back.
        clickedIndex = index;
        modifyFormation = new LogicCharacterList(GameData.GetInstance().Player.character, formationID[index]);
        modifyFormation.onSelectCharacter = OnSelectCharacter;
        modifyFormation.onEixtFormation = OnCharacterExitFormation;

        LegendRoot.GetInstance().ActiveObj(modifyFormation);
    }

    //------------------------------------------------------------------------------------------------------ 连接验算服务器
    private void SendToBattleServer()
    {
        // Fills the shared order packer and posts it with GSocketRequest id 2933. battleType must
        // already be set, which OnAttackAneraRival does before calling here.
        POrderListManager.getInstance().orderPacker.isVictory = 1;
        POrderListManager.getInstance().orderPacker.battleType = BattleOriginalInfo.GetInstance().BattleType;
        POrderListManager.getInstance().orderPacker.pID = GameData.GetInstance().Player.pid;
        POrderListManager.getInstance().orderPacker.host = GameData.GetInstance().SeverInfo.verifyResultHost;
        POrderListManager.getInstance().orderPacker.port = GameData.GetInstance().SeverInfo.verifyResultPort;

        Debug.Log("host:port " + POrderListManager.getInstance().orderPacker.host + ":" + POrderListManager.getInstance().orderPacker.port);
        GSocketRequest request = GSocketRequest.Build(2933, POrderListManager.getInstance().orderPacker);
        Dictionary<string, string> paras = new Dictionary<string, string>();
        this.httpClient.PostAccess(new GHttpRequest(ConstantData.BattleServerAddress, request, paras, 0f));
    }

    //收到验证信息
    private void ProcessHttpResp(g.http.GHttpReactor reactor, object response)
    {
        Debug.Log("等等啊~");
        Debug.Log("网络情况：" + reactor.IsError);
        // Timeouts are resent through a coroutine while AccessCount is under 3. After that, or on
        // any other error, only the ShitNet flag is set and no result is stored.
        if (reactor.IsError)
        {
            if (reactor.IsOutTime)
            {
                Debug.LogError("超时了");
                if (reactor.AccessCount < 3)
                {
                    Debug.LogError("重发");
                    LegendRoot.GetInstance().StartCoroutine(this.httpClient.PostRepeat(reactor));
                }
                else
                {
                    Debug.LogError(reactor.ErrorInfo);
                    Debug.LogError("当前网络太糟糕了！");
                    BattleOriginalInfo.GetInstance().ShitNet = true;
                }
            }
            else
            {
                Debug.LogError("网络错误了！\n" + reactor.ErrorInfo);
                BattleOriginalInfo.GetInstance().ShitNet = true;
            }
        }
        else
        {
            Debug.LogError("收到战斗服务器的响应了！");
            // When the response carries no params, nothing is read and no result is stored.
            GSocketResponse gResponse = response as GSocketResponse;
            if (gResponse.ParamsLength() > 0)
            {
                Debug.Log("gResponse.ParamsLength:" + gResponse.ParamsLength());
                com.battle.check.POverInfo validResult = gResponse.Get(0) as com.battle.check.POverInfo;
                // battleID holds a status code here. Only 20003 changes the outcome: the fight is
                // marked lost and a dialog is shown. Other codes, known or not, are only logged.
                switch (validResult.battleID)
                {
                    case 0:
                        Debug.Log("成功"); break;
                    case 20001:
                        Debug.Log("战斗初始数据获取超时"); break;
                    case 20002:
                        Debug.Log("游戏服务器节点连接断了"); break;
                    case 20003:
                        Debug.Log("和验算服务器结果不同，判负！");
                        BattleOriginalInfo.GetInstance().Result = false;
                        LegendRoot.GetInstance().PopConfirmDialog("和验算服务器结果不同，判负！");
                        break;
                }
                Debug.LogError("服务器战斗结果：" + validResult.resultString); //如果是NULL可能是服务器超时
                // A null resultString leaves serverArenaBattleOverInfo at the null set by
                // SendAttackArenaEnemy.
                if (validResult.resultString != null)
                {
                    BattleOriginalInfo.GetInstance().serverArenaBattleOverInfo = validResult.resultString;
                }
                else
                {
                    Debug.LogError("战斗结果null");
                }
            }
        }
    }

    //------------------------------------------------------------------------------------------------------ handelResponse
    public virtual void OnSelectCharacter(CharacterData charData)
    {
        // Callback from the character list. Picking a character already in another slot swaps the
        // two slots. Picking the one already in the clicked slot removes it. Any other character
        // is placed in the clicked slot unless another slot holds one of the same group.
        if (clickedIndex == -1)
        {
            return;
        }

        bool inArray = false;
        for (int i = 0; i < 6; i++)
        {
            if (formationID[i] == charData.id)
            {
                inArray = true;
                // Example: leader in slot 0, slot 2 clicked, chosen character in slot 0; the slots
                // swap and leaderIndex becomes 2, so the leader index follows the leader's
                // character.
                if (i != clickedIndex)
                {
                    if (clickedIndex == leaderIndex || i == leaderIndex)
                    {

                        if (leaderIndex == clickedIndex)
                        {
                            leaderIndex = i;
                        }
                        else
                        {
                            leaderIndex = clickedIndex;
                        }
                    }

                    Debug.Log("i:" + i + " clicked:" + clickedIndex);

                    this.formationID[i] = this.formationID[clickedIndex];
                    this.formationID[clickedIndex] = charData.id;
                }
                else
                {
                    // The last remaining member can't be removed. The list stays open and
                    // clickedIndex is kept.
                    if (GetTeamNumOfPeople() == 1)
                    {
                        LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_2}"));
                        return;
                    }
                    // originalInFormationChar tracks ids currently placed, so it loses the removed
                    // id here and gains the new id below.
                    GameData.GetInstance().originalInFormationChar.Remove(formationID[clickedIndex]);
                    this.formationID[clickedIndex] = 0;
                    if (clickedIndex == leaderIndex)
                    {
                        SetDefaultLeader();
                    }
                }
                break;
            }
        }

        bool isRepeated = false;

        if (!inArray)
        {
            Debug.Log("not in army");
            // Checked only for characters not already placed; a swap can't create a duplicate
            // group.
            isRepeated = IsRepeatedCharacterInFormation(charData);
            if (isRepeated)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_4}"));
                Debug.LogError("重复");
                return;
            }
            //保存可加入阵型的角色id
            GameData.GetInstance().originalInFormationChar.Add(charData.id);
            // Removes whoever was in the clicked slot; for an empty slot that is id 0.
            GameData.GetInstance().originalInFormationChar.Remove(formationID[clickedIndex]);

            this.formationID[clickedIndex] = charData.id;
        }

        // With one member left, the leader moves to that member's slot whatever it was before.
        if (GetTeamNumOfPeople() == 1)
        {
            SetDefaultLeader();
        }

        // Reset before closing the list so a late callback returns at the -1 guard.
        clickedIndex = -1;
        this.UIScript.SetFormation();

        LegendRoot.GetInstance().CancelObj(modifyFormation);
    }

    /// <summary>
    /// Moves the leader to the lowest slot with a positive id. With every slot empty, leaderIndex
    /// and leaderID keep their old values.
    /// </summary>
    void SetDefaultLeader()
    {
        for (int i = 0; i < 6; i++)
        {
            if (formationID[i] > 0)
            {
                leaderIndex = i;
                leaderID = formationID[i];
                break;
            }
        }
    }

    public void OnCharacterExitFormation()
    {
        // The warning appears only when the clicked slot holds the last member; clearing an
        // already empty slot is allowed.
        if (GetTeamNumOfPeople() == 1 && formationID[clickedIndex] != 0)
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_2}"));
            return;
        }

        // Same bookkeeping as the removal branch in OnSelectCharacter: drop the id, empty the
        // slot, and move the leader if it was in that slot.
        GameData.GetInstance().originalInFormationChar.Remove(formationID[clickedIndex]);

        this.formationID[clickedIndex] = 0;
        if (leaderIndex == clickedIndex)
        {
            SetDefaultLeader();
        }
        clickedIndex = -1;

        this.UIScript.SetFormation();
        LegendRoot.GetInstance().CancelObj(modifyFormation);
    }

    /// <summary>
    /// Counts non-zero slots out of the fixed six.
    /// </summary>
    private int GetTeamNumOfPeople()
    {
        int num = 0;
        for (int i = 0; i < 6; i++)
        {
            if (formationID[i] != 0)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Returns true when another slot holds a character whose table group equals the chosen one's.
    /// The clicked slot is ignored because its occupant is about to be replaced.
    /// </summary>
    private bool IsRepeatedCharacterInFormation(CharacterData charData)
    {
        for (int i = 0; i < this.formationID.Length; ++i)
        {
            PCharacter pChar = GameData.GetInstance().GetCharacterByID(formationID[i]);
            if (pChar == null)
                continue;
            // A looked-up character with id -1 is treated as an empty slot, as is a failed lookup.
            if (pChar.characterId == -1)
                continue;//空位

            g.txt.TXTFactory.TXTcharacter character = legend.battle.logic.CharacterReader.GetInstance().GetTable(pChar.characterId);
            if (charData.group == character.group)
            {
                if (clickedIndex == i)
                    continue;
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// 获取竞技场数据回调函数
    /// </summary>
    /// <param name="response"></param>
    protected void OnGetArenaEnemy(Libra.Unity.LResponse response)
    {
        // Merges into the existing GameData arena when there is one, so other holders of that
        // object see the update; this.arena then points at the same object.
        RefreshArenaEnemyResponse myResponse = response as RefreshArenaEnemyResponse;

        if (GameData.GetInstance().Arena != null)
        {
            GameData.GetInstance().Arena.Replace2(myResponse.PArena);
        }
        else
        {
            GameData.GetInstance().Arena = myResponse.PArena;
        }
        GameData.GetInstance().PlayerReplace2(myResponse.PPlayer);
        this.arena = GameData.GetInstance().Arena;

        UIScript.SetInfo();
    }

    protected void OnSaveFormation(Libra.Unity.LResponse response)
    {
        SaveFormationResponse myResponse = response as SaveFormationResponse;
        bool hasArenaFormation = false;

        // Replies for other formation types are ignored.
        if (myResponse.BattleFormation.ftype != 3)
        {
            return;
        }

        // Every ftype 3 entry is overwritten in place, unlike GetFormationData, which stops at the
        // first.
        for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
        {
            if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == 3)
            {
                Debug.Log("obobobobobobob");
                hasArenaFormation = true;
                GameData.GetInstance().Player.playerFight.battleFormation[i].Replace2(myResponse.BattleFormation);
                Debug.Log("position 0：" + GameData.GetInstance().Player.playerFight.battleFormation[i].member0);
            }
        }

        GameData.GetInstance().PlayerReplace2(myResponse.player);
        GameData.GetInstance().SetDataToTempInFormationChars();
        // Re-reads the slots and leader from the updated player data, so the screen shows what the
        // server stored.
        GetFormationData();
        UIScript.SetFormation();
    }

    private  void OnUpdatePlayerData(Libra.Unity.LResponse response)
    {
        UpdatePlayerDataResponse myResponse = response as UpdatePlayerDataResponse;
        // A reply without a player still refreshes the UI.
        if (myResponse.Player != null)
        {
            GameData.GetInstance().PlayerReplace2(myResponse.Player);
        }
        Debug.LogError("update player");
        UIScript.RefreshUI();
    }

    private void OnAttackAneraRival(Libra.Unity.LResponse response)
    {
        AttackArenaEnemyResponse myResponse = response as AttackArenaEnemyResponse;

        // When the server rejects the attack, a tip says the arena changed and new data is
        // fetched. The screen leaves the formation view, and no battle state is written.
        if (!myResponse.IsCorrect)
        {
            LegendRoot.GetInstance().PopAutoFadeTips("竞技场已发生改变,自动获取新数据！");
            SendRefreshArenaEnemy(2);
            UIScript.OnFormationBackBtn(UIScript.gameObject);
            return;
        }
        Debug.Log("npcid :" + myResponse.PActorContent.npcid);

        BattleOriginalInfo.GetInstance().SixManCharacter = null;

        Debug.Log("attack pos 0:" + formationID[0]);
        // The attacking lineup is taken from the local slots, not from the server reply.
        BattleOriginalInfo.GetInstance().AttackerFormationList.member0 = formationID[0];
        BattleOriginalInfo.GetInstance().AttackerFormationList.member1 = formationID[1];
        BattleOriginalInfo.GetInstance().AttackerFormationList.member2 = formationID[2];
        BattleOriginalInfo.GetInstance().AttackerFormationList.member3 = formationID[3];
        BattleOriginalInfo.GetInstance().AttackerFormationList.member4 = formationID[4];
        BattleOriginalInfo.GetInstance().AttackerFormationList.member5 = formationID[5];
        Debug.Log(leaderIndex);
        BattleOriginalInfo.GetInstance().AttackerFormationList.leader = formationID[leaderIndex];

        // Merged first so HistoryBest and AttackerCharacterList below read the player data
        // returned with this response.
        GameData.GetInstance().PlayerReplace2(myResponse.PPlayer);

        BattleOriginalInfo.GetInstance().HistoryBest = GameData.GetInstance().Player.playerFight.bestRanking;
        // npcid 0 is a real player, fought as battle type 12 with the enemy lineup from the reply;
        // any other value is an NPC, battle type 11, set up from its id.
        if (myResponse.PActorContent.npcid == 0)
        {
            Debug.Log("battleFormation is null");
            BattleOriginalInfo.GetInstance().BattleType = 12;
            BattleOriginalInfo.GetInstance().ArenaEnemyFormation = myResponse.PActorContent.battleFormation;
            BattleOriginalInfo.GetInstance().ArenaEnemyCharacters = myResponse.PActorContent.characterList;
            BattleOriginalInfo.GetInstance().AttackerCharacterList = GameData.GetInstance().Player.character;
        }
        else
        {
            BattleOriginalInfo.GetInstance().BattleType = 11;
            BattleOriginalInfo.GetInstance().ArenaNPCID = myResponse.PActorContent.npcid; //NPC使用的npc表格有记录等级角色位置
            BattleOriginalInfo.GetInstance().AttackerCharacterList = GameData.GetInstance().Player.character;
        }

        // Must follow the BattleType assignment above, because SendToBattleServer copies
        // BattleType into the order packer.
        SendToBattleServer();

    }

    private void ArenaBattleResultListener(Libra.Unity.LResponse response)
    {
        Debug.LogError(" now :" + GameData.GetInstance().Player.arenaScore);
        ArenaBattleResultResponse myResponse = response as ArenaBattleResultResponse;
        Debug.LogError("value:" + myResponse.PDP.value);
        Debug.LogError("result:" + myResponse.PDP.result);
        // The seed is stored before the result check, so it is set even when the fight is
        // cancelled.
        BattleOriginalInfo.GetInstance().RandomSeed = myResponse.PDP.randseed;
        // A result above 2 means the ranking changed: the player is told, the enemy list is
        // refreshed, and no battle starts.
        if (myResponse.PDP.result > 2)
        {
            Debug.Log("排名发生变化，重新选择对手");
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_17}"));
            SendRefreshArenaEnemy(2);

        }
        else
        {
            // Only 1 counts as a win; 0, 2 and negative values all set Result to false before the
            // battle starts.
            if (myResponse.PDP.result == 1)
            {
                BattleOriginalInfo.GetInstance().Result = true;
            }
            else
            {
                BattleOriginalInfo.GetInstance().Result = false;
            }


            GotoBattle();
        }
    }

    private void OnBuyAneraCooling(Libra.Unity.LResponse response)
    {
        // The reply carries the player with the new fight time; isBattleCD is not recomputed here.
        BuyArenaCoolingResponse myResponse = response as BuyArenaCoolingResponse;
        Debug.Log("debug:" + myResponse.Player.playerFight.arenaFightTime);
        GameData.GetInstance().PlayerReplace2(myResponse.Player);
        UIScript.RefreshUI();
    }

    private void OnBuyArenaBattleTimes(Libra.Unity.LResponse response)
    {
        // Only merges the returned player; the arenaBattleTimes field is not changed here.
        BuyArenaBattleTimesResponse myResponse = response as BuyArenaBattleTimesResponse;
        Debug.Log("买买买" + myResponse.Player.playerFight.arenaBuyCount);
        GameData.GetInstance().PlayerReplace2(myResponse.Player);
        UIScript.RefreshUI();
    }

    /// <summary>
    /// Also reached by the NPC path in SendGetArenaEnemyFormation, which calls ShowArenaFormationUI
    /// directly without a request.
    /// </summary>
    private void OnGetArenaFormationInfo(Libra.Unity.LResponse response)
    {
        GetArenaEnemyFormationResponse myResponse = response as GetArenaEnemyFormationResponse;
        Debug.Log(myResponse.PActorContent.npcid);
        Debug.Log(myResponse.PActorContent.battleFormation.member0);
        UIScript.ShowArenaFormationUI(myResponse.PActorContent);
    }


    /// <summary>
    /// True when the slot holds id 0; index must be 0-5.
    /// </summary>
    bool IsGridIsNull(int index)
    {
        if (formationID[index] == 0)
        {
            return true;
        }

        return false;
    }

    void OnExchangeChar(int i, int j)
    {
        // The leader index follows a swap, and the swap happens, only when the target slot is one
        // of the six slots.
        int large = i <= j ? j : i;
        // large and small order the pair; since small is never above large, checking large alone
        // keeps both inside the six slots.
        int small = i >= j ? j : i;

        if (leaderIndex == i)
        {
            if (j <= 5)
            {
                leaderIndex = j;
            }
        }
        else if (leaderIndex == j)
        {
            if (i <= 5)
            {
                leaderIndex = i;
            }
        }

        // Example: i = 1, j = 4 with the leader in slot 4 swaps the two ids and moves leaderIndex
        // to 1; i = 2, j = 7 changes nothing.
        if (large <= 5)
        {
            int temp1 = formationID[large];
            int temp2 = formationID[small];
            formationID[large] = temp2;
            formationID[small] = temp1;
        }

        UIScript.SetFormation();
    }

    void ShowLeaderSelectTips()
    {
        UIScript.SetLeaderSelectTipsActive(this.formationID);
    }

    void SetLeader(int index)
    {
        // leaderID is not changed here; only leaderIndex and the stored arena formation's leader
        // are.
        this.leaderIndex = index;
        if (this.arenaFormation != null)
        {
            // arenaFormation is the object from the player's formation list, so this changes the
            // player's stored lineup locally before any save request.
            this.arenaFormation.leader = formationID[index];
        }
    }

    void GotoBattle()
    {
        // Used both after a fight result and as the replay callback from the battle report panel.
        LegendRoot.GetInstance().GotoBattle();
    }
}
