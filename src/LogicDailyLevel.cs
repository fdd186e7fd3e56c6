/*
 * Drives the daily-level screen. It builds the rows to show from the level table for the current
 * weekday, hands them to the UIDailyLevel view and handles the view's callbacks. OnCreate wires
 * the view delegates and the handler for response id 1124, then computes the rows, has the view
 * draw the groups and applies the player's level records. Picking a level checks player level and
 * energy, stores the level id in BattleOriginalInfo and opens the six-man list. That list's
 * handler calls lead to the formation screen and then to a start request chosen by BattleType.
 * Unlocking a not-today group sends a request, and its reply refreshes the player data and the
 * unlock state.
 */
using System.Collections.Generic;
using g.txt;
using com.tellaren.legend;
using com.tellaren.legend.net.protocol;

/// <summary>
/// 文件描述： 种子关卡逻辑
/// </summary>
public class LogicDailyLevel : Libra.Unity.UI.LIBUnityUIObj<UIDailyLevel>, UISixManListController.ISixManListHandler {
    /// <summary>
    /// 阵容展示界面
    /// </summary>
    private UISixManListController mSixManListController;

    /// <summary>
    /// 当前关卡id
    /// </summary>
    public int nowLevelID;

    /// <summary>
    /// Rows the view draws: today's rows first, then weekday-7 rows of groups not already present
    /// today; ShowDailyLevelItems rebuilds it.
    /// </summary>
    public List<TXTFactory.TXTleveldaily> needShowDailyTable = new List<TXTFactory.TXTleveldaily>();

    /// <summary>
    /// Day number from 1 (Monday) to 7 (Sunday), the same scale as the cond_weekday column.
    /// </summary>
    private int currentDay = 1;

    private List<PLevel> unlockGroupList = new List<PLevel>();

    /// <summary>
    /// 未在开放日日常
    /// </summary>
    public List<TXTFactory.TXTleveldaily> lockDailyTable = new List<TXTFactory.TXTleveldaily>();

    protected override void OnCreate() {
        base.OnCreate();
        SetPrefab("UI/DailyLevel/UIDailyLevel");
        UIScript.goDailyLevel = GoDailyLevel;
        UIScript.onExitUI = OnExitUI;
        UIScript.OnNotTodayLockedGroup = NotTodayLockedGroupClickEvent;
        // Registered here and cancelled in OnDestroy, so the reply handler runs only while this
        // screen exists.
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1124, OnPropLockDailyLevel);
        mSixManListController = new UISixManListController(this);

