/*
 * Drives one entry in the activity level list. SetData records the activity type and picks the
 * banner image for it, and for dungeon activities it locks the entry when the event window is
 * closed. The help button wired in Start reads the stored type only when clicked, so it shows the
 * help text for whichever type was set last. IsActivityOpen compares network time with the start
 * and end of event table row 3.
 */
using g.txt;
using legend.battle.logic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 活动关卡列表对象
/// </summary>
public class ComActivityItem : MonoBehaviour
{
    /// <summary>
    /// Values start at 1, so Daily is 2, MainCharacter 3, KeyLeve 4 and ActivityLevel 5.
    /// </summary>
    public enum ActivityItemType
    {
        DungeonActivity = 1,         //地下城活动
        Daily,                       //每日关卡
        MainCharacter,               //圣颜关卡
        KeyLeve,                     //钥匙关卡
        ActivityLevel,               //定时活动
    }

    /// <summary>
    /// 副本组名字
    /// </summary>
    public Text groupNames;

    /// <summary>
    /// 剩余天数节点
    /// </summary>
    public GameObject surplusObj;

    /// <summary>
    /// 活动剩余时间
    /// </summary>
    public Text groupSurplus;

    /// <summary>
    /// 组图
    /// </summary>
    public Image groupsImg;

    /// <summary>
    /// 锁图
    /// </summary>
    public Image lockImg;

    /// <summary>
    /// 遮罩图
    /// </summary>
    public Image maskObj;

    /// <summary>
    /// 锁文字
    /// </summary>
    public Text lockText;

    public ActivityItemType mActivityType;

    void Start()
    {
        // The type is read inside the click handler, not when the listener is added, so SetData
        // may run before or after Start. KeyLeve, and any unlisted value, falls to the else branch
        // and gets the daily help text.
        helpPageBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(()=> {
            LogicUIHelpPage logicHelpPage = new LogicUIHelpPage();
            if (mActivityType == ActivityItemType.Daily)
            {
                logicHelpPage.SetText(LocalizationManager.GetInstance().GetString("${HELP_BUTTON_LEVEL_DAILY}"));
            }
            else if (mActivityType == ActivityItemType.DungeonActivity)
            {
                logicHelpPage.SetText(LocalizationManager.GetInstance().GetString("${HELP_BUTTON_DUNGEON_EVENT}"));
            }
            else if (mActivityType == ActivityItemType.MainCharacter)
            {
                logicHelpPage.SetText(LocalizationManager.GetInstance().GetString("${HELP_BUTTON_LEVEL_SAINT}"));
            }
            else if (mActivityType == ActivityItemType.ActivityLevel)
            {
                logicHelpPage.SetText(LocalizationManager.GetInstance().GetString("${HELP_BUTTON_LEVEL_TIMED}"));
            }
            else
            {
                logicHelpPage.SetText(LocalizationManager.GetInstance().GetString("${HELP_BUTTON_LEVEL_DAILY}"));
            }

            LegendRoot.GetInstance().ActiveObj(logicHelpPage);
        }));
    }

    void Update()
    {
    }

    [SerializeField]
    private UnityEngine.UI.Button helpPageBtn;

    /// <summary>
    /// 设置基本数据
    /// </summary>
    public void SetData(ActivityItemType activityType)
    {
        mActivityType = activityType;

        #region 根据不同类型切换样式
        switch (activityType)
        {
            case ActivityItemType.DungeonActivity:
                groupNames.gameObject.SetActive(true);
                Libra.Unity.UI.PNGs.SetImage(groupsImg, "banner_elements_01", true);
                // IsActivityOpen returns -1 outside the event window and the remaining seconds
                // inside it, so only the closed case is negative. For example, 90.4 seconds left
                // rounds to 90 and leaves the entry unlocked.
                int isOpen = (int)System.Math.Round(IsActivityOpen());
                if (isOpen < 0)
                {
                    maskObj.gameObject.SetActive(true);
                    lockImg.gameObject.SetActive(true);
                }
                break;

            case ActivityItemType.Daily:
                Libra.Unity.UI.PNGs.SetImage(groupsImg, "banner_elements_02", true);
                break;

            case ActivityItemType.MainCharacter:
                Libra.Unity.UI.PNGs.SetImage(groupsImg, "banner_elements_04", true);
                break;

            case ActivityItemType.KeyLeve:
                Libra.Unity.UI.PNGs.SetImage(groupsImg, "banner_elements_03", true);
                break;

            case ActivityItemType.ActivityLevel:
                Libra.Unity.UI.PNGs.SetImage(groupsImg, "banner_elements_05", true);
                groupNames.text = LocalizationManager.GetInstance().GetString("${UI_SYS_75}");
                break;
        }

        // Resizes the image to match whichever banner sprite the switch just assigned.
        groupsImg.SetNativeSize();

        #endregion

        #region 活动关卡选择活动名称
        // Runs after the switch, so the name label ends hidden for every type, including
        // DungeonActivity, which activated it above.
        groupNames.gameObject.SetActive(false);
        #endregion
    }

    /// <summary>
    /// Returns -1 when network time is before the start or after the end of event table row 3.
    /// Otherwise it returns the seconds left until the end: two hours before the end gives 7200,
    /// and exactly at the end time it gives 0, not -1.
    /// </summary>
    public double IsActivityOpen()
    {
        DateTime startDateTime = TimeUtil.GetDateTime(EventManagerReader.GetInstance().GetTable(3).event_start_time);
        DateTime endDateTime = TimeUtil.GetDateTime(EventManagerReader.GetInstance().GetTable(3).event_end_time);
        DateTime now = TimeUtil.GetNetworkTime();
        if (now < startDateTime || now > endDateTime)
        {
            return -1;
        }
        else
        {
            return (endDateTime - now).TotalSeconds;
        }
    }
}
