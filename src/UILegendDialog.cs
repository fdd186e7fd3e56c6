/*
 * Wraps the alert dialog's message text and two buttons; views fill it in and attach tap handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity;
using Libra.Unity.UI;

public class UILegendDialog : MonoBehaviour {

	[SerializeField]
	private Text m_TxtMsg;
	[SerializeField]
	private Text m_TxtPositiveBtn;
	[SerializeField]
	private Button m_BtnPositive;
	[SerializeField]
	private Button m_BtnNegative;

	public UnityAction onTapPositive
	{
		// Write-only; each assignment adds another listener instead of replacing earlier ones.
		set { m_BtnPositive.onClick.AddListener(value); }
	}
	
	public UnityAction onTapNegative
	{
		set { m_BtnNegative.onClick.AddListener(value); }
	}
	
	public void SetMsg(string str)
	{
		m_TxtMsg.text = str;
	}
	
	public void SetPositiveBtn(string str)
	{
		m_TxtPositiveBtn.text = str;
		
		// The button is only activated here; nothing in this class hides it again.
		m_BtnPositive.gameObject.SetActive(true);
	}
	
	public void SetNegativeBtn(bool visible)
	{
		m_BtnNegative.gameObject.SetActive(visible);
	}
}
