/*
 * Shows the terms dialog. A start tap with the tick box checked closes it, runs OnStartGame and
 * saves the accepted flag.
 */
using UnityEngine;
using Libra.Unity.UI;
using System.Runtime.CompilerServices;
using UnityEngine.Events;


public class LogicRuleInLogin : LIBUnityUIObj<UIRuleInLogin>
{
	public UnityAction OnStartGame;


	public LogicRuleInLogin()
	{

	}
	protected override void OnCreate()
	{
		base.OnCreate();

		SetPrefab("UI/Login/UIRuleInLogin", string.Empty);
		UIScript.onTapStartGame=delegate
		{
			if(UIScript.IsTickConfirm())
			{
				Finish();
				// OnStartGame must be assigned before a confirmed tap, or invoking null throws.
				OnStartGame();
				UserData.GetInstance().isAlreadyPopRule=true;
				UserData.GetInstance().SaveProfile();
			}
		};


	}
}
