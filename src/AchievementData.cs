/*
 * Adapts one server achievement record (PAchievement) to the IQuestData interface. The constructor
 * looks up the achievement table row by the record's aid. Each accessor then reads either the
 * server record (id, line, progress count, state) or that row (localized name and description,
 * target, rewards). Sort orders a list with the nested comparer: Finish quests first, RewardGot
 * quests last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;
using legend.battle.logic;

/// <summary>
/// 成就信息 数据
/// </summary>
public class AchievementData : IQuestData
{
    #region 内部类
    /// <summary>
    /// Three tiers: Finish before every other state, RewardGot after every other state, and all
    /// other states equal in between. Example: Finish vs RewardGot returns -1 at the first check,
    /// and Executing vs RewardGot returns -1 at the fourth.
    /// </summary>
    private class AchievementSort : IComparer<AchievementData>
    {
        public int Compare(AchievementData a, AchievementData b)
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
            return 0;
        }
    }
    #endregion

    private PAchievement m_Achievement;
    private TXTachievement m_TxtAchievement;

    #region function
    /// <summary>
    /// The table row is fetched once here and cached, and the name, description, target and reward
    /// getters all read this cached row.
    /// </summary>
    public AchievementData(PAchievement achievement)
    {
        m_Achievement = achievement;
        m_TxtAchievement = legend.battle.logic.AchievementReader.GetInstance().GetTable(achievement.aid);
    }

    /// <summary>
    /// Achievements always report no navigation link, while the daily and start tasks read theirs
    /// from the table.
    /// </summary>
    public TaskLink GetLink()
    {
        return TaskLink.None;
    }

    public int GetId()
    {
        return m_Achievement.aid;
    }

    public int GetLine()
    {
        return m_Achievement.line;
    }

    public string GetQuestName()
    {
        return LocalizationManager.GetInstance().GetString(m_TxtAchievement.name);
    }

    public string GetQuestDesc()
    {
        return LocalizationManager.GetInstance().GetString(m_TxtAchievement.description);
    }

    public int GetQuestFinishCount()
    {
        return m_Achievement.count;
    }

    public int GetQuestFinishTotal()
    {
        return m_TxtAchievement.target_value;
    }

    /// <summary>
    /// Builds a fresh list on each call. Gem, money, iron and player exp are added only when their
    /// table value is positive, in that fixed order. Then up to three table items follow, and any
    /// item for which BaseTxtItemData.Create returns null is skipped.
    /// </summary>
    public List<IItemData> GetItemRewardList()
    {
        List<IItemData> rewardList = new List<IItemData>();

        if (m_TxtAchievement.gem > 0)
        {
            rewardList.Add(new GemData(m_TxtAchievement.gem));
        }
        if (m_TxtAchievement.money > 0)
        {
            rewardList.Add(new MoneyData(m_TxtAchievement.money));
        }
        if (m_TxtAchievement.iron > 0)
        {
            rewardList.Add(new IronData(m_TxtAchievement.iron));
        }
        if (m_TxtAchievement.play_exp > 0)
        {
            rewardList.Add(new ExpData(m_TxtAchievement.play_exp));
        }
        
        IItemData itemData1 = BaseTxtItemData.Create(m_TxtAchievement.item1, m_TxtAchievement.item_num1,false,0);
        IItemData itemData2 = BaseTxtItemData.Create(m_TxtAchievement.item2, m_TxtAchievement.item_num2, false, 0);
        IItemData itemData3 = BaseTxtItemData.Create(m_TxtAchievement.item3, m_TxtAchievement.item_num3, false, 0);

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
    /// Returns an empty list, or a single CharacterData for the table's character id when that id
    /// is positive.
    /// </summary>
    public List<CharacterData> GetCharacterRewardList()
    {
        List<CharacterData> rewardList = new List<CharacterData>();

        if (m_TxtAchievement.character > 0)
        {
            rewardList.Add(new CharacterData(m_TxtAchievement.character, 1, CharacterOwnership.Self, 0, null,false));
        }

        return rewardList;
    }

    /// <summary>
    /// The server's numeric state is cast straight to ConstantQuestState, so the server values must
    /// match the enum's.
    /// </summary>
    public ConstantQuestState GetQuestState()
    {
        return (ConstantQuestState)m_Achievement.state;
    }

    /// <summary>
    /// List.Sort is not stable, so achievements in the same tier may end up in any relative order.
    /// </summary>
    public static void Sort(List<AchievementData> dataList)
    {
        dataList.Sort(new AchievementSort());            
    }
    #endregion
}
