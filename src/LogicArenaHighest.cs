/*
 * Shows the best arena ranking screen; closing it copies the player's best ranking into
 * BattleOriginalInfo.HistoryBest.
 */
using UnityEngine;




using Libra;

using Libra.Unity;

using Libra.Unity.UI;

using g.txt;



public class LogicArenaHighest : LIBUnityUIObj<UIArenaHighest>

{

	public LogicArenaHighest()

		: base()

	{

		

	}

		

	protected override void OnCreate()

	{

		base.OnCreate();



		SetPrefab("UI/Arena/UIArenaHighest");

		UIScript.SetInfo();

		UIScript.onEsc = OnEsc;

	}

		

	private void OnEsc()

	{

		// Copied on close so later battle code reads the current best ranking.
		BattleOriginalInfo.GetInstance().HistoryBest = GameData.GetInstance().Player.playerFight.bestRanking;

		Finish();

	}

}
