/*
 * Arena rules and rewards screen. The constructor's isRule flag chooses the mode. Outside rule
 * mode it also shows the tournament reward and the player's own rank. Reward claims are sent from
 * the UI callback, and the reply updates the player data.
 */
using Libra;

using Libra.Unity;

using Libra.Unity.UI;

using com.tellaren.legend.net.protocol;

using protocol = com.tellaren.legend.net.protocol;



public class LogicArenaRule : LIBUnityUIObj<UIArenaRule>

{

	private int myRank;

	private int myBattlePoint;

	private bool isRuleType;



	public PTournamentRank selfPTR = null;

	public PTournament selfPT = null;



	/// <summary>
	/// ptr and pt are passed to the UI only when isRule is false.
	/// </summary>
	public LogicArenaRule(int rank, int battlePoint, bool isRule, protocol.PTournamentRank ptr = null, protocol.PTournament pt = null)

		: base()

	{

		this.myRank = rank;

		this.myBattlePoint = battlePoint;

		this.isRuleType = isRule;

		this.selfPTR = ptr;

		this.selfPT = pt;

	}

	

	protected override void OnCreate()

	{

		base.OnCreate();



		SetPrefab("UI/Arena/UIArenaRule");



		NetworkManager.GetHandler ().RegisterResponseReceiver (1130, OnGetReward);



		UIScript.SetType(isRuleType);

		UIScript.SetArenaRankAndBattlePoint (myRank, myBattlePoint);

		UIScript.onEsc = OnEsc;

		UIScript.onConfirm = OnEsc;

		// The UI supplies the argument, which is sent unchanged in the claim request. The reply
		// arrives in OnGetReward.
		UIScript.GetRewardRequest = (a) => {

			UnityEngine.Debug.LogError(a);

				

			NetworkManager.GetHandler().SendRequest(new ReceiveTournamentFirstRewardRequest(a));

		};



		if (!isRuleType) {

			UIScript.SetArenaReward (selfPT);

			UIScript.SetSelfRank (selfPTR);

		}

	}

		

	protected override void OnDestroy()

	{

		base.OnDestroy();

		NetworkManager.GetHandler ().CancelResponseReceiver (1130, OnGetReward);

	}



	private void OnEsc()

	{

		Finish();

	}

		

	/// <summary>
	/// Replaces the player with the server's copy before refreshing item 1, so the UI shows the
	/// updated data.
	/// </summary>
	private void OnGetReward(LResponse lResponse)

	{

		ReceiveTournamentFirstRewardResponse res = lResponse as ReceiveTournamentFirstRewardResponse;

			

		GameData.GetInstance().Player.Replace2(res.Player);

		UIScript.RefreshItem (1);

	}

}
