/*
 * Shows the results of a batch of sweeps on one level, taking the number of results as the sweep
 * count. OnCreate reads the first and last entries, so the list must hold at least one. A level-up
 * popup may follow the UI refresh.
 */
using UnityEngine;
using Libra.Unity.UI;
using System.Collections.Generic;
using legend.battle.logic;

public class LogicSweep : LIBUnityUIObj<UISweep>
{

    private int m_Times;
    private int m_LevelID;

    private List<SweepInfo> m_SweepInfoList;

    public LogicSweep(List<SweepInfo> sweepInfoList , int levelID)
    {
        m_SweepInfoList = sweepInfoList;
        m_LevelID = levelID;
        m_Times = sweepInfoList.Count;
    }

    protected override void OnCreate()
    {
        base.OnCreate();

        SetPrefab("UI/Map/UISweep", string.Empty);
        UIScript.onTapOk = Finish;

        SweepInfo firstInfo = m_SweepInfoList[0];
        SweepInfo lastInfo = m_SweepInfoList[m_SweepInfoList.Count - 1];
        UIScript.Refresh(m_SweepInfoList , m_LevelID , delegate(){

            // The level-up popup opens only when the last entry's nextLv exceeds the first entry's
            // prevLv.
            if (firstInfo.prevLv < lastInfo.nextLv)
            {
                LevelUpInfo tmpInfo = new LevelUpInfo();
                tmpInfo.prevLv = firstInfo.prevLv;
                // prevEnergy is the first entry's prevEnergy minus sweep count times level cost,
                // e.g. 100 - 3 x 6 = 82. nextEnergy comes from the last entry's prevEnergy.
                tmpInfo.prevEnergy = firstInfo.prevEnergy - m_Times * LevelReader.GetInstance().GetTable(m_LevelID).cost;
                tmpInfo.nextLv = lastInfo.nextLv;
                tmpInfo.nextEnergy = lastInfo.prevEnergy;
                LegendRoot.GetInstance().ActiveObj(new LogicLevelUp(tmpInfo));
            }
        });
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

}
