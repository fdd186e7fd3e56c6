/*
 * Start-task quest view on the quest base, with one toggle per value of a seven-value day filter.
 * Each toggle picks which day's tasks are listed, days after the current one show a lock, and a
 * separate icon shows the final reward. Refresh and RefreshUIPlayAnim both rebuild the
 * final-reward icon with the same reward-tap handling as the list icons, so claiming it also goes
 * through onGetTask.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Libra.Unity.UI;
using UnityEngine.Events;

public class UIStartTask : UIQuestBase<StartTaskData>
{
    /// <summary>
    /// Each value is the zero-based day index passed to GetStartTaskList, and toggle i maps to
    /// value i.
    /// </summary>
    public enum FilterType
    {
        Day1 = 0,
        Day2 = 1,
        Day3 = 2,
        Day4 = 3,
        Day5 = 4,
        Day6 = 5,
        Day7 = 6,
    }

    public UnityAction<StartTaskData> onTapStartTaskLink = (StartTaskData a) => {};

	[SerializeField]
	private Button m_BtnEsc;
    [SerializeField]
    private Toggle[] m_TglDay;
    [SerializeField]
    private Text[] m_TxtDay;
    [SerializeField]
    private GameObject[] m_ObjDayLock;
    [SerializeField]
    private ComIcon m_IconFinalStartTask;

    private StartTaskData m_FinalStartTask;
    private FilterType m_FilterType;

    public UnityAction onTapEsc
    {
        set{ m_BtnEsc.onClick.AddListener(value); }
    }

	public override void Refresh()
	{
		base.Refresh();
        m_FinalStartTask = GameData.GetInstance().GetStartTaskFinalReward();
        var finalQuest = (LegendQuestIcon)LegendQuestIcon.Create(m_FinalStartTask);
        SetupTouch(finalQuest , m_FinalStartTask);
		m_IconFinalStartTask.SetupIcon(finalQuest);
	}

    public void RefreshUIPlayAnim()
    {
        m_FinalStartTask = GameData.GetInstance().GetStartTaskFinalReward();
        var finalQuest = (LegendQuestIcon)LegendQuestIcon.Create(m_FinalStartTask);
        SetupTouch(finalQuest , m_FinalStartTask);
        m_IconFinalStartTask.SetupIcon(finalQuest);
        // The final icon is rebuilt first; RefreshAndPlayAnim skips the animation when the claim
        // was the final reward.
        RefreshAndPlayAnim();
    }

	override protected LegendQuestIcon CreateQuestIcon(StartTaskData startTaskData )
	{
		var questIcon =(LegendQuestIcon)LegendQuestIcon.Create(startTaskData);
		
		questIcon.onTapGoto = (IQuestData questData)=>{
			StartTaskData startTask = (StartTaskData)questData;
			onTapStartTaskLink.Invoke(startTask);
		};
		
		return questIcon;
	}
	
	override protected List<StartTaskData> RefreshQuestDataList()
	{
        List<StartTaskData> dataList = GameData.GetInstance().GetStartTaskList((int)m_FilterType);
		StartTaskData.Sort(dataList);
		return dataList;
	}

	/// <summary>
	/// Always false, so the base's finished marker, if one is assigned, stays hidden.
	/// </summary>
	override protected bool IsQuestFinish()
	{
		return false;
	}

    protected override void Awake()
    {
        base.Awake();
        
        m_FilterType = (FilterType)GameData.GetInstance().GetStartTaskDay();
        for( int i = 0 ; i < m_TglDay.Length ; i++ )
        {
            Toggle tgl = m_TglDay[i];
            // Copied inside each iteration so each listener keeps its own day.
            FilterType filterType = (FilterType)i;
            tgl.onValueChanged.AddListener((bool isOn)=>{
                if(isOn)
                {
                    m_FilterType = filterType;
                    Refresh();
                }
            });
        }
        for( int i = 0 ; i < m_TxtDay.Length ; i++ )
        {
            m_TxtDay[i].text = LocalizationManager.GetInstance().GetString("${UI_ACH_18}", (i+1));
        }
        int currDay = GameData.GetInstance().GetStartTaskDay();
        // A current day past the last toggle falls back to the first one; for example, with 7
        // toggles, day 7 selects toggle 0. If that toggle was off, turning it on fires the
        // listener above, which sets the filter and refreshes.
        int tglDay = currDay >= m_TglDay.Length ? 0 : currDay;
        m_TglDay[tglDay].isOn = true;
        for( int i = 0 ; i < m_ObjDayLock.Length ; i++ )
        {
            // Locks every day index above the current day; for example, current day 2 locks index
            // 3 and up.
            m_ObjDayLock[i].SetActive(i > currDay);
        }
    }
}
