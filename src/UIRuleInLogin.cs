/*
 * View for the terms dialog. The rule and privacy buttons open a shared detail panel filled with a
 * localized title and text, and either close button hides it. The start button's image is greyed
 * while the tick box is off.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class UIRuleInLogin : MonoBehaviour 
{
	[SerializeField]
	Button m_BtnClosePanelDetail;
	[SerializeField]
	Button m_BtnClosePanelDetail2;
	[SerializeField]
	Button m_BtnRule;
	[SerializeField]
	Button m_BtnPravicy;
	[SerializeField]
	Button m_BtnStart;
	[SerializeField]
	Toggle m_Tick;


	[SerializeField]
	GameObject m_PanelDetial;
	[SerializeField]
	Text rule;
	[SerializeField]
	Text title;

	Material m_GreyMaterial;
	Material m_OriginalMaterial;

	/// <summary>
	/// The setter adds a listener rather than replacing one, so each assignment stacks another
	/// handler. There is no getter.
	/// </summary>
	public UnityAction onTapStartGame
	{
		set
		{
			m_BtnStart.onClick.AddListener(value);
		}
	}



	public UnityAction onTapRule
	{
		set
		{
			m_BtnRule.onClick.AddListener(value);
		}
	}


	public UnityAction onTapPravicy
	{
		set
		{
			m_BtnPravicy.onClick.AddListener(value);
		}
	}



	void Awake()
	{
		// The original material is cached before the start button is greyed, so the toggle handler
		// can restore it. The button always starts grey.
		m_GreyMaterial=new Material(Shader.Find("UI/Default Grey"));
		m_OriginalMaterial=m_BtnStart.GetComponent<Image>().material;
		m_BtnStart.GetComponent<Image>().material=m_GreyMaterial;

		m_BtnPravicy.onClick.AddListener(delegate
		{
			m_PanelDetial.SetActive(true);
			title.text=LocalizationManager.GetInstance().GetString("${UI_LOGIN_55}");
			rule.text=LocalizationManager.GetInstance().GetString("${UI_LOGIN_56}");
		});
		m_BtnRule.onClick.AddListener(delegate
		{
			m_PanelDetial.SetActive(true);
			title.text=LocalizationManager.GetInstance().GetString("${UI_LOGIN_53}");
			rule.text=LocalizationManager.GetInstance().GetString("${UI_LOGIN_54}");
		});
		m_BtnClosePanelDetail.onClick.AddListener(delegate
		{
			m_PanelDetial.SetActive(false);
		});
		m_BtnClosePanelDetail2.onClick.AddListener(delegate
		{
			m_PanelDetial.SetActive(false);
		});

		m_Tick.onValueChanged.AddListener(delegate(bool isOn) {
			if(!isOn)
			{
				m_BtnStart.GetComponent<Image>().material=m_GreyMaterial;
			}
			else
			{
				m_BtnStart.GetComponent<Image>().material=m_OriginalMaterial;
			}			
		});


	}

	/// <summary>
	/// Greying is only visual and does not block taps. Callers must check this to gate the start
	/// action, as LogicRuleInLogin does.
	/// </summary>
	public bool IsTickConfirm()
	{
		return m_Tick.isOn;
	}

}
