/*
 * Adapts a server weekly-task record to the quest interface used by task lists, joining it with
 * the weekly task table row looked up by the record's did. Progress and state come from the server
 * record, while names, target and rewards come from the table row, so the table must contain every
 * id the server sends. A nested comparer orders lists so that finished tasks come first and tasks
 * whose reward was taken come last.
 */
using com.tellaren.legend.net.protocol;
using System.Collections.Generic;
using legend.battle.logic;
using static g.txt.TXTFactory;
using System;

public class WeeklyTaskData : IQuestData
{
    private TXTweekly_task m_TxtWeeklyTask;
    private PWeeklyTask m_WeeklyTask;

    public WeeklyTaskData(PWeeklyTask weeklyTask)
    {
        m_WeeklyTask = weeklyTask;
        // Looked up once at construction; the getters below read this row and do not reload it.
        m_TxtWeeklyTask = WeeklyTaskReader.GetInstance().GetTable(m_WeeklyTask.did);
    }

    public TaskLink GetLink()
    {
        return TaskLink.None;
    }

    public int GetId()
    {
        return m_WeeklyTask.did;
    }

    /// <summary>
    /// Returns the same did as GetId.
    /// </summary>
    public int GetLine()
    {
        return m_WeeklyTask.did;
    }

    public String GetQuestName()
    {
        return LocalizationManager.GetInstance().GetString(m_TxtWeeklyTask.name);
    }

    public String GetQuestDesc()
    {
        return LocalizationManager.GetInstance().GetString(m_TxtWeeklyTask.description);
    }

    public int GetQuestFinishCount()
    {
        return m_WeeklyTask.count;
    }

    public int GetQuestFinishTotal()
    {
        return m_TxtWeeklyTask.target_value;
    }

    /// <summary>
    /// Builds a fresh list on each call. Currency rewards are added only when positive, in the
    /// fixed order gem, money, iron, experience, followed by up to three item rewards.
    /// </summary>
    public List<IItemData> GetItemRewardList()
    {
        List<IItemData> rewardList = new List<IItemData>();
        if(m_TxtWeeklyTask.gem > 0)
        {
            rewardList.Add(new GemData(m_TxtWeeklyTask.gem));
        }      
        if(m_TxtWeeklyTask.money > 0)
        {
            rewardList.Add(new MoneyData(m_TxtWeeklyTask.money));
        }
        if(m_TxtWeeklyTask.iron > 0)
        {
            rewardList.Add(new IronData(m_TxtWeeklyTask.iron));
        }
        
        if (m_TxtWeeklyTask.play_exp > 0)
        {
            rewardList.Add(new ExpData(m_TxtWeeklyTask.play_exp));
        }

        // Item counts are cast to short before creation. Any slot for which Create returns null is
        // left out of the list.
        IItemData item1 = BaseTxtItemData.Create(m_TxtWeeklyTask.item1, (short)m_TxtWeeklyTask.item_num1, false, 0);
        IItemData item2 = BaseTxtItemData.Create(m_TxtWeeklyTask.item2, (short)m_TxtWeeklyTask.item_num2, false, 0);
        IItemData item3 = BaseTxtItemData.Create(m_TxtWeeklyTask.item3, (short)m_TxtWeeklyTask.item_num3, false, 0);

        if (item1 != null)
        {
            rewardList.Add(item1);
        }
        if (item2 != null)
        {
            rewardList.Add(item2);
        }
        if (item3 != null)
        {
            rewardList.Add(item3);
        }

        return rewardList;
    }

    public List<CharacterData> GetCharacterRewardList()
    {
        List<CharacterData> rewardList = new List<CharacterData>();
        // A positive character id yields exactly one character entry; zero or a negative id yields
        // an empty list.
        if (m_TxtWeeklyTask.character > 0)
        {
            rewardList.Add(new CharacterData(m_TxtWeeklyTask.character, 1, CharacterOwnership.Self, 0, null, false));
        }
        return rewardList;
    }

    public ConstantQuestState GetQuestState()
    {
        // The server's state number is cast directly to ConstantQuestState, so both sides must use
        // the same numbering.
        return (ConstantQuestState)m_WeeklyTask.state;
    }

    private class WeeklyTaskSort : IComparer<WeeklyTaskData>
    {
        /// <summary>
        /// Finished tasks rank before everything else and reward-taken tasks after everything else;
        /// all other pairs compare equal. List.Sort is not stable, so tasks within one group may
        /// not keep their incoming order.
        /// </summary>
        public int Compare(WeeklyTaskData a, WeeklyTaskData b)
        {
            if ((a.GetQuestState() == ConstantQuestState.Finish) && (b.GetQuestState() != ConstantQuestState.Finish))
            {
                return -1;
            }

            if ((a.GetQuestState() != ConstantQuestState.Finish) && (b.GetQuestState() == ConstantQuestState.Finish))
            {
                return 1;
            }

            if ((a.GetQuestState() == ConstantQuestState.RewardGot) && (b.GetQuestState() != ConstantQuestState.RewardGot))
            {
                return 1;
            }

            if ((a.GetQuestState() != ConstantQuestState.RewardGot) && (b.GetQuestState() == ConstantQuestState.RewardGot))
            {
                return -1;
            }

            return 0;
        }
    }

    public static void Sort(List<WeeklyTaskData> dataList)
    {
        dataList.Sort(new WeeklyTaskSort());
    }
}
