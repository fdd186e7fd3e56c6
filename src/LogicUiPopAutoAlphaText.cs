/*
 * Pops up a text message that animates itself and calls Finish when its fade ends.
 */
using UnityEngine;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;

public class LogicUiPopAutoAlphaText : LIBUnityUIObj<UIPopAutoAlphaText>
{
	private string msgTxt;
	public LogicUiPopAutoAlphaText(string text)
	{
		msgTxt = text;
	}

	protected override void OnCreate()
	{
		base.OnCreate();
		SetPrefab("UI/UIPopAutoAlphaText");
		// onEsc is set before SetData starts the tweens that end by calling it.
		UIScript.onEsc = ()=>
		{
			Finish();
		};
		UIScript.SetData(msgTxt);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

		protected override bool GetPop()
		{
			return true;
		}
}
