/*
 * Achievement tab of the quest window. It gives UIQuestBase the icon factory, the achievement list
 * ordered by AchievementData.Sort, and the global achievement-finish flag as the tab's finish
 * indicator, which LogicQuest clears once nothing is left to claim.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Libra.Unity;
using legend.battle.logic;

public class UIQuestAchievement : UIQuestBase<AchievementData>
{
	protected override LegendQuestIcon CreateQuestIcon(AchievementData achievementData)
    {
        LegendQuestIcon icon = (LegendQuestIcon)LegendQuestIcon.Create(achievementData);

        return icon;
    }

    protected override List<AchievementData> RefreshQuestDataList()
    {
        List<AchievementData> dataList = GameData.GetInstance().GetAchievementList();
        AchievementData.Sort(dataList);
        return dataList;
    }

    protected override bool IsQuestFinish()
    {
        return GameData.GetInstance().isHasAchievementFinish;
    }
}
