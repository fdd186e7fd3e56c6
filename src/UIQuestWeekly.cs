/*
 * Weekly-quest list on the quest base. Its data is the game's weekly task list sorted by
 * WeeklyTaskData.Sort, its icons get no extra tap handling, and the finished marker follows
 * IsHasWeeklyTaskFinish.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIQuestWeekly : UIQuestBase<WeeklyTaskData>
{
	override protected LegendQuestIcon CreateQuestIcon(WeeklyTaskData weeklyTaskData )
	{
		var questIcon =(LegendQuestIcon)LegendQuestIcon.Create(weeklyTaskData);
		return questIcon;
	}

	override protected List<WeeklyTaskData> RefreshQuestDataList()
	{
		List<WeeklyTaskData> dataList = GameData.GetInstance().GetWeeklyTaskList();
		WeeklyTaskData.Sort(dataList);
		return dataList;
	}

	override protected bool IsQuestFinish()
	{
		return GameData.GetInstance().IsHasWeeklyTaskFinish();
	}
}
