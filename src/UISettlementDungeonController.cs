/*
 * Stores a dungeon battle's result at construction: score, coins, win flag and dungeon type. It
 * passes itself and the flag to the UISettlementDungeon view, which reads the values back from
 * here.
 */
using UnityEngine;
using Libra.Unity.UI;

public class UISettlementDungeonController : LIBUnityUIObj<UISettlementDungeon>
{
	public delegate void TransPortHandle();

	public int allScore = 0;
	public int coinNum = 0;
	public int kakuseiStone = 0;
	private bool isVictory = false;
	public TransPortHandle transPortHandle;
    public int dungeonType = 1;

    public UISettlementDungeonController(int score = 0, int coin = 0, int kakusei = 0, bool isWin = false, int dType = 1)
	{
		allScore = score;
		coinNum = coin;
		kakuseiStone = kakusei;
		isVictory = isWin;
        dungeonType = dType;
	}


	#region OnCreate & OnDestroy
	protected override void OnCreate()
	{
		base.OnCreate ();
		SetPrefab ("UI/Settlement/UISettlementDungeon", string.Empty);
		// Both are set in OnCreate so they are ready before the view's Start reads them.
		UIScript.SetController (this);
		UIScript.isVictory = isVictory;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy ();
	}
	#endregion

	public void TransportToCity()
	{
        BattleOriginalInfo.GetInstance().IsRep = false;
        // The screen is closed first; the optional callback runs after it.
        Finish();
		if (transPortHandle != null)
		{
			transPortHandle();
		}
    }
}