        // Order matters: the rows must exist before ShowDailyGroups, and the groups must be drawn
        // before GetUnlockGroupList, because SetLockNotTodayLevel searches the group arrays that
        // ShowDailyGroups fills.
        ShowDailyLevelItems();
        UIScript.ShowDailyGroups(needShowDailyTable, currentDay);
        GetUnlockGroupList();
        LegendRoot.GetInstance().PopHelpWithImage(0);
    }



    protected override void OnDestroy() {
        base.OnDestroy();
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1124, OnPropLockDailyLevel);
    }

    /// <summary>
    /// 显示种子关项
    /// </summary>
    public void ShowDailyLevelItems() {
        // Maps DayOfWeek to Monday=1 through Sunday=7; System.DayOfWeek numbers Sunday as 0, so a
        // plain cast would not match the table.
        int nowDay = 1;
        UnityEngine.Debug.LogError(TimeUtil.GetNetworkTime());
        switch (TimeUtil.GetNetworkTime().DayOfWeek) {
            case System.DayOfWeek.Monday:
                nowDay = 1;
                break;
            case System.DayOfWeek.Tuesday:
                nowDay = 2;
                break;
            case System.DayOfWeek.Wednesday:
                nowDay = 3;
                break;
            case System.DayOfWeek.Thursday:
                nowDay = 4;
                break;
            case System.DayOfWeek.Friday:
                nowDay = 5;
                break;
            case System.DayOfWeek.Saturday:
                nowDay = 6;
                break;
            case System.DayOfWeek.Sunday:
                nowDay = 7;
                break;
        }
        currentDay = nowDay;
        needShowDailyTable = new List<TXTFactory.TXTleveldaily>();
        lockDailyTable = new List<TXTFactory.TXTleveldaily>();
        // On a Sunday a row passes both tests below, because cond_weekday 7 is then also today.
        foreach (KeyValuePair<int, TXTFactory.TXTleveldaily> dailyTable in legend.battle.logic.LevelDailyReader.GetInstance().GetTableDic()) {
            if (dailyTable.Value.cond_weekday == nowDay) {
                needShowDailyTable.Add(dailyTable.Value);
            }
            if (dailyTable.Value.cond_weekday == 7) {
                lockDailyTable.Add(dailyTable.Value);
            }
        }
        
        // Drops weekday-7 rows whose group already appears today. i is decremented after RemoveAt
        // so the element that shifted into slot i is checked next. Example: on Sunday each
        // weekday-7 row finds its own group in today's list, so this list ends empty and nothing
        // is appended twice.
        for (int i = 0; i < lockDailyTable.Count; i++) {
            for (int j = 0; j < needShowDailyTable.Count; j++) {
                if (lockDailyTable[i].group == needShowDailyTable[j].group) {
                    lockDailyTable.RemoveAt(i);
                    i--;
                    break;
                }
            }
        }
        // Surviving weekday-7 rows go after today's rows; the view then treats them as groups
        // whose weekday differs from today.
        for (int i = 0; i < lockDailyTable.Count; i++) {
            needShowDailyTable.Add(lockDailyTable[i]);
        }
    }

    /// <summary>
    /// 选择种子关
    /// </summary>
    public void GoDailyLevel(int index, List<TXTFactory.TXTleveldaily> tempList) {
        // index is a position in tempList, which the view passes as the row list of the group
        // currently expanded.
        nowLevelID = tempList[index].id;

        // BattleType 2 makes OnSendBattleRequest send StartDailyLevelRequest later on.
        BattleOriginalInfo.GetInstance().BattleType = 2;
        // A player level below the row's limit shows a warning with the required level, and the
        // six-man list is not opened.
        if (tempList[index].player_level_limit > GameData.GetInstance().playerLv) {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_25}", (int)tempList[index].player_level_limit));
        } else {
            GotoSixMan();
        }
    }

    /// <summary>
    /// 去6人列表
    /// </summary>
    public void GotoSixMan() {
        //如果体力不足提示体力不足
        if (!IsEnoughEnergy()) {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_7}"));
            return;
        }
        // The level id is stored only after the energy check passes, so a refusal leaves the
        // earlier LevelID in BattleOriginalInfo.
        SaveToBattleOriginalInfo();
        //显示6人信息
        LegendRoot.GetInstance().ActiveObj(mSixManListController);
    }

    /// <summary>
    /// 保存此方式进入战斗前所需要保存数据
    /// </summary>
    private void SaveToBattleOriginalInfo() {
        BattleOriginalInfo.GetInstance().LevelID = nowLevelID;
    }

    /// <summary>
    /// 判断体力是否足够
    /// </summary>
    public bool IsEnoughEnergy() {
        // Looks up the cost of nowLevelID, so GoDailyLevel must have set that id; energy exactly
        // equal to the cost is enough.
        int cost = legend.battle.logic.LevelDailyReader.GetInstance().GetTable(nowLevelID).cost;
        if (EnergyManager.GetEnergy() >= cost) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 退出
    /// </summary>
    private void OnExitUI() {
        Finish();
    }

    private void NotTodayLockedGroupClickEvent(TXTFactory.TXTleveldaily dailyTable) {
        // The query text is built from the row's enter_need_item_num and localized description.
        // Any button closes the dialog, and only button 1 sends PropLockDailyLevelRequest for the
        // row id, whose reply arrives in OnPropLockDailyLevel.
        LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_MENU_22}", (int)dailyTable.enter_need_item_num, LocalizationManager.GetInstance().GetString(dailyTable.description)),
            delegate(Libra.AlertDialog alertDialog, byte whichBtn, int dialogID)
        {
            alertDialog.Cancel();
            if (whichBtn == 1) {
                Libra.Unity.NetworkManager.GetHandler().SendRequest(new PropLockDailyLevelRequest(dailyTable.id));
            }
        });
    }

    public void OnCloseSixManList() {
        // Six-man list handler call; it closes the list that GotoSixMan opened.
        LegendRoot.GetInstance().CancelObj(mSixManListController);
    }
    public void ShowChooseArmyUI(int listIndex) {


        // The formation screen gets the chosen list index and is handed OnSendBattleRequest as its
        // sendBattleRequestHandle.
        LogicFormationCompiled tempFC = new LogicFormationCompiled(false);
        tempFC.sixManListIndex = listIndex;
        tempFC.sendBattleRequestHandle = OnSendBattleRequest;

        LegendRoot.GetInstance().ActiveObj(tempFC);
    }

    public void OnSendBattleRequest(int levelID, sbyte[] friendID, int friendPostion) {
        // Chooses the request type from BattleType; this screen sets 2, so a daily level request
        // is sent. A value outside 1 to 4 sends nothing.
        switch (BattleOriginalInfo.GetInstance().BattleType) {
            case 1:
                Libra.Unity.NetworkManager.GetHandler().SendRequest(new StartBattleRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
            case 2:
                Libra.Unity.NetworkManager.GetHandler().SendRequest(new StartDailyLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
            case 3:
                Libra.Unity.NetworkManager.GetHandler().SendRequest(new StartPropLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
            case 4:
                Libra.Unity.NetworkManager.GetHandler().SendRequest(new StartActivityLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
        }
    }

    public void OnGotoChooseArmy(int listIndex) {
        ShowChooseArmyUI(listIndex);
    }

    /// <summary>
    /// 登陆道具开启限时关回复
    /// </summary>
    /// <param name="lResponse"></param>
    private void OnPropLockDailyLevel(Libra.Unity.LResponse lResponse) {
        PropLockDailyLevelResponse proplockDailyLevelResponse = lResponse as PropLockDailyLevelResponse;
        // The stored player is replaced from the reply before the unlock list is rebuilt, so
        // GetUnlockGroupList reads the updated levels.
        GameData.GetInstance().PlayerReplace2(proplockDailyLevelResponse.Player);
        GetUnlockGroupList();
    }

    /// <summary>
    /// 获取Player数据，设置已解锁的关卡
    /// </summary>
    private void GetUnlockGroupList() {
        // Copies every level record of the player, not just unlocked ones; the view's
        // SetLockNotTodayLevel decides by unlimitEndTime which groups are still open.
        unlockGroupList = new List<PLevel>();
        foreach (var level in GameData.GetInstance().Player.levels) {
            unlockGroupList.Add(level);
        }
        UIScript.SetLockNotTodayLevel(unlockGroupList);
    }
}
