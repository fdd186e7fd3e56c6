/*
 * Runs the activity level screen. OnCreate collects the activity levels whose time window contains
 * the current network time and builds the list from them. Choosing a level records battle type 4
 * and the level id in BattleOriginalInfo, then opens the six-man list. From there OnGotoChooseArmy
 * opens the formation screen with OnSendBattleRequest as its callback, which picks the request
 * type from the battle type stored earlier.
 */
using Libra.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using legend.battle.logic;
using com.tellaren.legend;
using static g.txt.TXTFactory;

public class LogicActivityLevel : global::Libra.Unity.UI.LIBUnityUIObj<UIActivityLevel>, UISixManListController.ISixManListHandler
{
    private UISixManListController mSixManListController;
    public int nowLevelID;
    /// <summary>
    /// Filled only by GetNeedShowLevelList, which appends without clearing.
    /// </summary>
    public List<TXTlevelactivity> needShowActivityTable = new List<TXTlevelactivity>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void OnCreate()
    {
        base.OnCreate();

        SetPrefab("UI/Activity/UIActivityLevel", string.Empty);
        UIScript.goActivityLevel = GoDailyLevel;
        // Must run before BuildList, which receives this list.
        GetNeedShowLevelList();

        // Created before the click handlers are attached, since both level entry paths open it.
        mSixManListController = new UISixManListController(this);
        UIScript.BuildList(needShowActivityTable);

        UIScript.onEscBtn = Finish;
        UIScript.onClickActivityLevel = OnActivityLevelItem;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    private void GetNeedShowLevelList()
    {
        Dictionary<int, TXTlevelactivity> dataTableDic = LevelActivityReader.GetInstance().GetTableDic();

        DateTime now = TimeUtil.GetNetworkTime();

        foreach (TXTlevelactivity item in dataTableDic.Values)
        {
            DateTime begin = TimeUtil.GetDateTime(item.begin_time);
            DateTime end = TimeUtil.GetDateTime(item.end_time);

            // Both ends are inclusive: a level running from 10:00 to 18:00 shows at exactly 10:00
            // and at exactly 18:00.
            if (now <= end && now >= begin)
            {
                needShowActivityTable.Add(item);
            }
        }
    }

    /// <summary>
    /// 点击活动关卡item
    /// </summary>
    /// <param name="levelId"></param>
    public void OnActivityLevelItem(int levelId)
    {
        // Sets the level id directly and skips the energy check that GotoSixMan makes.
        BattleOriginalInfo.GetInstance().BattleType = 4;
        BattleOriginalInfo.GetInstance().LevelID = levelId;
        LegendRoot.GetInstance().ActiveObj(this.mSixManListController);
    }

    public void ShowChooseArmyUI(int listIndex)
    {
        LogicFormationCompiled formationCompiled = new LogicFormationCompiled(false);
        formationCompiled.sixManListIndex = listIndex;
        // OnSendBattleRequest reads BattleType when it is invoked, not now, so the value set when
        // the level was chosen must still be there.
        formationCompiled.sendBattleRequestHandle = OnSendBattleRequest;
        LegendRoot.GetInstance().ActiveObj(formationCompiled);
    }

    public void GoDailyLevel(int index, List<TXTlevelactivity> tempList)
    {
        // tempList is indexed by the caller's index. The level id is kept in nowLevelID until
        // GotoSixMan saves it.
        nowLevelID = tempList[index].id;
        BattleOriginalInfo.GetInstance().BattleType = 4;
        GotoSixMan();
    }

    public void GotoSixMan()
    {
        // With cost 6 and 5 energy this check fails: a warning pops up and LevelID is left
        // unchanged.
        if (!IsEnoughEnergy())
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_7}"), null);
            return;
        }
        SaveToBattleOriginalInfo();
        LegendRoot.GetInstance().ActiveObj(this.mSixManListController);
    }

    private void SaveToBattleOriginalInfo()
    {
        BattleOriginalInfo.GetInstance().LevelID = nowLevelID;
    }

    public void OnGotoChooseArmy(int listIndex)
    {
        ShowChooseArmyUI(listIndex);
    }

    public void OnCloseSixManList()
    {
        LegendRoot.GetInstance().CancelObj(mSixManListController);
    }

    private bool IsEnoughEnergy()
    {
        // The cost comes from the activity table row for nowLevelID, so nowLevelID must be set
        // first.
        int cost = LevelActivityReader.GetInstance().GetTable(nowLevelID).cost;
        if (EnergyManager.GetEnergy() >= cost)
        {
            return true;
        }
        return false;
    }

    //负责向服务器发送不同种类战斗请求
    public void OnSendBattleRequest(int levelID, sbyte[] friendID, int friendPostion)
    {
        // Battle types outside 1 to 4 send nothing.
        switch (BattleOriginalInfo.GetInstance().BattleType)
        {
            case 1:
                NetworkManager.GetHandler().SendRequest(new StartBattleRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
            case 2:
                NetworkManager.GetHandler().SendRequest(new StartDailyLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
            case 3:
                NetworkManager.GetHandler().SendRequest(new StartPropLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;

            case 4:
                NetworkManager.GetHandler().SendRequest(new StartActivityLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
        }
    }
}
