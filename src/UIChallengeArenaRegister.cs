/*
 * Shows the arena register panel: either the register button or the end panel, and a condition
 * text holding the battle point limit. For any language other than Chinese, the end panel's image
 * is swapped for another sprite.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIChallengeArenaRegister : MonoBehaviour
{
	[SerializeField]
	private Button m_BtnEsc;

	[SerializeField]
	private Button m_BtnRegister;

	[SerializeField]
	private GameObject m_PnlEnd;

	[SerializeField]
	private Text m_TxtCondition;

	public UnityAction onTapEsc
	{
		set
		{
			m_BtnEsc.onClick.AddListener(value);
		}
	}

	public void SetRegisterEnable(bool enable)
	{
		// The button and the end panel are always set opposite to each other.
		m_BtnRegister.gameObject.SetActive(enable);
		m_PnlEnd.SetActive(!enable);
	}

	private void Awake()
	{
		m_TxtCondition.text = LocalizationManager.GetInstance().GetString("${LOC_TRIALROAD_13}", GameData.GetInstance().GetChallengeArenaBattlePointLimit());
		// The end panel may be unassigned, so the image swap is skipped when it is null.
		if (m_PnlEnd != null)
		{
			string currentLanguage = LocalizationManager.GetInstance().currentLanguage;
			if (currentLanguage == "Chinese")
			{
				return;
			}
			PNGs.SetImage(m_PnlEnd.GetComponent<Image>(), "tnt_bg_jp", true);
			m_PnlEnd.GetComponent<Image>().SetNativeSize();
		}
	}
}
