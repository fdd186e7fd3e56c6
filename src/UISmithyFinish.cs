/*
 * Shows a forge result: the equipment icon with long-touch detail off, a name label 199 wide, and
 * its details panel. onTapEsc adds one close listener per assignment.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class UISmithyFinish : MonoBehaviour
{
	[SerializeField]
	private ComIcon m_EquipmentIcon;

	[SerializeField]
	private ComEquipmentDetails m_EquipmentDetails;

	[SerializeField]
	private Button m_BtnEsc;

	[SerializeField]
	private Image titleImg;

	public UnityEngine.Events.UnityAction onTapEsc
	{
		set
		{
			m_BtnEsc.onClick.AddListener(value);
		}
	}

	public void Refresh(EquipmentData equipmentData)
	{
		LegendItemIcon legendItemIcon = (LegendItemIcon)LegendItemIcon.Create(equipmentData);
		legendItemIcon.enableLongTouchForDetail = false;
		m_EquipmentIcon.SetupIcon(legendItemIcon);
		LegendSubNameIcon legendSubNameIcon = new LegendSubNameIcon(equipmentData.name);
		legendSubNameIcon.SetNameBgWidth(199);
		m_EquipmentIcon.AddSubView("name", legendSubNameIcon);
		m_EquipmentDetails.Set(equipmentData);
		string currentLanguage = LocalizationManager.GetInstance().currentLanguage;
		// Only a language other than "Chinese" swaps in the other title image, sized natively.
		// Otherwise the image already set on titleImg stays.
		if (currentLanguage != "Chinese")
		{
			PNGs.SetImage(titleImg, "tnt_chenggong_jp");
			titleImg.SetNativeSize();
		}
	}
}
