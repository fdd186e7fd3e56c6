/*
 * Drives the walking phase of the dungeon activity. It binds the scene's DungeonActivityScript
 * callbacks to panel actions, opens the formation, chest, Trevi and shop objects, and handles the
 * server responses for battle start and party reset. A battle starts when the formation screen
 * calls SendDungeonBattleRequest; the reply updates GameData and BattleOriginalInfo, closes the
 * formation and fires onGotoBattleScene. Resets go through OnRestUI, which uses GetRestValue to
 * pick a free, energy-paid or refusal dialog. Scene clicks are blocked while such a dialog is open
 * and restored by its callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Libra.Unity.UI;
using Libra.Unity;
using UnityEngine.Events;
using g.utils;
using g.formula;

public class LogicDungeonActivityWalk : LIBUnityUIObj<UIDungeonActivityWalk>
{
    /// <summary>
    /// Kept so GoToBattle can cancel the same formation object that sent the battle request.
    /// </summary>
    private LogicDungeonFormation logicDungeonFormation;
    private DungeonActivityScript dungeonActivityScript;
    /// <summary>
    /// Invoked after a battle-start response has been applied; null is allowed and simply skipped.
    /// </summary>
    public GotoBattleScene onGotoBattleScene;
    private StoreData activityStoreData = new StoreData();

    public delegate void GotoBattleScene();

    protected override void OnCreate()
    {
        base.OnCreate();
        GetData();
        SetPrefab("UI/Dungeon/UIDungeonActivityWalk");
        // Requires a GameObject named "scene" carrying DungeonActivityScript in the loaded scene;
        // every scene callback below is wired to this one instance.
        dungeonActivityScript = GameObject.Find("scene").GetComponent<DungeonActivityScript>();
        dungeonActivityScript.onSetFormation = SelectFormation;
        dungeonActivityScript.onGotoChest = GotoChest;
        dungeonActivityScript.onGotoTrevi = GotoTrevi;
        dungeonActivityScript.onShowBottomTips = ShowBottomTips;
        dungeonActivityScript.onPopAllDeadText = PopAllDeadText;
        dungeonActivityScript.onHideBottomTips = HideBottomTips;
        // Room changes reported by the scene update the UI's current battle index directly.
        dungeonActivityScript.onSetRoomIndex = UIScript.SetCurrentBattleIndex;
        UIScript.onShopUI = () =>
        {
			LogicDungeonEventShop logic = new LogicDungeonEventShop();
			LegendRoot.GetInstance().ActiveObj(logic);
        };
        UIScript.onResetUI = OnRestUI;
        // Leaving through the scene and through the panel's exit button both end in OnExitUI.
        dungeonActivityScript.onEscDungeon = OnExitUI;
        // The reset request's answer is expected as response 1129, which is routed to
        // OnClearDungeonFormation below.
        dungeonActivityScript.onSendClearDungeonFormation = () =>
        {
            NetworkManager.GetHandler().SendRequest(new ResetDungeonActivityRequest());
        };
        UIScript.onExitUI = OnExitUI;
        // Each receiver registered here is cancelled in OnDestroy with the same id and handler;
        // the pairs must stay matched or a handler would stay attached after this panel is gone.
        NetworkManager.GetHandler().RegisterResponseReceiver(1119, OnStartDungeonActivityBattle);
        NetworkManager.GetHandler().RegisterResponseReceiver(1129, OnClearDungeonFormation);
        // If the whole party is already dead on entry the reset prompt is offered at once, though
        // OnRestUI still returns early unless shop and reset are active.
        if (dungeonActivityScript.IsAllCharacterDead())
        {
            OnRestUI();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
		AudioManager.GetInstance().StopSound();
        NetworkManager.GetHandler().CancelResponseReceiver(1119, OnStartDungeonActivityBattle);
		NetworkManager.GetHandler().CancelResponseReceiver(1129, OnClearDungeonFormation);
    }

    protected override void OnGetFocus()
    {
        base.OnGetFocus();
        // Paired with OnLoseFocus: the scene script is enabled only while this panel holds focus.
        dungeonActivityScript.enabled = true;
        Debug.LogError("OnGetFocus");
        UIScript.RefreshUI();
        // The reset button is recomputed on every refocus, since a closed dialog or sub-panel may
        // have changed reset count, energy or level state.
        UIScript.SetResetBtn(GetRestValue());
    }

    protected override void OnLoseFocus()
    {
        base.OnLoseFocus();
        UIScript.StopResetFade();
        dungeonActivityScript.enabled = false;
    }

    private void GetData()
    {
    }
    private void SelectFormation()
    {
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME9");
        logicDungeonFormation = new LogicDungeonFormation(2);
        // The formation screen does not build the request itself; it calls back into
        // SendDungeonBattleRequest.
        logicDungeonFormation.sendBattleRequestHandle = SendDungeonBattleRequest;
        LegendRoot.GetInstance().ActiveObj(logicDungeonFormation);
    }
    private void GotoTrevi()
    {
        LogicDungeonTrevi logicDungeonTrevi = new LogicDungeonTrevi(2);
        // Money may change inside Trevi, so the panel redraws while it is still open.
        logicDungeonTrevi.onRefeshMoney = () =>
        {
            UIScript.RefreshUI();
        };
        // Closing Trevi hides it in the scene and resumes auto-walk before the final redraw.
        logicDungeonTrevi.onObjDestroy = () =>
        {
            dungeonActivityScript.HideTrevi();
            dungeonActivityScript.tryAutoWalk();
            UIScript.RefreshUI();
        };
        LegendRoot.GetInstance().ActiveObj(logicDungeonTrevi);
    }
    private void GotoChest()
    {
        LogicDungeonChest logicDungeonChest = new LogicDungeonChest(2);
        logicDungeonChest.onRefeshMoney = () =>
       {
           UIScript.RefreshUI();
       };
        logicDungeonChest.onObjDestroy = () =>
       {
           // Clearing isOpenChest before tryAutoWalk, then re-enabling clicks, lets the walk
           // continue past the chest.
           dungeonActivityScript.isOpenChest = false;
           dungeonActivityScript.tryAutoWalk();
           dungeonActivityScript.isCouldClick = true;
       };
        LegendRoot.GetInstance().ActiveObj(logicDungeonChest);
    }

    private void SendDungeonBattleRequest()
    {
        // The dungeon level is copied into BattleOriginalInfo before sending, so it matches the
        // player state at request time.
        BattleOriginalInfo.GetInstance().dungeonLv = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv;
        NetworkManager.GetHandler().SendRequest(
            new StartDungeonActivityBattleRequest(
                null,
                1,
                BattleOriginalInfo.GetInstance().LevelID,
                BattleOriginalInfo.GetInstance().AttackerFormationList
        ));
    }
    private void ShowBottomTips(string str)
    {
        UIScript.ShowBottomTips(str);
    }
    /// <summary>
    /// 判断重置类型
    /// </summary>
    /// <returns>判断类型，1为走完免费，2未走完免费，3走完钻石，4未走完钻石, 5为重置次数用完</returns>
    public int GetRestValue()
    {
        bool thisLevelHasPioneerReward = false;
        // The level counts as cleared when its state is 1 and the current level id equals the last
        // room id of the activity's current level; this picks between results 1/2 and 3/4.
        if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelState == 1 && GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelId == GameData.GetInstance().GetDungeonActivityCurrentLevelLastRoomId())
        {
            thisLevelHasPioneerReward = true;
        }
        // The daily reset boundary is an hour value from a formula, converted to milliseconds and
        // used as the day start for the same-day test.
        float refreshTimeHour = (float)GFormula.runFormula(ConstantData.Frm_DungeonRefreshTime);
        long refreshTimeMillisecond = TimeUtil.HourToMillisecond(refreshTimeHour);
        Debug.Log(refreshTimeMillisecond);
        // dungeonLastTime becomes Unix milliseconds by subtracting the 1970-01-01 epoch; outside
        // the current day window the reset count is treated as fresh, so only 1 or 2 can be
        // returned.
        if (TimeUtil.IsSameDayByNetworkStampWithStartTime(Convert.ToInt64((GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLastTime - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds), refreshTimeMillisecond))
        {
            // Free resets remain while the free allowance exceeds the used count, e.g. allowance 2
            // with 1 reset used still returns 1 or 2.
            if (GFormula.runIntFormula("event_dungeon_free_reset_times") - GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonResetNum > 0)
            {
                if (thisLevelHasPioneerReward)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                // Paid resets are the used count beyond the free allowance; e.g. free 1, paid 2,
                // used 3 gives 3 - 1 = 2 >= 2, so 5. With a paid allowance of 0 or less this test
                // is false and results 3 or 4 keep being offered.
                if ((GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonResetNum - GFormula.runIntFormula("event_dungeon_free_reset_times") >= GFormula.runIntFormula("event_dungeon_energy_reset_times") && GFormula.runIntFormula("event_dungeon_energy_reset_times") > 0))
                {
                    return 5;
                }
                else
                {
                    if (thisLevelHasPioneerReward)
                    {
                        return 3;
                    }
                    else
                    {
                        return 4;
                    }
                }
            }
        }
        else
        {
            if (thisLevelHasPioneerReward)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
    }
    private void PopAllDeadText()
    {
        UIScript.PopAllDeadText();
    }

    private void HideBottomTips()
    {
        UIScript.HideBottomTips();
    }

    private void OnExitUI()
    {
        // Finish closes this panel first; BattleType is then cleared and audio stopped before
        // moving to the city.
        Finish();
        BattleOriginalInfo.GetInstance().BattleType = 0;
        AudioManager.GetInstance().StopSound();
        LegendRoot.GetInstance().GotoCity();
    }

    private void OnClearDungeonFormation(LResponse lResponse)
    {
        Debug.Log("OnStartDungeonBattle");
        ResetDungeonActivityResponse battleResponse = lResponse as ResetDungeonActivityResponse;
        // The server's player replaces local data, then the dungeon character list is emptied and
        // the scene is asked to show the dungeon start flow again.
        GameData.GetInstance().Player.Replace2(battleResponse.Player);
        GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonCharacterList.Clear();
        dungeonActivityScript.PopLogicStartDungeon();
    }
    /// <summary>
    /// 返回战斗血量初始化
    /// </summary>
    /// <param name="lResponse"></param>
    private void OnStartDungeonActivityBattle(LResponse lResponse)
    {
        Debug.Log("OnStartDungeonBattle");
        StartDungeonBattleActivityResponse battleResponse = lResponse as StartDungeonBattleActivityResponse;
        // These logging loops print local and server party HP/MP percentages side by side and
        // change no state.
        if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonCharacterList != null)
        {
            Debug.Log("game/////////////////////////////");
            foreach (com.tellaren.legend.net.protocol.PDungeonCharacter dcharInfo in GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonCharacterList.Values())
            {
                Debug.Log(dcharInfo.id + ": hppct:" + dcharInfo.hpPct + " mppct:" + dcharInfo.mpPct);
            }
        }

        if (battleResponse.Player.playerFight.dungeonEvent.dungeonCharacterList != null)
        {
            Debug.Log("resp/////////////////////////////");
            foreach (com.tellaren.legend.net.protocol.PDungeonCharacter dcharInfo in battleResponse.Player.playerFight.dungeonEvent.dungeonCharacterList.Values())
            {
                Debug.Log(dcharInfo.id + ": hppct:" + dcharInfo.hpPct + " mppct:" + dcharInfo.mpPct);
            }
        }
        else
        {
            Debug.Log("dcharlist Null");
        }
        // Player data is replaced first; the enemy list is then assigned from the response
        // explicitly, and the seed, enemies and battle id are stored for the battle scene.
        GameData.GetInstance().PlayerReplace2(battleResponse.Player);
        GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList = battleResponse.Player.playerFight.dungeonEvent.dungeonEnemyList;
        if (battleResponse.Player.playerFight.dungeonEvent.dungeonEnemyList != null)
        {
            Debug.Log(battleResponse.Player.playerFight.dungeonEvent.dungeonEnemyList.Count);
        }
        else
        {
            Debug.Log("denemy null");
        }
        BattleOriginalInfo.GetInstance().RandomSeed = battleResponse.downloadParams.randseed;
        BattleOriginalInfo.GetInstance().DungeonEnemies = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList;
        BattleReconnecter.BattleIDRecord(battleResponse.BattleID);
        GoToBattle();
    }

    private void GoToBattle()
    {
        // The formation screen is closed before the scene-change callback runs.
        LegendRoot.GetInstance().CancelObj(logicDungeonFormation);
        if (onGotoBattleScene != null)
        {
            onGotoBattleScene();
        }
    }

    private void OnRestUI()
    {
        // Without the shop/reset UI active nothing happens and scene clicks are left as they were.
        if (!UIScript.shopAndResetActive)
        {
            return;
        }
        // Clicks stay blocked until a dialog callback calls ResetCouldClick; each case 1 to 5
        // restores them whether the player confirms or cancels.
        dungeonActivityScript.isCouldClick = false;
        string apString = string.Empty;
        // Price and free total are read once here and shared by the dialog texts below.
        int eneryPrice = GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activity_Energy_Reset_Price);
        int freeRefreshTimes = GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activity_Free_Times);
        switch (GetRestValue())
        {
            case 1:
                // Cases 1 and 2 show remaining free resets and the free total; only button 1 plays
                // the reset animation.
                apString = LocalizationManager.GetInstance().GetString("${LOC_EVENT_DUNGEON_UI_MESSAGE_4}", GetSurplusFreeResetTimes(), freeRefreshTimes);
                LegendRoot.GetInstance().PopUserDefinedDialog(
                     new LogicRefreshArenaRivalDialog(apString)
                     , (alertDialog, whichBtn, dialogID) =>
                     {
                         alertDialog.Cancel();
                         if (whichBtn == 1)
                         {
                             dungeonActivityScript.ResetAnimation();
                         }
                         dungeonActivityScript.ResetCouldClick();
                     }
                   , -1
               );
                break;
            case 2:
                apString = LocalizationManager.GetInstance().GetString("${LOC_EVENT_DUNGEON_UI_MESSAGE_1}", GetSurplusFreeResetTimes(), freeRefreshTimes);
                LegendRoot.GetInstance().PopUserDefinedDialog(
                    new LogicRefreshArenaRivalDialog(apString)
                    , (alertDialog, whichBtn, dialogID) =>
                    {
                        alertDialog.Cancel();
                        if (whichBtn == 1)
                        {
                            dungeonActivityScript.ResetAnimation();
                        }
                        dungeonActivityScript.ResetCouldClick();
                    }
                  , -1
              );
                break;
            case 3:
                // Cases 3 and 4 first compare energy with the price; when short, only a notice is
                // shown and no reset animation runs.
                if (EnergyManager.GetEnergy() < eneryPrice)
                {
                    LegendRoot.GetInstance().PopConfirmDialog(
                            LocalizationManager.GetInstance().GetString("${LOC_EVENT_DUNGEON_UI_MESSAGE_6}")
                            , (alertDialog, whichBtn, dialogID) =>
                            {
                                alertDialog.Cancel();
                                dungeonActivityScript.ResetCouldClick();
                            }
                            , -1
                        );
                }
                else
                {
                    LegendRoot.GetInstance().PopUserDefinedDialog(
                 new LogicRefreshArenaRivalDialog(LocalizationManager.GetInstance().GetString("${LOC_EVENT_DUNGEON_UI_MESSAGE_3}", eneryPrice, EnergyManager.GetEnergy()))
                 , (alertDialog, whichBtn, dialogID) =>
                  {
                      alertDialog.Cancel();
                      if (whichBtn == 1)
                      {
                          dungeonActivityScript.ResetAnimation();
                      }
                      dungeonActivityScript.ResetCouldClick();
                  }
              , -1
          );
                }
                break;
            case 4:
                if (EnergyManager.GetEnergy() < eneryPrice)
                {
                    LegendRoot.GetInstance().PopConfirmDialog(
                            LocalizationManager.GetInstance().GetString("${LOC_EVENT_DUNGEON_UI_MESSAGE_5}")
                            , (alertDialog, whichBtn, dialogID) =>
                            {
                                alertDialog.Cancel();
                                dungeonActivityScript.ResetCouldClick();
                            }
                            , -1
                        );
                }
                else
                {
                    LegendRoot.GetInstance().PopUserDefinedDialog(
                    new LogicRefreshArenaRivalDialog(LocalizationManager.GetInstance().GetString("${LOC_EVENT_DUNGEON_UI_MESSAGE_2}", eneryPrice, EnergyManager.GetEnergy()))
                    , (alertDialog, whichBtn, dialogID) =>
                    {
                        alertDialog.Cancel();
                        if (whichBtn == 1)
                        {
                            dungeonActivityScript.ResetAnimation();
                        }
                        dungeonActivityScript.ResetCouldClick();
                    }
                    , -1
                   );
                }
                break;
            // Case 5 means the paid allowance is used up, so only a notice is shown.
            case 5:
                LegendRoot.GetInstance().PopConfirmDialog(
                    LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_2}")
                    , (alertDialog, whichBtn, dialogID) =>
                    {
                        alertDialog.Cancel();
                        dungeonActivityScript.ResetCouldClick();
                    }
                    , -1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 获取商店数据
    /// </summary>
    private void GetShopData()
    {
        // Scans all market entries for an event shop open at the current network time, open time
        // inclusive and close time exclusive; if several match, the last in dictionary order wins,
        // and with none activityStoreData is left unchanged.
        Dictionary<int, g.txt.TXTFactory.TXTmarketmanager> marketList = legend.battle.logic.MarketManagerReader.GetInstance().GetMarketList();
        foreach (g.txt.TXTFactory.TXTmarketmanager managerShop in marketList.Values)
        {
            StoreData storeData = new StoreData();
            storeData.Init(managerShop);
            if (storeData.storeType == ShopData.ShopType.Event)
            {
                DateTime currenTime = TimeUtil.GetNetworkTime();
                if (currenTime >= storeData.openTime && currenTime < storeData.closeTime)
                {
                    activityStoreData = storeData;
                }
            }
        }
    }

    private int GetSurplusFreeResetTimes()
    {
        // Starts from the full free allowance, which stands when the last reset fell in an earlier
        // day window.
        int frmDungeonFreeTimes = GFormula.runIntFormula("event_dungeon_free_reset_times");
        float refreshTimeHour = (float)GFormula.runFormula(ConstantData.Frm_DungeonRefreshTime);
        long refreshTimeMillisecond = TimeUtil.HourToMillisecond(refreshTimeHour);
        Debug.Log(refreshTimeMillisecond);
        if (TimeUtil.IsSameDayByNetworkStampWithStartTime(Convert.ToInt64((GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLastTime - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds), refreshTimeMillisecond))
        {
            frmDungeonFreeTimes = GFormula.runIntFormula("event_dungeon_free_reset_times") - GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonResetNum;
        }
        // Clamped so resets past the free allowance never give a negative count, e.g. allowance 1
        // with 3 resets gives -2, shown as 0.
        if (frmDungeonFreeTimes < 0)
        {
            frmDungeonFreeTimes = 0;
        }
        return frmDungeonFreeTimes;
    }
}
