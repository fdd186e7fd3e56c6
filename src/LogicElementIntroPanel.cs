/*
 * Opens the element intro panel as a popup, and lets the escape key finish and close this object.
 */
using UnityEngine;
using Libra.Unity.UI;
using Libra.Unity;

public class LogicElementIntroPanel:LIBUnityUIObj<UIElementIntroPanel>
{
	public LogicElementIntroPanel():base()
	{
	}
	protected override void OnCreate ()
	{
		base.OnCreate ();

		SetPrefab("UI/Formation/UIElementIntroPanel");

		UIScript.escFunc = Finish;
	}

	protected override bool GetPop(){
		return true;
	}
}
