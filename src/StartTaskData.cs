/*
 * Presents one start-task table row as an IQuestData, combined with the shared server PStartTask
 * record and the player's current start-task day. Rows with a negative day act as a summary quest:
 * progress is the number of finished start tasks, measured against the table's row count minus
 * one. Rows with day 0 or more are per-day quests whose progress comes from the server value and
 * the row's target. Claim status lives in PStartTask.reward: the summary row compares the whole
 * value with StartTaskNoReward, while per-day rows test the bit at their day index. Sort puts
 * Finish first, RewardGot last, then orders by ascending id.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;
using legend.battle.logic;

/// <summary>
/// 起始任务 数据
/// </summary>
public class StartTaskData : IQuestData
{
    #region 内部类
    /// <summary>
    /// Uses the same tiers as the other quest comparers, then ascending GetId within a tier. Lock,
    /// Executing and any other state share the middle tier in id order.
    /// </summary>
    private class StartTaskSort : IComparer<StartTaskData>
    {
        public int Compare(StartTaskData a, StartTaskData b)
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
            if (a.GetId() < b.GetId())
            {
                return -1;
            }
            if (a.GetId() > b.GetId())
            {
                return 1;
            }
            return 0;
        }
    }
    #endregion

    #region function
    public int day
    {
        get { return m_TxtStartTask.day; }
    }

    /// <summary>
    /// Static form of the reward check in GetQuestState, usable without building an object;
    /// startTaskDay is not read. Example: a day-3 row masks reward with 1 &lt;&lt; 3 = 8.
    /// </summary>
    public static bool IsGetReward(TXTstart_task txtStartTask, PStartTask startTask, int startTaskDay)
    {
        if (txtStartTask.day < 0)
        {
            return startTask.reward != ConstantStartTask.StartTaskNoReward;
        }
        else
        {
            return (startTask.reward & (1 << (byte)txtStartTask.day)) != ConstantStartTask.StartTaskNoReward;
        }
    }

    private PStartTask m_StartTask;		// start_task数据结构
    private TXTstart_task m_TxtStartTask;

    private int m_StartTaskDay;

    private int m_FinishCount;
    private int m_Total;

    public StartTaskData(TXTstart_task txtStartTask, PStartTask startTask, int startTaskDay)
    {
        m_StartTask = startTask;
        m_TxtStartTask = txtStartTask;
        m_StartTaskDay = startTaskDay;
        // The day property reads m_TxtStartTask, so that field has to be assigned before this
        // test.
        if (day < 0)
        {
            m_FinishCount = (int) GameData.GetInstance().GetStartTaskFinishCount();
            // Progress and total are set only here, so later changes in GameData are not seen by
            // this object.
            m_Total = StartTaskReader.GetInstance().GetTableCount() - 1;
        }
        else
        {
            m_FinishCount = (int) m_StartTask.value;
            m_Total = m_TxtStartTask.target_value;
        }
    }

    public TaskLink GetLink()
    {
        return (TaskLink)m_TxtStartTask.mission_link;
    }

    public int GetId()
    {
        return m_TxtStartTask.id;
    }

    /// <summary>
    /// Returns the table id, the same value as GetId.
    /// </summary>
    public int GetLine()
    {
        return m_TxtStartTask.id;
    }

    public string GetQuestName()
    {
        // Appends progress in full-width parentheses; for example, count 3 and total 7 give the
        // localized name followed by （3/7）.
        return LocalizationManager.GetInstance().GetString(m_TxtStartTask.name) +
                  "（" + GetQuestFinishCount() + "/" + GetQuestFinishTotal() + "）";
    }

    public string GetQuestDesc()
    {
        return LocalizationManager.GetInstance().GetString(m_TxtStartTask.description);
    }

    public int GetQuestFinishCount()
    {
        return m_FinishCount;
    }

    public int GetQuestFinishTotal()
    {
        return m_Total;
    }

    public List<IItemData> GetItemRewardList()
    {
        List<IItemData> rewardList = new List<IItemData>();
        if (m_TxtStartTask.gem > 0)
        {
            rewardList.Add(new GemData(m_TxtStartTask.gem));
        }

        IItemData itemData1 = BaseTxtItemData.Create(m_TxtStartTask.item1, (short)m_TxtStartTask.item_num1,false,0);

        if (itemData1 != null)
        {
            rewardList.Add(itemData1);
        }
        return rewardList;
    }

    /// <summary>
    /// Start tasks grant no heroes, so the list is always empty.
    /// </summary>
    public List<CharacterData> GetCharacterRewardList()
    {
        List<CharacterData> rewardList = new List<CharacterData>();
        return rewardList;
    }

    public ConstantQuestState GetQuestState()
    {
        // Summary row: Executing until the count reaches the total, then RewardGot or Finish
        // depending on whether the whole reward value differs from StartTaskNoReward.
        if (day < 0)
        {
            if (GetQuestFinishCount() < GetQuestFinishTotal())
            {
                return ConstantQuestState.Executing;
            }
            else
            {
                if (m_StartTask.reward != ConstantStartTask.StartTaskNoReward)
                {
                    return ConstantQuestState.RewardGot;
                }
                else
                {
                    return ConstantQuestState.Finish;
                }
            }
        }
        else
        {
            // Per-day row: Lock while its day is beyond the player's current start-task day. For
            // example, a day-4 row with startTaskDay 2 is Lock before progress is checked.
            if (day > m_StartTaskDay)
            {
                return ConstantQuestState.Lock;
            }
            else
            {
                if (GetQuestFinishCount() < GetQuestFinishTotal())
                {
                    return ConstantQuestState.Executing;
                }
                else
                {
                    // Bit day of reward marks this day's claim; unlike IsGetReward, the day is not
                    // cast to byte here.
                    if ((m_StartTask.reward & (1 << m_TxtStartTask.day)) != ConstantStartTask.StartTaskNoReward)
                    {
                        return ConstantQuestState.RewardGot;
                    }
                    else
                    {
                        return ConstantQuestState.Finish;
                    }
                }
            }    
        }
    }

    public static void Sort(List<StartTaskData> dataList)
    {
        dataList.Sort(new StartTaskSort());
    }
    #endregion
}
