/*
 * Controls the popup for one instance, from which the player can fight it once or sweep it several
 * times. OnCreate loads the prefab, registers a receiver for response id 8 and wires the fight,
 * raid and escape callbacks; OnDestroy cancels that receiver. A raid sends one QuickClearRequest
 * and then collects each battle result that arrives. When the number of results matches the
 * requested raid count, a sweep summary screen opens.
 */
using UnityEngine;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using Libra.Unity;
using Libra.Unity.UI;
using legend.battle.logic;

public class LogicInstanceItems : LIBUnityUIObj<UIInstanceItems>
{
    InstanceData    m_InstanceData;
    int m_SweepLevelID = 0;
    /// <summary>
    /// Results for the current raid. It is cleared before each request and compared against
    /// m_SweepTimes to tell when every result is in.
    /// </summary>
    List<SweepInfo> m_SweepInfoList = new List<SweepInfo>();
    int m_SweepTimes = 1;

    public LogicInstanceItems( InstanceData instanceData )
    {
        m_InstanceData = instanceData;
    }

	protected override void OnCreate ()
    {
        base.OnCreate();

        SetPrefab("UI/SearchMaterial/UIInstanceItems");

        NetworkManager.GetHandler().RegisterResponseReceiver( 8 , OnBattleResult );
        UIScript.onTapEsc = Finish;
        // A single fight tags the battle type before handing off to battle entry for this
        // instance's level.
        UIScript.onTapFight =
            () =>
        {
            BattleOriginalInfo.GetInstance().BattleType = (int)BattleType.KBattleSearchMaterial;
            GoIntoBattle.GetInstace().GotoSixMan( m_InstanceData.levelId , 1);
        };
        UIScript.onTapRaid =
            ( int raidTimes ) =>
        {
            // Checks run in order: free character grid, free item grid, then energy for raidTimes
            // runs. The first check that fails opens its purchase popup and aborts the raid.
            if (GameData.GetInstance().IsCharacterGridNumLacking())
            {
                LegendRoot.GetInstance().PopPurchaseGrid(LogicLackGrid.GridType.Character);
                return;
            }
            if (GameData.GetInstance().IsItemGridNumLacking())
            {
                LegendRoot.GetInstance().PopPurchaseGrid(LogicLackGrid.GridType.Item);
                return;
            }
            if( GameData.GetInstance().IsEnergyEnoughToEnterLevel( m_InstanceData.levelId , raidTimes ) == false )
            {
                LegendRoot.GetInstance().PopPurchaseEnergy();
                return;
            }

            // Looks for the player's last used formation by id. If several formations share that
            // id the last match wins, and if none is found a warning is shown and the raid is
            // aborted.
            PBattleFormation currPbFormation = null;
            for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
            {
                if (GameData.GetInstance().Player.playerFight.battleFormation[i].id == GameData.GetInstance().Player.playerFight.lastBattleFormationId)
                {
                    currPbFormation = GameData.GetInstance().Player.playerFight.battleFormation[i];
                }
            }

            if (currPbFormation == null)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_35}"), null);
                return;
            }

            // Resets and records the raid state before sending, so OnBattleResult can count the
            // results against this raid. ignoreLevelUpUI stays set until every result has arrived.
            GameData.GetInstance().ignoreLevelUpUI = true;
            m_SweepInfoList.Clear();
            m_SweepTimes = raidTimes;
            m_SweepLevelID = m_InstanceData.levelId;
            NetworkManager.GetHandler().SendRequest( new QuickClearRequest( m_InstanceData.levelId , raidTimes , currPbFormation ) );
        };
        UIScript.Refresh(m_InstanceData);
	}
	
	protected override void OnDestroy ()
    {
        base.OnDestroy();

        NetworkManager.GetHandler().CancelResponseReceiver( 8 , OnBattleResult );
	}

	protected override bool GetPop ()
    {
		return true;
	}

    /// <summary>
    /// Runs once per received result. When the collected count equals m_SweepTimes, for example the
    /// 3rd result of a 3-times raid, it re-enables the level-up UI and opens the sweep screen with
    /// the list and level id.
    /// </summary>
    private void OnBattleResult(LResponse response)
    {
        BattleResultResponse res = response as BattleResultResponse;
        m_SweepInfoList.Add(res.SweepInfo);
        if (m_SweepInfoList.Count == m_SweepTimes)
        {
            GameData.GetInstance().ignoreLevelUpUI = false;
            LegendRoot.GetInstance().ActiveObj( new LogicSweep(m_SweepInfoList, m_SweepLevelID) );
        }
    } 
}
