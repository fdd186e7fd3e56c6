/*
 * Opens the text help page. SetText must be called before creation, because OnCreate copies the
 * stored text to the page once and wires the close button to Finish.
 */
using Libra.Unity;
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LogicUIHelpPage : LIBUnityUIObj<UIHelpPage>
{
	private string m_Text;
	public void SetText(string text)
	{
		m_Text = text;
	}
	protected override void OnCreate()
	{
		base.OnCreate();
		SetPrefab("UI/Help/UIHelpPage", string.Empty);
		UIScript.ESC.onClick.AddListener(() =>
		{
			Finish();
		});
		string text = m_Text;
		UIScript.SetText (text);
	}
	// Use this for initialization
	IEnumerator Start()
	{
		yield return 0;
	}

	// Update is called once per frame
	void Update()
	{

	}

}
