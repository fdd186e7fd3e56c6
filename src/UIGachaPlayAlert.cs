/*
 * Fills a confirmation dialog shown before spending gems on a gacha draw. It shows the gem balance
 * before and after the draw, split into free and paid gems. Confirm and cancel handlers are added
 * to the buttons by the owner.
 */
using Libra.Unity;
using Libra.Unity.UI;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Drarador.Unity.UI;

public class UIGachaPlayAlert : MonoBehaviour
{
	[SerializeField]
	private Button m_BtnConfirm;

	[SerializeField]
	private Button m_BtnCancel;

	[SerializeField]
	private RichText m_ViewTips;

	[SerializeField]
	private Text m_TotalGem;

	[SerializeField]
	private Text m_FreeGem;

	[SerializeField]
	private Text m_PayGem;

	[SerializeField]
	private Text m_TotalGemAfter;

	[SerializeField]
	private Text m_FreeGemAfter;

	[SerializeField]
	private Text m_PayGemAfter;

	public UnityAction onTapConfirm
	{
		set
		{
			this.m_BtnConfirm.onClick.AddListener(value);
		}
	}

	public UnityAction onTapCancel
	{
		set
		{
			this.m_BtnCancel.onClick.AddListener(value);
		}
	}

	public void Set(GachaPlayData data)
	{
		GameData gameData = GameData.GetInstance();
		LocalizationManager localization = LocalizationManager.GetInstance();
		string playText = string.Empty;
		// Single and ten-draw plays share one text key with the count filled in, while special
		// plays use the Limit value. Any other play type leaves the text empty.
		switch (data.playType)
		{
		case GachaPlayData.PlayType.Play1:
			playText = localization.GetString("${UI_SUM_13}", 1);
			break;
		case GachaPlayData.PlayType.Play10:
			playText = localization.GetString("${UI_SUM_13}", 10);
			break;
		case GachaPlayData.PlayType.PlaySpecial:
			playText = localization.GetString("${UI_SUM_16}", data.Limit);
			break;
		}
		this.m_ViewTips.SetRichText(localization.GetString("${UI_SUM_25}", data.price, playText));
		this.m_TotalGem.text = localization.GetString("${UI_SUM_36}", gameData.gem);
		this.m_TotalGemAfter.text = localization.GetString("${UI_SUM_36}", gameData.gem - data.price);
		int freeCost = 0;
		int payCost = 0;
		// Free gems are spent first unless onlyGemPay is set. For example, a price of 300 with 100
		// free gems takes 100 free and 200 paid; with onlyGemPay set, all 300 come from paid gems.
		if (data.onlyGemPay)
		{
			payCost = data.price;
		}
		else
		{
			freeCost = ((gameData.gemfree >= data.price) ? data.price : gameData.gemfree);
			payCost = data.price - freeCost;
		}
		this.m_FreeGem.text = localization.GetString("${UI_SUM_36}", gameData.gemfree);
		this.m_PayGem.text = localization.GetString("${UI_SUM_36}", gameData.gempay);
		this.m_FreeGemAfter.text = localization.GetString("${UI_SUM_36}", gameData.gemfree - freeCost);
		this.m_PayGemAfter.text = localization.GetString("${UI_SUM_36}", gameData.gempay - payCost);
	}
}
