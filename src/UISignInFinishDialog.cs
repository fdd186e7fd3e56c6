/*
 * Fills a dialog that reports one sign-in day's reward: a title with the day number, and an icon
 * plus text for the reward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity.UI;

public class UISignInFinishDialog : MonoBehaviour
{
	[SerializeField]
	private ComIcon m_ComItemIcon;
	
	[SerializeField]
	private Text m_TxtTitle;
	
	[SerializeField]
	private Text m_TxtContent;
	
	[SerializeField]
	private Button m_BtnPositive;
	
	[SerializeField]
	private Button m_BtnEsc;
	
	/// <summary>
	/// The same action goes on both buttons, so closing counts as confirming. Each assignment adds
	/// listeners, so assigning twice makes both actions run.
	/// </summary>
	public UnityAction onTapPositive
	{
		set
		{
			m_BtnPositive.onClick.AddListener(value);
			m_BtnEsc.onClick.AddListener(value);
		}
	}
	
	/// <summary>
	/// Shows only the first reward found, checked in the order money, gem, energy, first item,
	/// first character. For example, a gift with both gems and items shows the gems. If none match,
	/// the icon and content keep their previous values.
	/// </summary>
	public void Refresh(SignInData data)
	{
		m_TxtTitle.text = LocalizationManager.GetInstance().GetString("${UI_ACH_5}", data.day);
        GiftData giftData = data.giftData;
        if( giftData.moneyData != null )
        {
            m_ComItemIcon.SetupIcon( LegendItemIcon.Create(giftData.moneyData , false) );
            m_TxtContent.text = LocalizationManager.GetInstance().GetString("${UI_ACH_6}", giftData.moneyData.GetCount());
        }
        else if( giftData.gemData != null )
        {
            m_ComItemIcon.SetupIcon( LegendItemIcon.Create(giftData.gemData , false) );
            m_TxtContent.text = LocalizationManager.GetInstance().GetString("${UI_ACH_7}", giftData.gemData.GetCount());
        }
        else if( giftData.energyData != null )
        {
            m_ComItemIcon.SetupIcon( LegendItemIcon.Create(giftData.energyData , false) );
            m_TxtContent.text = LocalizationManager.GetInstance().GetString("${UI_ACH_10}", giftData.energyData.GetCount());
        }
        else if( giftData.itemDataList.Count > 0 )
        {
            m_ComItemIcon.SetupIcon( LegendItemIcon.Create(giftData.itemDataList[0] , false) );
            m_TxtContent.text = LocalizationManager.GetInstance().GetString("${UI_ACH_8}", giftData.itemDataList[0].GetCount() , giftData.itemDataList[0].name);
        }
        else if( giftData.charDataList.Count > 0 )
        {
            m_ComItemIcon.SetupIcon( LegendCharIcon.Create(giftData.charDataList[0] , false) );
            m_TxtContent.text = LocalizationManager.GetInstance().GetString("${UI_ACH_9}", giftData.charDataList[0].name);
        }
	}
}
