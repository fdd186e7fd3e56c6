/*
 * Runs the arena screen. On creation it resets the shared battle info, reads the player's stored
 * arena formation, loads the prefab, registers its response handlers and then requests tournament
 * data. That reply stores pTournament and only then asks for the global and friend rankings.
 * SortRankList reads pTournament's score, so that order matters. Both ranking lists are reordered
 * so the player's own row sits by its current score before the view shows them. The other public
 * methods open child panels through LegendRoot. The shop reuses a per-player local cache while the
 * last refresh falls on the same adjusted day, and otherwise asks the server again.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using UnityEngine;
using g.net;
using g.formula;
using Libra.Unity.UI;
using Libra.Unity;
using com.tellaren.legend.net;
using com.tellaren.legend.net.protocol;
using legend.battle.logic;
using static g.txt.TXTFactory;
using g.save;

public class UIArenaNewController : LIBUnityUIObj<UIArenaNew>
{

	public bool isBattleCD = false;
	public PBattleFormation arenaFormation;
	public int leaderIndex = 0;
	public int leaderID = 0;
	public long deltaTime = 0;
	public int npcID = 0;
	/// <summary>
	/// Member ids of the six arena formation slots, filled by GetFormationData in slot order
	/// member0 to member5.
	/// </summary>
	public int[] formationID = new int[6];
	int clickedIndex = 0;
	public int arenaBattleTimes = 0;

	LogicCharacterList modifyFormation = null;

	UIArenaRankController arenaRankController = null;
    LogicArenaShop logicArenaShop = null;
	public int battlePoint = 0;
    public int selfRank = 0;

	public List<PTournamentRank> tournamentRankList;
    public List<PTournamentRank> tournamentRankFriendList;

    public PTournament pTournament;

	/// <summary>
	/// Each receiver registered here is cancelled in OnDestroy with the same code and delegate. A
	/// new registration needs a matching cancel there.
	/// </summary>
	protected override void OnCreate()
	{
		base.OnCreate();

		// Resets the shared battle info before any arena battle. OldPlayer gets a new PPlayer
		// object, filled from the current player with Replace1, instead of holding GameData's
		// player reference itself.
		BattleOriginalInfo.GetInstance().LevelID = 1;
		BattleOriginalInfo.GetInstance().SixManIndex = -1;
		BattleOriginalInfo.GetInstance().SixManCharacter = null;

		Debug.LogError("+++" + BattleOriginalInfo.GetInstance().HistoryBest);
		BattleOriginalInfo.GetInstance().OldPlayer = new PPlayer();
		BattleOriginalInfo.GetInstance().OldPlayer.Replace1(GameData.GetInstance().Player);

		GDefaultHttpCoder.factory = new GPFactory(com.battle.check.GProtocolFactory.newInstance);

		// Set to -1 before GetFormationData, so it stays -1 when there is no arena formation or
		// the leader id matches no slot.
		leaderIndex = -1;
		GetFormationData();
		SetPrefab("UI/Arena/UIArenaNew"  , "");

		logicArenaShop = new LogicArenaShop();

		UIScript.SetController(this);

        NetworkManager.GetHandler().RegisterResponseReceiver(1103, OnGetTournamentRank);
        NetworkManager.GetHandler().RegisterResponseReceiver(1105, OnGetFriendTournamentRank);
		NetworkManager.GetHandler().RegisterResponseReceiver(1011, OnSaveFormation);
		NetworkManager.GetHandler().RegisterResponseReceiver(3, OnUpdatePlayerData);
		NetworkManager.GetHandler().RegisterResponseReceiver(1043, OnBuyAneraCooling);
		NetworkManager.GetHandler().RegisterResponseReceiver(1101, OnBuyTournamentBattleTimes);
		NetworkManager.GetHandler().RegisterResponseReceiver(1076, OnGetArenaFormationInfo);
        NetworkManager.GetHandler().RegisterResponseReceiver(1086, OnGetArenaMarket);
        NetworkManager.GetHandler().RegisterResponseReceiver(1106, GetTournamentDataListner);
        // Sent after all handlers are registered, so the reply can reach GetTournamentDataListner.
        NetworkManager.GetHandler().SendRequest(new GetTournamentDataRequest());

		LegendRoot.GetInstance().PopHelpWithImage((int)HelpWithImageDefine.HelpWithImage.ARENA);
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
		NetworkManager.GetHandler().CancelResponseReceiver(1103, OnGetTournamentRank);
        NetworkManager.GetHandler().CancelResponseReceiver(1105, OnGetFriendTournamentRank);
		NetworkManager.GetHandler().CancelResponseReceiver(1011, OnSaveFormation);
		NetworkManager.GetHandler().CancelResponseReceiver(3, OnUpdatePlayerData);
		NetworkManager.GetHandler().CancelResponseReceiver(1043, OnBuyAneraCooling);
		NetworkManager.GetHandler().CancelResponseReceiver(1101, OnBuyTournamentBattleTimes);
		NetworkManager.GetHandler().CancelResponseReceiver(1076, OnGetArenaFormationInfo);
        NetworkManager.GetHandler().CancelResponseReceiver(1086, OnGetArenaMarket);
        NetworkManager.GetHandler().CancelResponseReceiver(1106, GetTournamentDataListner);
		
		arenaFormation = null;
	}
	protected override void OnGetFocus()
	{
		base.OnGetFocus();
		UIScript.Show3DCharacter();
	}
	protected override void OnLoseFocus()
	{
		base.OnLoseFocus();
		UIScript.Hide3DCharacter();
	}

	/// <summary>
	/// Takes the first formation whose ftype is ARENA_FORMATION and copies its six members and
	/// leader into the fields. The inner loop does not break, so leaderIndex ends up as the last
	/// slot holding the leader id. For example, if the leader id sits in slot 2, leaderIndex is 2.
	/// If no arena formation exists, the fields keep their earlier values.
	/// </summary>
	public void GetFormationData()
	{
		for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
		{
			if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == (int)LHeroFormationInfo.ARENA_FORMATION)
			{
				Debug.Log("存在竞技场阵容！");
				arenaFormation = new PBattleFormation();
				arenaFormation = GameData.GetInstance().Player.playerFight.battleFormation[i];
				Debug.Log("asdadadadas" + GameData.GetInstance().Player.playerFight.battleFormation[i].member0);
                formationID[ 0 ] = arenaFormation.member0;
                formationID[ 1 ] = arenaFormation.member1;
                formationID[ 2 ] = arenaFormation.member2;
                formationID[ 3 ] = arenaFormation.member3;
                formationID[ 4 ] = arenaFormation.member4;
                formationID[ 5 ] = arenaFormation.member5;
				leaderID = arenaFormation.leader;
				for (int j = 0; j < formationID.Length; j++)
				{
					if (formationID[j] == arenaFormation.leader)
					{
						leaderIndex = j;
					}
				}
				break;
			}
		}
	}
	public void ShowDefenceFormation()
	{

        LogicArenaDefenceFormation defenceFormation = new LogicArenaDefenceFormation();
        LegendRoot.GetInstance().ActiveObj(defenceFormation);
    }
	public void ShowRule()
	{
		LogicArenaRule rule = new LogicArenaRule(selfRank, battlePoint, true, null, null);
		LegendRoot.GetInstance().ActiveObj(rule);
	}
    /// <summary>
    /// Needs tournamentRankFriendList, so it only works after the friend ranking reply has arrived.
    /// If the player's own row is missing, an empty PTournamentRank goes to the rule panel instead.
    /// </summary>
    public void ShowReward()
    {
        PTournamentRank pTournamentRank = new PTournamentRank();
        for (int i = 0; i < tournamentRankFriendList.Count; i++)
        {
            if (GameData.GetInstance().IsSamePid(tournamentRankFriendList[i].pid, GameData.GetInstance().Player.pid))
            {
                pTournamentRank = tournamentRankFriendList[i];
                break;
            }
        }
		LogicArenaRule rule = new LogicArenaRule(selfRank, battlePoint, false, pTournamentRank, pTournament);
		LegendRoot.GetInstance().ActiveObj(rule);
    }

    public void EscArena()
	{
		// Clears the battle type before closing the screen.
		BattleOriginalInfo.GetInstance().BattleType = 0;
		Finish();
	}

	/// <summary>
	/// Stops this controller from handling 1076 replies while the rank panel is open. The panel's
	/// destroy callback registers the handler again.
	/// </summary>
	public void OpenArenaRankPanel()
	{
		arenaRankController = new UIArenaRankController();
		NetworkManager.GetHandler().CancelResponseReceiver(1076, OnGetArenaFormationInfo);
		arenaRankController.onObjDestroy = () =>
		{
			NetworkManager.GetHandler().RegisterResponseReceiver(1076, OnGetArenaFormationInfo);
		};
		LegendRoot.GetInstance().ActiveObj(arenaRankController);
	}
    public void OpenArenaShop()
    {

        // The refresh offset in hours comes from a formula, and both times are moved back by it
        // before the same-day check. This moves the day boundary to that hour: with an offset of
        // 5, a refresh at 03:00 counts as the previous day.
        double adjustHour = GFormula.runFormula(ConstantData.Frm_ArenaMarketRefreshTime);
        long adjustTime = TimeUtil.HourToMillisecond((float)adjustHour);
        string time = SaveDataByKeyValue.GetStringWithPid("ArenaShopTime");
        // Used when no refresh time has been saved for this player.
        DateTime lastTime = new DateTime(1970, 1, 2); ;

        if (time != string.Empty)
        {
            lastTime = DateTime.Parse(time);
        }

        if (TimeUtil.IsSameDay(lastTime.AddMilliseconds(-adjustTime), GameData.GetInstance().GetNextAutoRefreshArenaMarketTime().AddMilliseconds(-adjustTime)))
        {
            string key = string.Empty;
            // Every element of the pid is joined into the cache key, so each player has a separate
            // cached shop.
            for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
            {
                key += GameData.GetInstance().Player.pid[i];
            }
            GProtocolClass[] arenaShop = ProtocolDataLocalCacheUtil.Load("ArenaShop" + key);
            if (arenaShop != null)
            {
                // Element 0 is read as PPlayerShop because OnGetArenaMarket saves a one-element
                // array holding playerShop.
                var shop = arenaShop[0] as PPlayerShop;
                GameData.GetInstance().Player.playerShop.arenaMarkets = shop.arenaMarkets;
                ShowShop();
            }
            else
            {
                Debug.LogError("pclass is null");
                NetworkManager.GetHandler().SendRequest(new GetArenaMarketRequest());
            }
        }
        else
        {
            Debug.LogError("本地地宫商店数据过旧,重新获取");
            NetworkManager.GetHandler().SendRequest(new GetArenaMarketRequest());
        }
    }

    void ShowShop()
    {
        LegendRoot.GetInstance().ActiveObj(logicArenaShop);
    }
    /// <summary>
    /// pTournament is stored before the rank requests go out, because SortRankList reads
    /// pTournament.score when their replies are handled.
    /// </summary>
    void GetTournamentDataListner(LResponse lResonse)
    {
        GetTournamentDataResponse res = lResonse as GetTournamentDataResponse;
        pTournament = res.pTournament;
        NetworkManager.GetHandler().SendRequest(new GetTournamentRankRequest());
        NetworkManager.GetHandler().SendRequest(new GetFriendTournamentRankRequest());
    }
    void OnGetArenaMarket(LResponse lResponse)
    {
        GetArenaMarketResponse response = lResponse as GetArenaMarketResponse;
        GameData.GetInstance().PlayerReplace2(response.Player);
        // Saves the server's last market time, which OpenArenaShop later parses with
        // DateTime.Parse for the same-day check.
        SaveDataByKeyValue.SetStringWithPid("ArenaShopTime", GameData.GetInstance().Player.daily.arenaMarketLastTime.ToString());
        string key = string.Empty;
        for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
        {
            key += GameData.GetInstance().Player.pid[i];
        }
        ProtocolDataLocalCacheUtil.Save("ArenaShop" + key, new GProtocolClass[] { GameData.GetInstance().Player.playerShop });
        ShowShop();
    }

	public void OpenArenaReportPanel()
	{
		LogicArenaBattleReport lArBR = new LogicArenaBattleReport();
        lArBR.onPlayRep = new LogicArenaBattleReport.PlayRep(GotoBattle);
		LegendRoot.GetInstance().ActiveObj(lArBR);
	}

	public void BuyArenaBattleTimes()
	{
		NetworkManager.GetHandler().SendRequest(new BuyTournamentBattleTimesRequest());
	}

    /// <summary>
    /// Fills the shared order packer with victory flag 1, the current battle type, the pid and the
    /// verify host and port, then builds a socket request of type 2933 from it.
    /// </summary>
    void SendToBattleServer()
    {
        POrderListManager.getInstance().orderPacker.isVictory = 1;
        POrderListManager.getInstance().orderPacker.battleType = BattleOriginalInfo.GetInstance().BattleType;
        POrderListManager.getInstance().orderPacker.pID = GameData.GetInstance().Player.pid;
        POrderListManager.getInstance().orderPacker.host = GameData.GetInstance().SeverInfo.verifyResultHost;
        POrderListManager.getInstance().orderPacker.port = GameData.GetInstance().SeverInfo.verifyResultPort;
        Debug.Log("host:port " + POrderListManager.getInstance().orderPacker.host + ":" + POrderListManager.getInstance().orderPacker.port);
        GSocketRequest requestFST = GSocketRequest.Build(2933, POrderListManager.getInstance().orderPacker);
        Dictionary<string, string> req_args = new Dictionary<string, string>();
    }

	protected void OnGetTournamentRank(LResponse response)
	{
        GetTournamentRankResponse res = response as GetTournamentRankResponse;
        //竞技场基础信息
        selfRank = res.SelfRank;
        tournamentRankList = SortRankList(res.TournamentRankList);
		UIScript.ShowTournamentRank(selfRank, tournamentRankList);
	}

    /// <summary>
    /// Sorts in place and returns the same list. The player's row first gets the score from
    /// pTournament, is taken out, and is put back before the first entry with a strictly lower
    /// score. For example, with scores 900, 800 and 700 and the player at 700 but pTournament.score
    /// 850, the result is 900, 850, 800. On a tie the player goes after the equal entries. If the
    /// player is not in the list, it is returned unchanged.
    /// </summary>
    private List<PTournamentRank> SortRankList(List<PTournamentRank> list)
    {
        int selfRankIndex = -1;
        for (int i = 0; i < list.Count; i++)
        {
			if (GameData.GetInstance().IsSamePid(list [i].pid, GameData.GetInstance().Player.pid))
			{
                list[i].score = pTournament.score;
                selfRankIndex = i;
                break;
            }
        }
        if (selfRankIndex == -1) return list;
        PTournamentRank player = list[selfRankIndex];
        list.RemoveAt(selfRankIndex);
        bool inserted = false;
        for (int i = 0; i < list.Count; i++)
        {
            if (player.score > list[i].score)
            {
                list.Insert(i, player);
                inserted = true;
                break;
            }
        }
        if (!inserted)
        {
            list.Add(player);
        }
        return list;
    }

	private void OnGetFriendTournamentRank (LResponse response)
	{
		GetFriendTournamentRankResponse res = response as GetFriendTournamentRankResponse;
        tournamentRankFriendList = SortRankList(res.TournamentRankList);
        UIScript.ShowFriendTournamentRank(tournamentRankFriendList);
	}

    /// <summary>
    /// Ignores replies for any formation type other than arena. Every stored arena-type formation
    /// is overwritten, since the loop does not break. GetFormationData then reloads formationID and
    /// the leader fields from the updated data.
    /// </summary>
    protected void OnSaveFormation(LResponse response)
	{
		var res = response as SaveFormationResponse;
		var samePlayerId = false;
		if(res.BattleFormation.ftype!=(int)LHeroFormationInfo.ARENA_FORMATION)
		{
			return;
		}
		for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
		{
			if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == (int)LHeroFormationInfo.ARENA_FORMATION)
			{
				Debug.LogError("obobobobobobob");
				samePlayerId = true;
				GameData.GetInstance().Player.playerFight.battleFormation[i].Replace2(res.BattleFormation);
				Debug.Log("position 0：" + GameData.GetInstance().Player.playerFight.battleFormation[i].member0);
			}
		}
        GameData.GetInstance().PlayerReplace2( res.player );
		GameData.GetInstance().SetDataToTempInFormationChars();
		GetFormationData();
	}

	private void OnUpdatePlayerData(LResponse response)
	{
		UpdatePlayerDataResponse res = response as UpdatePlayerDataResponse;
		if(res.Player != null)
		{
			GameData.GetInstance().PlayerReplace2(res.Player);
		}
		Debug.LogError ("update player");
		// The player data is always replaced, but the view only redraws while this screen has
		// focus.
		if (IsGetFocus())
		{
            UIScript.RefreshUI( pTournament );
		}
	}
	/// <summary>
	/// A result above 2 shows a warning dialog and starts no battle. A result of 1 marks a win, and
	/// any other value up to 2 marks a loss, before GotoBattle. The random seed is stored first, so
	/// the battle uses the server's seed.
	/// </summary>
	private void ArenaBattleResultListener(LResponse response)
	{
		Debug.LogError (" now :" + GameData.GetInstance().Player.arenaScore);
		ArenaBattleResultResponse res = response as ArenaBattleResultResponse;
		Debug.LogError ("value:" + res.PDP.value);
		Debug.LogError ("result:" + res.PDP.result);
		BattleOriginalInfo.GetInstance().RandomSeed = res.PDP.randseed;
		if (res.PDP.result > 2)
		{
			Debug.Log("排名发生变化，重新选择对手");
			LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_17}"),null,-1);
		}
		else
		{
			if (res.PDP.result == 1)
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
	private void OnBuyAneraCooling(LResponse response)
	{
		BuyArenaCoolingResponse res = response as BuyArenaCoolingResponse;
		Debug.Log("debug:" + res.Player.playerFight.arenaFightTime);
		GameData.GetInstance().PlayerReplace2(res.Player);
		UIScript.RefreshUI( pTournament );
	}

	private void OnBuyTournamentBattleTimes(LResponse response)
	{
		BuyTournamentBattleTimesResponse res = response as BuyTournamentBattleTimesResponse;
		Debug.Log("买买买" + res.Player.playerFight.tournamentBuyCount);
		GameData.GetInstance().PlayerReplace2(res.Player);
        UIScript.RefreshUI( pTournament );
    }

	private void OnGetArenaFormationInfo(LResponse response)
	{
		GetArenaEnemyFormationResponse res = response as GetArenaEnemyFormationResponse;
		Debug.Log(res.PActorContent.npcid);
		Debug.Log(res.PActorContent.battleFormation.member0);
	}

    void GotoBattle()
	{
		LegendRoot.GetInstance().GotoBattle();
    }

	/// <summary>
	/// Finds the player's character whose id equals the attacker formation's leader and stores its
	/// characterId as the tournament portrait. It then asks the server for a rival with that
	/// formation.
	/// </summary>
	public void OnSendBattleRequest(int levelID, sbyte[] friendID, int friendPostion)
	{
		for( int i = 0; i < GameData.GetInstance().Player.character.Count; i++ )
		{
			if( GameData.GetInstance().Player.character[i].id == BattleOriginalInfo.GetInstance().AttackerFormationList.leader)
			{
				BattleOriginalInfo.GetInstance().selfTournamentPortrait = GameData.GetInstance().Player.character[i].characterId;
				break;
			}
		}
		NetworkManager.GetHandler().SendRequest(new GetTournamentRivalRequest(BattleOriginalInfo.GetInstance().AttackerFormationList));
	}

	/// <summary>
	/// Sets battle type 72 and records the rank and score before the battle. pTournament must
	/// already be set. The formation picker is limited to six characters, matching the six
	/// formation slots, and it calls OnSendBattleRequest when the player confirms.
	/// </summary>
	public void ShowChooseArmyUI()
	{
		BattleOriginalInfo.GetInstance().BattleType = 72;
		BattleOriginalInfo.GetInstance().selfTournamentOriginalRank = selfRank;
		BattleOriginalInfo.GetInstance().selfTournamentOriginalScore = pTournament.score;
        LogicFormationCompiled details = new LogicFormationCompiled(false);
		details.sendBattleRequestHandle = OnSendBattleRequest;
		details.ModifyMaxCharacter(6);
		LegendRoot.GetInstance().ActiveObj(details);
	}
}
