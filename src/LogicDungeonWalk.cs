/*
 * Drives the dungeon walk screen by connecting a DungeonRunner, loaded from the WayPoints asset,
 * to the walk UI, the shop, chest, fountain and formation popups, and the server replies for
 * market, battle start and formation clearing. OnCreate first works out the current and maximum
 * dungeon counts, then hooks the runner's callbacks and the UI buttons, then registers the three
 * response receivers that OnDestroy cancels. While a popup or dialog is open, dRunner.isCouldClick
 * is kept false, and it is restored when that popup closes. The reset button's behaviour comes
 * from GetRestValue's code from 1 to 5, which OnGetFocus and OnRestUI both read. Starting a battle
 * goes formation, then StartDungeonBattleRequest, then OnStartDungeonBattle, then GoToBattle.
 */
using g.save;using g.net;using static g.txt.TXTFactory;using g.formula;using g.txt;using System;using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using legend.battle;
using legend.battle.logic;

/*------------------------------------------------------------------------------
 * 文件名:        LogicDungeon
 * 内容摘要:      地宫也页面逻辑相关类
 *              
 * 当前版本:       v1.0
 * 完成日期:       2014年7月18日
 *------------------------------------------------------------------------------*/

public class LogicDungeonWalk :
Libra.Unity.UI.LIBUnityUIObj<UIDungeonWalk> {

    public delegate void GotoBattleScene();

    /// <summary>
    /// Raised when the runner's own onGotoBattleScene fires, so the owner of this object can switch
    /// to the battle scene.
    /// </summary>
    public GotoBattleScene onGotoBattleScene;
    /// <summary>
    /// Instance of the WayPoints asset; shown and hidden with focus and unloaded in OnDestroy.
    /// </summary>
    private GameObject wayPoints;
    private DungeonRunner dRunner;

    /// <summary>
    /// Created once in OnCreate and reused for every shop opening; ShowShop activates this same
    /// instance each time.
    /// </summary>
    private LogicDungeonShopNew dungeonShop;
    /// <summary>
    /// Kept so GoToBattle can cancel the formation popup once the server confirms the battle start.
    /// </summary>
    private LogicDungeonFormation logicDungeonFormation;

    #region 生命周期

    protected override void OnCreate() {
        base.OnCreate();

        // Runs before the prefab loads, so DungeonCurrent and DungeonMax are already set in
        // BattleOriginalInfo when the UI starts up.
        GetData();

        SetPrefab("UI/Dungeon/UIDungeonWalk", string.Empty);

        wayPoints = Libra.Unity.ResourcesLoad.LoadAsset("UI/Dungeon/WayPoints");
        dRunner = wayPoints.GetComponent<DungeonRunner>();
        // The runner must be wired before any walking starts, because it reports every event
        // (tips, chests, fountain, battle, exit) only through these delegates.
        dRunner.tipParent = UIScript.crossRoadParent;
        dRunner.onSetFormation = SelectFormation;
        dRunner.onGotoChest = GotoChest;
        dRunner.onGotoTrevi = GotoTrevi;
        dRunner.onShowBottomTips = ShowBottomTips;
        dRunner.onPopOverTips = PopIsOverTips;
        dRunner.onPopAllDeadText = PopAllDeadText;
        dRunner.onHideBottomTips = HideBottomTips;
        dRunner.onEscDungeon = OnExitUI;
        dRunner.onGotoBattleScene = () => {
            if (onGotoBattleScene != null) {
                onGotoBattleScene();
            }
        };
        dRunner.onShowChooseRoadTip = (a) => {
            UIScript.chooseRoadTip.SetActive(a);
        };
        dRunner.onFadeMask = (a) => {
            UIScript.FadeMask(a);
        };
        dRunner.setWalkUIActive = (a) => {
            // Also acts as the gate checked by OnShopUI and OnRestUI: while false, both buttons do
            // nothing.
            UIScript.shopAndResetActive = a;
        };
        dRunner.onSendClearDungeonFormation = () => {
            Libra.Unity.NetworkManager.GetHandler().SendRequest(new ClearDungeonFormationRequest());
        };

        dungeonShop = new LogicDungeonShopNew();
        // ShowShop cancels the market receiver while the shop is open, so it is registered again
        // here when the shop closes, together with restoring clicks.
        dungeonShop.onObjDestroy = () => {
            dRunner.ResetCouldClick();
            Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver((int)RequestTypes.TYPE_GETDUNGEONMARKET,
                OnGetDungeonMarket);
        };
        UIScript.onExitUI = OnExitUI;
        UIScript.onShopUI = OnShopUI;
        UIScript.onResetUI = OnRestUI;
        UIScript.onDungeonActivityBtn = OnDungeonActivityBtn;
        UIScript.onTreviCoinRuleBtn = () => {
            // Clicks on the walk map are blocked until the help dialog is closed.
            dRunner.isCouldClick = false;

            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_HELP_1}"), (alertDialog, key, intValue) => {
                alertDialog.Cancel();
                dRunner.ResetCouldClick();
            });
        };
        dRunner.onRefreshWalkUI = UIScript.SetCurrentBattleIndex;

        // These receivers stay registered for the object's whole life and are cancelled in
        // OnDestroy.
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver((int)RequestTypes.TYPE_GETDUNGEONMARKET,
            OnGetDungeonMarket);
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver((int)RequestTypes.TYPE_STATRTDUNGEONBATTLE,
            OnStartDungeonBattle);
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver((int)RequestTypes.TYPE_CLEARDUNGEONFORMATION,
            OnClearDungeonFormation);

        Debug.Log("123131231313131313313");
        //避免在UI销毁时弹出全灭提示
        if (dRunner.IsAllCharacterDead()) {
            OnRestUI();
        }
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        AudioManager.GetInstance().StopSound();
        Libra.Unity.ResourcesLoad.UnloadAsset(wayPoints);

        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver((int)RequestTypes.TYPE_GETDUNGEONMARKET,
            OnGetDungeonMarket);
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver((int)RequestTypes.TYPE_STATRTDUNGEONBATTLE,
            OnStartDungeonBattle);
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver((int)RequestTypes.TYPE_CLEARDUNGEONFORMATION,
            OnClearDungeonFormation);
    }

    protected override void OnGetFocus() {
        base.OnGetFocus();
        wayPoints.SetActive(true);
        //获取焦点时
        Debug.LogError("OnGetFocus");

        // Each time focus returns, money, buffs and the reset button are refreshed, since a popup
        // that just closed may have changed them.
        UIScript.RefreshUI();
        UIScript.SetBuffListUI();
        UIScript.SetResetBtn(GetRestValue());
    }

    protected override void OnLoseFocus() {
        base.OnLoseFocus();

        // The way points are hidden along with the reset fade so that they do not show through a
        // screen placed on top.
        UIScript.StopResetFade();
        wayPoints.SetActive(false);
    }

    private void ResetDungeon() {
    }
    #endregion

    #region 数据获取

    private void GetData() {
        CalNowDungeonNumber();
        CalMaxNumberOfDungeon();
    }

    /// <summary>
    /// Counts table entries, in the order the table dictionary gives them, until the first key
    /// whose last four digits are greater than the player's dungeonLevelId. For keys 10001, 10002,
    /// 10003 and dungeonLevelId 2, two entries are counted before 10003 stops the loop, so
    /// DungeonCurrent is 2.
    /// </summary>
    private void CalNowDungeonNumber() {
        Debug.Log("dungeon lv:" + GameData.GetInstance().Player.playerFight.dungeon.dungeonLv
            + "dungeon id:" + GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelId
            + "dungeon state:" + GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState);
        int nowDungeonNumber = 0;

        foreach (KeyValuePair<int, TXTdungeonlevel> item in DungeonLevelReader.GetInstance().GetTableDic()) {
            if (item.Key % 10000 > GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelId) {
                break;
            }
            nowDungeonNumber++;
        }
        BattleOriginalInfo.GetInstance().DungeonCurrent = nowDungeonNumber;
    }

    /// <summary>
    /// Counts the leading table entries whose key divided by 10000 is at most 1, stopping at the
    /// first key of 20000 or more. For keys 10001 to 10030 followed by 20001, DungeonMax is 30.
    /// </summary>
    private void CalMaxNumberOfDungeon() {
        int maxNumberOfDungeon = 0;

        foreach (KeyValuePair<int, TXTdungeonlevel> item in DungeonLevelReader.GetInstance().GetTableDic()) {
            if (item.Key / 10000 > 1) {
                break;
            }
            maxNumberOfDungeon++;
        }
        BattleOriginalInfo.GetInstance().DungeonMax = maxNumberOfDungeon;
    }
    #endregion

    #region UI事件

    private void OnExitUI() {
        // Finish comes first, then the battle type is reset to none so that no later code sees a
        // dungeon battle in progress once the player is back in the city.
        Finish();
        BattleOriginalInfo.GetInstance().BattleType = BATTLEMODEL.TYPE_NONE_BATTLE;
        AudioManager.GetInstance().StopSound();
        LegendRoot.GetInstance().GotoCity();
    }
    private void OnShopUI() {
        // Opens the dungeon market, using the local cache when it is from the current refresh
        // period, and asks the server otherwise.
        if (!UIScript.shopAndResetActive) {
            return;
        }

        dRunner.isCouldClick = false;
        // The formula gives the daily market refresh hour, which is converted to milliseconds so
        // that both times below can be shifted by it.
        float refreshTime = (float)GFormula.runFormula(ConstantData.Frm_DungeonMarketRefreshTime, new double[] { });

        long hourToSecond = TimeUtil.HourToMillisecond(refreshTime);

        //如果当前时间前的最近的一次刷新时间和时间记录时最近一次刷新的时间是同一天

        string recordTime = SaveDataByKeyValue.GetStringWithPid("DungeonShopTime");

        // With no saved shop time, this early default keeps the recorded time out of the current
        // period, which forces a request to the server.
        DateTime recordDT = new DateTime(1970, 1, 2);

        if (recordTime != string.Empty) {
            recordDT = DateTime.Parse(recordTime);
        }


        // Taking one day off the next automatic refresh gives the most recent refresh moment.
        DateTime lastTime = GameData.GetInstance().GetNextAutoRefreshDungeonMarketTime().AddDays(-1);

        // Moving both times back by the refresh hour turns the check into "same refresh period"
        // rather than "same calendar day". With a refresh hour of 5, a record made at 04:00 moves
        // to 23:00 of the day before, so it counts as the previous period.
        if (TimeUtil.IsSameDay(recordDT.AddMilliseconds(-hourToSecond), lastTime.AddMilliseconds(-hourToSecond))) {
            // The cache key is "DungeonShop" followed by every element of the player's pid, joined
            // with nothing between them, so each player has a separate cache entry.
            string playerpidStr = string.Empty;
            for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++) {
                playerpidStr += GameData.GetInstance().Player.pid[i];
            }

            GProtocolClass[] pclass = ProtocolDataLocalCacheUtil.Load("DungeonShop" + playerpidStr);
            //如果数据不为null 则使用本地数据
            if (pclass != null) {
                // The cache is written by OnGetDungeonMarket as a one-element array holding the
                // player's shop, so the first element is read back as PPlayerShop.
                PPlayerShop tmpPlayerShop = pclass[0] as PPlayerShop;
                GameData.GetInstance().Player.playerShop.dungeonMarkets = tmpPlayerShop.dungeonMarkets;

                UIScript.StartCoroutine(ShowShop());
            } else {
                Debug.LogError("pclass is null");
                Libra.Unity.NetworkManager.GetHandler().SendRequest(new GetDungeonMarketRequest());
            }

        } else {
            Debug.LogError("本地地宫商店数据过旧,重新获取");
            Libra.Unity.NetworkManager.GetHandler().SendRequest(new GetDungeonMarketRequest());
        }




    }

    /// <summary>
    /// Returns the reset button state. Codes 1 and 2 mean the last dungeon run was in the current
    /// period and resets are left, with code 1 when the saved IsShowDungeonOver flag is true. Code
    /// 3 means no resets are left. Codes 4 and 5 mean a new period with the flag true or false. An
    /// empty saved flag counts as false.
    /// </summary>
    public int GetRestValue() {
        string isShowDungeonOver = SaveDataByKeyValue.GetStringWithPid("IsShowDungeonOver");
        bool showDungeonOver = false;

        if (isShowDungeonOver != string.Empty) {
            showDungeonOver = bool.Parse(isShowDungeonOver);
        }
        float refreshTime = (float)GFormula.runFormula(ConstantData.Frm_DungeonRefreshTime, new double[] { });

        long hourToSecond = TimeUtil.HourToMillisecond(refreshTime);
        Debug.Log(hourToSecond);
        // dungeonLastTime is turned into milliseconds since 1970-01-01 so that it can be compared
        // as a network timestamp with the refresh hour as the day's start.
        if (TimeUtil.IsSameDayByNetworkStampWithStartTime(
            Convert.ToInt64((GameData.GetInstance().Player.playerFight.dungeon.dungeonLastTime - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds),
            hourToSecond)) {
            // The reset limit comes from the formula and is compared with the player's reset
            // count. With a limit of 3 and 3 resets used, the result is code 3.
            if (GFormula.runIntFormula("dungeon_reset_times", new int[0]) > GameData.GetInstance().Player.playerFight.dungeon.dungeonResetNum)
            {
                if (showDungeonOver)
                {
                    return 1;
                } else
                {
                    return 2;
                }
            }else
            {                
                return 3;
            }
        } else {

            

            if (showDungeonOver) {
                return 4;
            } else {
                return 5;
            }


        }
        
    }

    /// <summary>
    /// Shows the dialog that matches GetRestValue. Every branch ends by calling ResetCouldClick,
    /// whether at once or when its dialog closes, so walking is never left blocked.
    /// </summary>
    private void OnRestUI() {
        if (!UIScript.shopAndResetActive) {
            return;
        }

        dRunner.isCouldClick = false;

        string text = string.Empty;

        //切断判断的流程 先判断是否是同一天 判断是否显示重置开关 判断重置次数是否达到上限 判断花费够不够
        int value = GetRestValue();

        int dungeonResetPrice = 0;
        switch (value) {
            case 1:
                dungeonResetPrice = GFormula.runIntFormula("dungeon_reset_price", new int[0]);

                // Cases 1 and 2 cost gems. If the player cannot pay, only a tip is shown, and
                // clicking is restored right after it through ResetCouldClick.
                if (GameData.GetInstance().gem < dungeonResetPrice) {
                    //如果钻石少于当前的刷新价格 给出提示
                    LegendRoot.GetInstance().PopAutoFadeTips(LocalizationManager.GetInstance().GetString("${UI_WARNING_5}"));
                    dRunner.ResetCouldClick();
                } else {
                    text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_13}", dungeonResetPrice);

                    LegendRoot.GetInstance().PopUserDefinedDialog(new LogicRefreshArenaRivalDialog(text), (alertDialog, whichBtn, dialogID) => {
                        alertDialog.Cancel();
                        //0为取消 1为确定
                        if (whichBtn == 1) {
                            dRunner.ResetAnimation();
                        }

                        dRunner.ResetCouldClick();
                    });
                }
                break;

            case 2:
                dungeonResetPrice = GFormula.runIntFormula("dungeon_reset_price", new int[0]);

                if (GameData.GetInstance().gem < dungeonResetPrice) {
                    //如果钻石少于当前的刷新价格 给出提示
                    LegendRoot.GetInstance().PopAutoFadeTips(LocalizationManager.GetInstance().GetString("${UI_WARNING_5}"));
                    dRunner.ResetCouldClick();
                } else {
                    text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_14}", dungeonResetPrice);

                    LegendRoot.GetInstance().PopUserDefinedDialog(new LogicRefreshArenaRivalDialog(text), (alertDialog, whichBtn, dialogID) => {
                        alertDialog.Cancel();
                        //0为取消 1为确定
                        if (whichBtn == 1) {
                            dRunner.ResetAnimation();
                        }

                        dRunner.ResetCouldClick();
                    });
                }
                break;
            // Reset limit reached: only a notice is shown, and no reset is possible.
            case 3:
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_2}"), (alertDialog, whichBtn, dialogID) => {
                    alertDialog.Cancel();
                    dRunner.ResetCouldClick();
                });
                break;
            // Cases 4 and 5, in a new period, ask for confirmation without any gem check, and
            // ResetAnimation runs only when the player confirms.
            case 4:
                text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_11}");
                LegendRoot.GetInstance().PopQueryDialog(text, (alertDialog, whichBtn, dialogID) => {
                    alertDialog.Cancel();
                    //0为取消 1为确定
                    if (whichBtn == 1) {
                        dRunner.ResetAnimation();
                    }

                    dRunner.ResetCouldClick();
                });

                break;

            case 5:
                text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_12}");
                LegendRoot.GetInstance().PopQueryDialog(text, (alertDialog, whichBtn, dialogID) => {
                    alertDialog.Cancel();
                    //0为取消 1为确定
                    if (whichBtn == 1) {
                        dRunner.ResetAnimation();
                    }

                    dRunner.ResetCouldClick();
                });
                break;
        }

    }

    /// <summary>
    /// Clicks are blocked before Finish so that the runner takes no more input while the main loop
    /// switches to the activity controller.
    /// </summary>
    private void OnDungeonActivityBtn() {
        dRunner.isCouldClick = false;
        Finish();
        LegendRoot.GetInstance().SetMainLoop(new InDungeonActivityController());
    }
    #endregion

    #region 走路逻辑
    /// <summary>
    /// The formation popup is cancelled before the camera effect starts, so it is gone when the
    /// battle transition plays.
    /// </summary>
    private void GoToBattle() {
        LegendRoot.GetInstance().CancelObj(logicDungeonFormation);
        dRunner.IntoBattleCameraEffect();
    }

    private void ShowBottomTips(string str) {
        UIScript.ShowBottomTips(str);
    }

    private void PopAllDeadText() {
        UIScript.PopAllDeadText();
    }

    private void PopIsOverTips() {
        UIScript.PopIsOverTips();
    }

    private void HideBottomTips() {
        UIScript.HideBottomTips();
    }

    /// <summary>
    /// The request callback is set before the popup is activated, so confirming the formation
    /// always goes through SendDungeonBattleRequest.
    /// </summary>
    private void SelectFormation() {
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME9");
        logicDungeonFormation = new LogicDungeonFormation(1);
        logicDungeonFormation.sendBattleRequestHandle = SendDungeonBattleRequest;
        LegendRoot.GetInstance().ActiveObj(logicDungeonFormation);
    }

    private void GotoChest() {
        LogicDungeonChest b = new LogicDungeonChest(1);
        b.onRefeshMoney = () => {
            //把逻辑中的钱数刷新到UI上
            UIScript.RefreshUI();
        };
        
        // When the chest closes, the runner leaves chest mode, resumes auto-walking, reads its
        // battle index again and accepts clicks. The walk UI is shown again through the same
        // delegate OnCreate wired to shopAndResetActive.
        b.onObjDestroy = () => {
            dRunner.isOpenChest = false;
            dRunner.tryAutoWalk();
            dRunner.GetCurrentBattleIndex();
            dRunner.isCouldClick = true;


            if (dRunner.setWalkUIActive != null) {
                dRunner.setWalkUIActive(true);
            }
        };
        LegendRoot.GetInstance().ActiveObj(b);
    }

    private void GotoTrevi() {
        LogicDungeonTrevi b = new LogicDungeonTrevi(1);
        b.onRefeshMoney = () => {
            //把逻辑中的钱数刷新到UI上
            UIScript.RefreshUI();
        };
        
        // When the fountain closes, it is hidden on the map, walking resumes and the money display
        // is refreshed.
        b.onObjDestroy = () => {
            dRunner.HideTrevi();
            dRunner.tryAutoWalk();
            UIScript.RefreshUI();
        };
        LegendRoot.GetInstance().ActiveObj(b);
    }
    #endregion

    #region Respond Recieve
    /// <summary>
    /// The dungeon level is copied into BattleOriginalInfo before the request. The request carries
    /// the battle type, LevelID and AttackerFormationList, with null as its first argument.
    /// </summary>
    private void SendDungeonBattleRequest() {
        //发送进入地宫战斗的请求
        BattleOriginalInfo.GetInstance().dungeonLv = GameData.GetInstance().Player.playerFight.dungeon.dungeonLv;

        Libra.Unity.NetworkManager.GetHandler().SendRequest(
            new StartDungeonBattleRequest(null, 
                (int)BATTLEMODEL.TYPE_DUNGEON_BATTLE, BattleOriginalInfo.GetInstance().LevelID, BattleOriginalInfo.GetInstance().AttackerFormationList));
    }

    public IEnumerator ShowShop() {
        // Opening the shop waits one frame. The market receiver is then cancelled while the shop
        // is open and registered again by dungeonShop.onObjDestroy.
        yield return 0;
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver((int)RequestTypes.TYPE_GETDUNGEONMARKET,
            OnGetDungeonMarket);
        LegendRoot.GetInstance().ActiveObj(dungeonShop);
    }

    private void OnGetDungeonMarket(Libra.Unity.LResponse lResponse) {
        //在协议请求到达之后把原先的local的数据删除 写上Response传递过来的新share参数

        GetDungeonMarketResponse a = lResponse as GetDungeonMarketResponse;
        UnityEngine.Debug.LogError(a.Player.playerShop.dungeonMarkets.Count);
        // The whole player record is replaced with the server's copy before the market data is
        // cached.
        GameData.GetInstance().PlayerReplace2(a.Player);

        // The saved text is read back with DateTime.Parse in OnShopUI to decide whether the cache
        // is still from the current refresh period.
        SaveDataByKeyValue.SetStringWithPid("DungeonShopTime", GameData.GetInstance().Player.daily.dungeonMarketLastTime.ToString());

        //保存本地化数据
        string playerpidStr = string.Empty;
        for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++) {
            playerpidStr += GameData.GetInstance().Player.pid[i];
        }

        //使用数据本地化工具类
        ProtocolDataLocalCacheUtil.Save("DungeonShop" + playerpidStr, new GProtocolClass[] { GameData.GetInstance().Player.playerShop });

        UIScript.StartCoroutine(ShowShop());
    }

    /// <summary>
    /// Replaces the player data with the response, sets up BattleOriginalInfo with the random seed
    /// and enemy list, records the battle ID, and then leaves the walk screen through GoToBattle.
    /// The loops before this only log the characters' HP and MP before and after the update.
    /// </summary>
    private void OnStartDungeonBattle(Libra.Unity.LResponse lResponse) {
        //这里把播放进入战斗的动画也加在这里
        Debug.Log("OnStartDungeonBattle");
        StartDungeonBattleResponse a = lResponse as StartDungeonBattleResponse;

        if (GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList != null) {
            Debug.Log("game/////////////////////////////");
            foreach (PDungeonCharacter item in GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList.Values()) {
                Debug.Log(item.id + ": hppct:" + item.hpPct + " mppct:" + item.mpPct);
            }
        }

        if (a.Player.playerFight.dungeon.dungeonCharacterList != null) {
            Debug.Log("resp/////////////////////////////");
            foreach (PDungeonCharacter item in a.Player.playerFight.dungeon.dungeonCharacterList.Values()) {
                Debug.Log(item.id + ": hppct:" + item.hpPct + " mppct:" + item.mpPct);
            }
        } else {
            Debug.Log("dcharlist Null");
        }

        GameData.GetInstance().PlayerReplace2(a.Player);

        // The enemy list is set explicitly from the response after PlayerReplace2, so the battle
        // uses the server's enemies.
        GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList = a.Player.playerFight.dungeon.dungeonEnemyList;


        if (a.Player.playerFight.dungeon.dungeonEnemyList != null) {
            Debug.Log(a.Player.playerFight.dungeon.dungeonEnemyList.Count);
        } else {
            Debug.Log("denemy null");
        }

        BattleOriginalInfo.GetInstance().RandomSeed = a.downloadParams.randseed;
        BattleOriginalInfo.GetInstance().DungeonEnemies = GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList;

        // The battle ID is recorded before the transition, so the battle can be found again
        // through BattleReconnecter.
        BattleReconnecter.BattleIDRecord(a.BattleID);

        GoToBattle();

    }

    /// <summary>
    /// Handles the reply to the request the runner sends through onSendClearDungeonFormation. After
    /// merging the server's player data, the dungeon characters and buffs are cleared on this side
    /// as well, and only then does the runner show its start-dungeon logic.
    /// </summary>
    private void OnClearDungeonFormation(Libra.Unity.LResponse lResponse) {
        Debug.Log("OnStartDungeonBattle");
        ClearDungeonFormationResponse a = lResponse as ClearDungeonFormationResponse;

        GameData.GetInstance().Player.Replace2(a.Player);
        GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList.Clear();
        GameData.GetInstance().Player.playerFight.dungeon.dungeonBufList.Clear();
        
        dRunner.PopLogicStartDungeon();
    }
    #endregion
}
