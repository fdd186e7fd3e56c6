/*
 * Daily-quest list built on the quest base. Its data is the game's daily task list sorted by
 * DailyTaskData.Sort, and each icon's goto tap is forwarded through onTapDailyLink.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class UIQuestDaily : UIQuestBase<DailyTaskData>
{
	public UnityAction<DailyTaskData> onTapDailyLink = ( DailyTaskData a )=>{};
	
	override protected LegendQuestIcon CreateQuestIcon(DailyTaskData dailyTaskData )
	{
		var questIcon =(LegendQuestIcon)LegendQuestIcon.Create(dailyTaskData);

		questIcon.onTapGoto = (IQuestData questData)=>{
			DailyTaskData daily = (DailyTaskData)questData;
			onTapDailyLink.Invoke(daily);
		};
		
		return questIcon;
	}

	override protected List<DailyTaskData> RefreshQuestDataList()
	{
		List<DailyTaskData> dataList = GameData.GetInstance().GetDailyTaskList();
		DailyTaskData.Sort(dataList);
		return dataList;
	}

	/// <summary>
	/// Drives the finished marker that the base shows on Refresh.
	/// </summary>
	override protected bool IsQuestFinish()
	{
		return GameData.GetInstance().IsHasDailyTaskFinish();
	}
}
