/*
 * Draws the daily-level screen: one expandable group row per table group inside a
 * ChildrenListLayoutGroup, filled on demand with that group's level rows. ShowDailyGroups must run
 * first, because it builds groupNum, dailyDic and dailyGroups, which SetLockNotTodayLevel and the
 * click handlers look up by group position. Clicking a playable group starts the
 * ShowDailyLevelItems coroutine. Clicking a level row reports its index and the group's rows
 * through goDailyLevel. Clicking a not-today locked group reports its first row through
 * OnNotTodayLockedGroup. The controller supplies these delegates and onExitUI.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using g.txt;
using EventTriggerListener = Libra.Unity.UI.EventTriggerListener;
using com.tellaren.legend.net.protocol;

/// <summary>
/// 种子关
/// </summary>
public class UIDailyLevel : Libra.Unity.UI.BaseUGUI {
    /// <summary>
    /// Called when a group locked for not being today's weekday is clicked; receives that group's
    /// first row.
    /// </summary>
    public delegate void OneParamFunc(TXTFactory.TXTleveldaily dailyTable);
    public OneParamFunc OnNotTodayLockedGroup;
    public delegate void GoDailyLevel(int index, List<TXTFactory.TXTleveldaily> tempList);

    /// <summary>
    /// Write-only: each assignment adds another listener to the exit button rather than replacing
    /// the earlier one.
    /// </summary>
    public UnityAction onExitUI {
        set {
            m_BtnEsc.onClick.AddListener(value);
        }
    }
    public GoDailyLevel goDailyLevel;
    public Text dailyLevelKey;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Button m_BtnEsc;
    [UnityEngine.SerializeField]
    private DailyScrollRect scrollRect;
    /// <summary>
    /// Group id to its rows. Add throws on a repeated id, and nothing clears this dictionary, so
    /// ShowDailyGroups can only succeed once per instance.
    /// </summary>
    private Dictionary<int, List<TXTFactory.TXTleveldaily>> dailyDic = new Dictionary<int, List<TXTFactory.TXTleveldaily>>();
    /// <summary>
    /// Group row objects made by ShowDailyGroups; the click handlers find a group's position by
    /// searching this array.
    /// </summary>
    private GameObject[] dailyGroups;
    private GameObject[] dailyItems;
    /// <summary>
    /// Distinct group ids, in the order they first appear in the rows passed to ShowDailyGroups.
    /// </summary>
    private List<int> groupNum;
    private bool isPopPanelExist = false;
    /// <summary>
    /// Position of the group last expanded; OnDailyItems uses it to pick that group's rows.
    /// </summary>
    int groupIndex;
    /// <summary>
    /// Minimum height handed to the layout group for its content.
    /// </summary>
    public float minSizeY = 500;

    void Awake() {
    }

    void Update() {
        if (isPopPanelExist == true)
            if (Input.GetMouseButtonDown(0)) {
            }
    }

    bool GetIsOpen() {
        // Used as the scroll view's drag test: dragging is allowed only while the layout reports
        // no group open.
        return !scrollRect.content.GetComponent<ChildrenListLayoutGroup>().isOpen;
    }

    public void ShowDailyGroups(List<TXTFactory.TXTleveldaily> needShowDailyTable, int day) {
        // The list must not be empty, since the first row supplies the entry item whose count the
        // player holds.
        dailyLevelKey.text = GameData.GetInstance().GetItemNum(needShowDailyTable[0].enter_need_item_id, GameData.GetInstance().Player.items) + "";
        scrollRect.isCouldDrag = GetIsOpen;
        groupNum = new List<int>();
        //将组分类
        for (int i = 0; i < needShowDailyTable.Count; i++) {
            if (!groupNum.Contains(needShowDailyTable[i].group))
                groupNum.Add(needShowDailyTable[i].group);
        }
        //将组字典赋值
        for (int i = 0; i < groupNum.Count; i++) {
            // Each group keeps its rows in the controller's order, so its first row is the one
            // used below for weekday, level limit and remaining count.
            List<TXTFactory.TXTleveldaily> temp = new List<TXTFactory.TXTleveldaily>();
            for (int j = 0; j < needShowDailyTable.Count; j++) {
                if (needShowDailyTable[j].group == groupNum[i]) {
                    temp.Add(needShowDailyTable[j]);
                }
            }
            dailyDic.Add(groupNum[i], temp);
        }
        dailyGroups = new GameObject[groupNum.Count];
        ChildrenListLayoutGroup svtContent = scrollRect.content.GetComponent<ChildrenListLayoutGroup>();
        svtContent.minSizeY = minSizeY;

        int count = 0;
        foreach (KeyValuePair<int, List<TXTFactory.TXTleveldaily>> item in dailyDic) {
            // One group row per group, styled from its first row, with the remaining count taken
            // from GetSurplusTime.
            GameObject temp2 = Util3D.CreatePrefabGameObject("UI/DailyLevel/DailyGroupItem");

            scrollRect.content.GetComponent<ChildrenListLayoutGroup>().AddParent(temp2);
            Debug.LogError(item.Key);
            temp2.GetComponent<ComDailyGroup>().SetData(item.Value[0]);
            temp2.GetComponent<ComDailyGroup>().SetSurplusNum(GetSurplusTime(item.Value[0]));
            dailyGroups[count] = temp2;
            dailyGroups[count].transform.localScale = Vector3.one;
            // A group of today's weekday becomes clickable only with tries left and enough player
            // level. Too low a level shows the lock with the required level, and zero tries left
            // leaves it with no click handler. Groups of other weekdays are marked not-today and
            // route clicks to the unlock query.
            if (item.Value[0].cond_weekday == day) {
                if (GetSurplusTime(item.Value[0]) != 0 && item.Value[0].player_level_limit <= GameData.GetInstance().Player.lv)
                    AddBtnDelegateEvent(dailyGroups[count], OnDailyGroup);
                else if (item.Value[0].player_level_limit > GameData.GetInstance().Player.lv)
                    temp2.GetComponent<ComDailyGroup>().LockGroup(item.Value[0].player_level_limit);
            }
            else {
                temp2.GetComponent<ComDailyGroup>().LockGroupNotToday();
                AddBtnDelegateEvent(dailyGroups[count], OnDailyLockGroupNotToday);
            }
            count++;
        }

        //组件位置设置
        scrollRect.content.GetComponent<ChildrenListLayoutGroup>().InitChildList();
        // The content is at least 500 high no matter what minSizeY holds; a needed size of 320,
        // for example, becomes 500.
        float tempSize = svtContent.GetNeedSizeDeltaY();
        if (tempSize < 500)
        {
            tempSize = 500;
        }
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, tempSize);
        // y is half the scroll view height minus half the content height; a 600-high view with
        // 500-high content gives 50.
        scrollRect.content.anchoredPosition = new Vector2(0, scrollRect.GetComponent<RectTransform>().sizeDelta.y / 2 - (scrollRect.content.sizeDelta.y / 2));
    }

    //设置非开放日未上锁关卡
    public void SetLockNotTodayLevel(List<PLevel> groupIdList) {
        // For each level record whose groupId matches a shown group and whose unlimitEndTime is
        // still ahead, that group is switched to normal clicking until the time runs out.
        for (int i = 0; i < groupIdList.Count; i++) {
            for (int j = 0; j < groupNum.Count; j++) {
                if (groupNum[j] == groupIdList[i].groupId) {
                    // A negative difference means network time has not yet reached unlimitEndTime.
                    if (((TimeUtil.GetNetworkTime() - groupIdList[i].unlimitEndTime)).TotalMilliseconds < 0) {
                        // The row is held in a local so the callback clears handlers on this same
                        // row when ComDailyGroup reports that the unlock time is over.
                        GameObject group = dailyGroups[j];
                        dailyGroups[j].GetComponent<ComDailyGroup>().UnlockGroupNotToday(groupIdList[i].unlimitEndTime);
                        dailyGroups[j].GetComponent<ComDailyGroup>().NoticeUnlockTimeOver = () => {
                            RemoveAllBtnDelegateEvent(group);
                        };
                        // Existing handlers, such as the unlock query, are removed first so that
                        // only OnDailyGroup answers the click.
                        RemoveAllBtnDelegateEvent(dailyGroups[j]);
                        AddBtnDelegateEvent(dailyGroups[j], OnDailyGroup);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Coroutine that creates one level row per entry of the clicked group, yielding one frame
    /// after each creation, and finally calls AddChildrenOver on the layout.
    /// </summary>
    public IEnumerator ShowDailyLevelItems(List<TXTFactory.TXTleveldaily> needShowDailyTable) {
        isPopPanelExist = true;
        dailyItems = new GameObject[needShowDailyTable.Count];
        ChildrenListLayoutGroup gridLayoutGroup = scrollRect.content.GetComponent<ChildrenListLayoutGroup>();
        Debug.Log("日常个数：" + needShowDailyTable.Count);
        for (int i = 0; i < needShowDailyTable.Count; ++i) {
            GameObject temp = Util3D.CreatePrefabGameObject("UI/DailyLevel/DailyLevelItem");
                
            yield return null;
            scrollRect.content.GetComponent<ChildrenListLayoutGroup>().AddChildren(temp);
            string nameStr = needShowDailyTable[i].name;
            Vector3 fontColor = Vector3.zero;
            // Difficulty values pair up (1/10, 2/25, 3/40, 4/60) onto four sprite and text-colour
            // styles; any other value keeps the prefab's look.
            switch (needShowDailyTable[i].difficulty) {
                case 1:
                case 10:
                    temp.transform.GetComponentInChildren<Text>().color = new Color(0.5882353f, 0.3372549f, 0.2f);
                    temp.GetComponent<Image>().sprite = Libra.Unity.UI.PNGs.LoadSprite("mode1_easy");
                    break;
                case 2:
                case 25:
                    temp.transform.GetComponentInChildren<Text>().color = new Color(0.2509804f, 0.4823529f, 0.1411765f);
                    temp.GetComponent<Image>().sprite = Libra.Unity.UI.PNGs.LoadSprite("mode2_normal");
                    break;
                case 3:
                case 40:
                    temp.transform.GetComponentInChildren<Text>().color = new Color(0.1882353f, 0.3921569f, 0.6431373f);
                    temp.GetComponent<Image>().sprite = Libra.Unity.UI.PNGs.LoadSprite("mode3_hard");
                    break;
                case 4:
                case 60:
                    temp.transform.GetComponentInChildren<Text>().color = new Color(0.827451f, 0.4470588f, 0);
                    temp.GetComponent<Image>().sprite = Libra.Unity.UI.PNGs.LoadSprite("mode4_professional");
                    break;
            }

            // The prefab's child order is relied on: child 0 is the name text, child 2 the cost
            // text and child 3 the level-lock badge.
            temp.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = LocalizationManager.GetInstance().GetString(nameStr);
            temp.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().fontSize = 24;
            temp.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = needShowDailyTable[i].cost + "";
            dailyItems[i] = temp;

            PLevel tempLevel = GameData.GetInstance().GetLevelByGroupID(needShowDailyTable[i].group);
            long lastTime = 0;
            if (tempLevel != null) {
                lastTime = tempLevel.endTime;
            }
            long tempInt = 0;
            if (!TimeUtil.IsSameDayByNetworkStamp(lastTime)) {
                Debug.Log(i + " not is same day");
                if (tempLevel != null) {
                    tempInt = tempLevel.point;
                }
            }
            // Rows above the player's level show the lock badge with the required level and get no
            // click handler; the others report clicks through OnDailyItems.
            if (needShowDailyTable[i].player_level_limit > GameData.GetInstance().Player.lv) {
                temp.transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().gameObject.SetActive(true);
                temp.transform.GetChild(3).GetComponentInChildren<UnityEngine.UI.Text>().text =
                    LocalizationManager.GetInstance().GetString("${UI_CHA_56}", (int)needShowDailyTable[i].player_level_limit);
            }
            else {
                AddBtnDelegateEvent(dailyItems[i], OnDailyItems);
            }
        }
        scrollRect.content.GetComponent<ChildrenListLayoutGroup>().AddChildrenOver();
    }
    /// <summary>
    /// Returns the group's limit minus point, where point counts only if a level record exists and
    /// TimeUtil.IsSeverTimeLater(endTime) is false. Example: limit 3 and point 1 give 2, while no
    /// record gives 3.
    /// </summary>
    private int GetSurplusTime(TXTFactory.TXTleveldaily table) {
        PLevel tempLevel = GameData.GetInstance().GetLevelByGroupID(table.group);
        long lastTime = 0;
        if (tempLevel != null) {
            lastTime = tempLevel.endTime;
        }
        Debug.LogError("lastTime:" + new System.DateTime(1970, 1, 1).AddMilliseconds(lastTime).AddMilliseconds(GProtocolFactory.OffsetMillisecond));
        int surplusTime = 0;
        if (!TimeUtil.IsSeverTimeLater(lastTime) && tempLevel != null) {
            surplusTime = (int)tempLevel.point;
        }
        return table.limit - surplusTime;
    }

    /// <summary>
    /// Finds the clicked row's position in dailyItems and passes it with the rows of the group at
    /// groupIndex, the list those rows were built from.
    /// </summary>
    public void OnDailyItems(GameObject btn) {
        for (int i = 0; i < dailyItems.Length; ++i) {
            if (dailyItems[i] == btn) {
                if (goDailyLevel != null) {
                    goDailyLevel(i, dailyDic[groupNum[groupIndex]]);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Clicks are ignored while the layout animates. A group for which GetChildListCout reports
    /// children gets RemoveChild. Otherwise, if no group is open, it becomes the expanded group and
    /// the coroutine builds its rows.
    /// </summary>
    void OnDailyGroup(GameObject obj) {
        Debug.LogError("123");
        Debug.Log(obj.name + " " + obj.transform.GetSiblingIndex());
        for (int i = 0; i < dailyGroups.Length; i++) {
            if (obj == dailyGroups[i])
            {
                if (scrollRect.content.GetComponent<ChildrenListLayoutGroup>().isAnimationing)
                {
                    Debug.Log("is animaiton!");
                    return;
                }
                if (scrollRect.content.GetComponent<ChildrenListLayoutGroup>().GetChildListCout(i) > 0)
                {
                    scrollRect.content.GetComponent<ChildrenListLayoutGroup>().RemoveChild(i);
                    return;
                }
                else
                {
                    if (scrollRect.content.GetComponent<ChildrenListLayoutGroup>().isOpen)
                    {
                        return;
                    }
                    // groupIndex and ClickedParentIndex are set before the coroutine starts, so
                    // OnDailyItems later reads this group's rows.
                    groupIndex = i;
                    Debug.Log("点击" + (i + 1));
                    scrollRect.content.GetComponent<ChildrenListLayoutGroup>().ClickedParentIndex = i;
                    Debug.Log("groupNum:" + groupNum[i]);
                    StartCoroutine(ShowDailyLevelItems(dailyDic[groupNum[i]]));
                }
            }
        }
    }

    /// <summary>
    /// Sends the first row of the clicked not-today group to the controller, which shows the unlock
    /// query.
    /// </summary>
    void OnDailyLockGroupNotToday(GameObject obj) {
        for (int i = 0; i < dailyGroups.Length; i++) {
            if (obj == dailyGroups[i]) {
                if (OnNotTodayLockedGroup != null) {
                    OnNotTodayLockedGroup(dailyDic[groupNum[i]][0]);
                }
            }
        }
    }
}
