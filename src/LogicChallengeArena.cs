/*
 * Runs the challenge arena screen: it loads the UI prefab, turns the UI's formation, attack,
 * reward and escape callbacks into server requests, and refreshes the UI when the matching
 * responses arrive. The three response receivers are registered at creation and cancelled on
 * destroy, so a screen that is gone gets no more replies.
 */
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine.Events;

public class LogicChallengeArena : LIBUnityUIObj<UIChallengeArena>
{
	/// <summary>
	/// Set true when the begin-challenge reply arrives, just before battle; the next screen
	/// creation passes it to Refresh as "back from battle" and then clears it.
	/// </summary>
	public static bool IsGotoChallengeArena;

	protected override void OnCreate()
	{
		base.OnCreate();
		SetPrefab("UI/ChallengeArena/UIChallengeArena");
		UIChallengeArena uIScript = base.UIScript;
		uIScript.onSetFormation = delegate(List<CharacterData> charList)
		{
			NetworkManager.GetHandler().SendRequest(new RefreshChallengeDataRequest(charList, TimeUtil.GetNetworkTime()));
		};
		UIChallengeArena uIScript2 = base.UIScript;
		uIScript2.onTapAttack = delegate
		{
			NetworkManager.GetHandler().SendRequest(new BeginChallengeRequest());
		};
		UIChallengeArena uIScript3 = base.UIScript;
		uIScript3.onTapGetReward = delegate
		{
			NetworkManager.GetHandler().SendRequest(new EndChallengeRequest());
		};
		base.UIScript.onTapEsc = delegate
		{
			base.UIScript.CloseVFX();
			Finish();
		};
		// Refresh must read the flag before it is cleared, or the post-battle dialogs would never
		// show.
		base.UIScript.Refresh(IsGotoChallengeArena);
		IsGotoChallengeArena = false;
		NetworkManager.GetHandler().RegisterResponseReceiver(1095, OnMsg_BeginChallenge);
		NetworkManager.GetHandler().RegisterResponseReceiver(1096, OnMsg_EndChallenge);
		NetworkManager.GetHandler().RegisterResponseReceiver(1094, OnMsg_RefresgChallengeData);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		NetworkManager.GetHandler().CancelResponseReceiver(1095, OnMsg_BeginChallenge);
		NetworkManager.GetHandler().CancelResponseReceiver(1096, OnMsg_EndChallenge);
		NetworkManager.GetHandler().CancelResponseReceiver(1094, OnMsg_RefresgChallengeData);
	}

	private void OnMsg_BeginChallenge(LResponse reponse)
	{
		// Set before leaving for battle so the screen built on return can tell it came back from a
		// fight.
		IsGotoChallengeArena = true;
		GoBattleHelper.GotoChallengeArena();
	}

	private void OnMsg_EndChallenge(LResponse reponse)
	{
		// End-challenge and refresh-data replies both redraw from current game data as a normal
		// visit, not as a return from battle.
		UIScript.Refresh(false);
	}

	private void OnMsg_RefresgChallengeData(LResponse reponse)
	{
		UIScript.Refresh(false);
	}
}
