/*
 * Adapts one server daily-task record (PDailyTask) to IQuestData, caching the daily_task table row
 * looked up by its did. Progress, line and state come from the server record. Name, description,
 * target, navigation link and rewards come from the table row. Sort puts Finish tasks first, with
 * the earliest completion time leading among them, and RewardGot tasks last.
 */
using UnityEngine;
using System.Collections;
using com.tellaren.legend.net.protocol;
using System.Collections.Generic;
using static g.txt.TXTFactory;
using legend.battle.logic;

/// <summary>
/// 每日任务 数据
/// </summary>
public class DailyTaskData : IQuestData
{
    #region 内部类
    /// <summary>
    /// Uses the same three tiers as the achievement comparer, plus a tie-break inside the Finish
    /// tier where the smaller completedTime.Ticks sorts first. Example: two finished tasks with
    /// ticks 100 and 200 compare as -1, so the earlier one leads. Any other same-tier pair returns
    /// 0.
    /// </summary>
    private class DailyTaskSort : IComparer<DailyTaskData>
    {
        public int Compare(DailyTaskData a, DailyTaskData b) 
        {
            if (a.GetQuestState() == ConstantQuestState.Finish && b.GetQuestState() != ConstantQuestState.Finish)
            {
                return -1;
            }
            if (a.GetQuestState() != ConstantQuestState.Finish && b.GetQuestState() == ConstantQuestState.Finish)
            {
                return 1;
            }
            if (a.GetQuestState() == ConstantQuestState.RewardGot && b.GetQuestState() != ConstantQuestState.RewardGot)
            {
                return 1;
            }
            if (a.GetQuestState() != ConstantQuestState.RewardGot && b.GetQuestState() == ConstantQuestState.RewardGot)
            {
                return -1;
            }
            if (a.GetQuestState() == ConstantQuestState.Finish && b.GetQuestState() == ConstantQuestState.Finish)
            {
                if (a.m_DailyTask.completedTime.Ticks <  b.m_DailyTask.completedTime.Ticks)
                {
                    return -1;
                }
            }
            if (a.GetQuestState() == ConstantQuestState.Finish && b.GetQuestState() == ConstantQuestState.Finish)
            {
                if (a.m_DailyTask.completedTime.Ticks > b.m_DailyTask.completedTime.Ticks)
                {
                    return 1;
                }
            }
            return 0;
        }
    }
    #endregion

    private PDailyTask m_DailyTask;
    private TXTdaily_task m_TxtDailyTask;

    #region function
    public DailyTaskData(PDailyTask dailyTask)
    {
        m_DailyTask = dailyTask;
        m_TxtDailyTask = DailyTaskReader.GetInstance().GetTable(dailyTask.did);
    }

    /// <summary>
    /// The table's mission_link integer is cast straight to TaskLink, so the table must use
    /// TaskLink's numeric values.
    /// </summary>
    public TaskLink GetLink()
    {
        return (TaskLink)m_TxtDailyTask.mission_link;
    }

    public int GetId()
    {
        return m_DailyTask.did;
    }

    public int GetLine()
    {
        return m_DailyTask.line;
    }

    public string GetQuestName()
    {
        return LocalizationManager.GetInstance().GetString(m_TxtDailyTask.name);
    }

    public string GetQuestDesc()
    {
        return LocalizationManager.GetInstance().GetString(m_TxtDailyTask.description);
    }

    public int GetQuestFinishCount()
    {
        return m_DailyTask.count;
    }

    public int GetQuestFinishTotal()
    {
        return m_TxtDailyTask.target_value;
    }

    /// <summary>
    /// Follows the same order as the achievement rewards: positive gem, money, iron and player exp
    /// first, then up to three table items. Item counts are narrowed to short before Create, and
    /// null results are skipped.
    /// </summary>
    public List<IItemData> GetItemRewardList()
    {
        List<IItemData> rewardList = new List<IItemData>();

        if (m_TxtDailyTask.gem > 0)
        {
            rewardList.Add(new GemData(m_TxtDailyTask.gem));
        }
        if (m_TxtDailyTask.money > 0)
        {
            rewardList.Add(new MoneyData(m_TxtDailyTask.money));
        }
        if (m_TxtDailyTask.iron > 0)
        {
            rewardList.Add(new IronData(m_TxtDailyTask.iron));
        }
        if (m_TxtDailyTask.play_exp > 0)
        {
            rewardList.Add(new ExpData(m_TxtDailyTask.play_exp));
        }

        IItemData itemData1 = BaseTxtItemData.Create(m_TxtDailyTask.item1, (short)m_TxtDailyTask.item_num1,false,0);
        IItemData itemData2 = BaseTxtItemData.Create(m_TxtDailyTask.item2, (short)m_TxtDailyTask.item_num2, false, 0);
        IItemData itemData3 = BaseTxtItemData.Create(m_TxtDailyTask.item3, (short)m_TxtDailyTask.item_num3, false, 0);

        if (itemData1 != null)
        {
            rewardList.Add(itemData1);
        }
        if (itemData2 != null)
        {
            rewardList.Add(itemData2);
        }
        if (itemData3 != null)
        {
            rewardList.Add(itemData3);
        }

        return rewardList;
    }

    /// <summary>
    /// Returns an empty list, or one CharacterData when the table's character id is positive.
    /// </summary>
    public List<CharacterData> GetCharacterRewardList()
    {
        List<CharacterData> rewardList = new List<CharacterData>();

        if (m_TxtDailyTask.character > 0)
        {
            rewardList.Add(new CharacterData(m_TxtDailyTask.character, 1, CharacterOwnership.Self, 0, null,false));
        }

        return rewardList;
    }

    /// <summary>
    /// Cast straight from the server's numeric state.
    /// </summary>
    public ConstantQuestState GetQuestState()
    {
        return (ConstantQuestState)m_DailyTask.state;
    }

    /// <summary>
    /// List.Sort is unstable, so tasks that compare as 0 may swap places.
    /// </summary>
    public static void Sort(List<DailyTaskData> dataList)
    {
        dataList.Sort(new DailyTaskSort());           
    }
    #endregion
}
