/*
 * Wraps one quest as a list icon and passes commands on to the ComQuest found when the icon is
 * shown. Its callbacks are copied into ComQuest, and the quest is refreshed on each OnView. The
 * move-up and label-open requests are saved as flags and carried out by the next OnView. The
 * Create overloads turn each kind of quest list into icons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity.UI;

// ======================================================================
public class LegendQuestIcon : IconView
{
    // --------------------------------------------------
    public ComQuest.QuestVoid onTapGetReward = (IQuestData questData) => {};
    /// <summary>
    /// These are copied into ComQuest during OnView, so they must be assigned before the icon is
    /// shown for the change to reach the row.
    /// </summary>
    public ComQuest.QuestVoid onTapGoto      = (IQuestData questData) => {};
 
    // ------------------------------
    private IQuestData m_QuestData = null;
    /// <summary>
    /// Null until OnView finds the component. Until then, the Play methods do nothing.
    /// </summary>
    private ComQuest   m_ComQuest  = null;

    /// <summary>
    /// One-shot requests. The next OnView reads each flag and clears it.
    /// </summary>
    private bool m_ReadyToMoveUp = false;
    private bool m_ReadyToLabelOpen = false;

    // ------------------------------
    private LegendQuestIcon(IQuestData questData)
    {
        m_QuestData = questData;
    }

    // ------------------------------
    public void PlayFinish()
    {
        if (m_ComQuest != null) m_ComQuest.PlayFinish();
    }

    public void SetReadyToMoveUp()
    {
        // This does not touch the animator now. The next OnView fires the row's "Down" trigger to
        // set up a later PlayMoveUp.
        m_ReadyToMoveUp = true;
    }

    public void PlayMoveUp()
    {
        if (m_ComQuest != null) m_ComQuest.PlayMoveUp();
    }

    public void PlayLabelClose()
    {
        if (m_ComQuest != null) m_ComQuest.PlayLabelClose();
    }

    public void SetReadyToLabelOpen()
    {
        m_ReadyToLabelOpen = true;
    }


    // ------------------------------
    public override void OnView()
    {
        m_ComQuest         = comIcon.GetComponentInChildren<ComQuest>();

        if (m_ComQuest != null) {
            m_ComQuest.onTapGetReward = onTapGetReward;
            m_ComQuest.onTapGoto      = onTapGoto;
            m_ComQuest.Refresh(m_QuestData);
        }

        // Move-up takes priority. If both flags are set, this OnView uses only move-up, and
        // label-open stays pending until the following OnView.
        if (m_ReadyToMoveUp)
        {
            if (m_ComQuest != null) m_ComQuest.SetReadyToMoveUp();
            m_ReadyToMoveUp = false;
        }
        else if (m_ReadyToLabelOpen)
        {
            if (m_ComQuest != null) m_ComQuest.PlayLabelOpen();
            m_ReadyToLabelOpen = false;
        }
        else {
            // With no pending request, the row goes back to its normal animation on every OnView.
            if (m_ComQuest != null) m_ComQuest.SetNormal();
        }


    }

    // ------------------------------
    public static IconView Create(IQuestData questData)
    {
        IconView icon = new LegendQuestIcon(questData);
        // obj holds the quest that this icon represents.
        icon.obj = questData;

        return icon;
    }

    // ----------------------------------
    public static List<IconView> Create(List<IQuestData> questDataList)
    {
        List<IconView> iconList = new List<IconView>();

        // Makes one icon per quest, in order. An empty input gives an empty list.
        foreach(IQuestData a in questDataList) iconList.Add(Create(a));

        return iconList;
    }

    // ------------------------------
    public static List<IconView> Create(List<WeeklyTaskData> questDataList)
    {
        List<IconView> iconList = new List<IconView>();

        // The foreach casts each element to IQuestData, so this overload, like the three below it,
        // produces the same icons as the IQuestData version.
        foreach(IQuestData a in questDataList) iconList.Add(Create(a));

        return iconList;
    }

    // ------------------------------
    public static List<IconView> Create(List<DailyTaskData> questDataList)
    {
        List<IconView> iconList = new List<IconView>();

        foreach (IQuestData a in questDataList) iconList.Add(Create(a));

        return iconList;
    }

    // ------------------------------
    public static List<IconView> Create(List<AchievementData> questDataList)
    {
        List<IconView> iconList = new List<IconView>();

        foreach(IQuestData a in questDataList) iconList.Add(Create(a));

        return iconList;
    }

    // ------------------------------
    public static List<IconView> Create(List<StartTaskData> questDataList)
    {
        List<IconView> iconList = new List<IconView>();

        foreach(IQuestData a in questDataList) iconList.Add(Create(a));

        return iconList;
    }
}
