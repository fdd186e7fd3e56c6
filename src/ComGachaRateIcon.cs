using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

/// <summary>
/// Fills one gacha rate row. The base rate, and the rate-up value when it is above zero, are shown
/// with two decimals and a percent sign. The avatar and name come from the character if there is
/// one, otherwise from the item.
/// </summary>
public class ComGachaRateIcon : ComIcon {
	[SerializeField]
	private ComIcon m_IconAvatar;
	[SerializeField]
	private Text m_TxtName;
	[SerializeField]
	private Text m_TxtRate;
	[SerializeField]
	private Text m_TxtRate4Up;
	[SerializeField]
	private GameObject m_TxtRate4UpPanel;
	
	private GachaRateData m_GachaRateData;
	
	public void Refresh(GachaRateData data) {
		this.m_TxtRate.text = data.rate.ToString("0.00") + "%";
		if (data.rate4Up > 0) {
			m_TxtRate4Up.text = data.rate4Up.ToString("0.00") + "%";
			this.m_TxtRate4UpPanel.SetActive(true);
		} else {
			this.m_TxtRate4UpPanel.SetActive(false);
		}
		if (data.character != null) {
			CharacterData characterData = data.character;
			// The icon has long-touch details and level display turned off before it goes into the
			// avatar slot. An entry with neither a character nor an item leaves the previous
			// avatar and name in place.
			LegendCharIcon charIcon =LegendCharIcon.Create(characterData,false) as LegendCharIcon;
			charIcon.enableLongTouchForDetail = false;
			charIcon.displayLv = false;
			this.m_IconAvatar.SetupIcon(charIcon);
			this.m_TxtName.text = characterData.name;

		}else if (data.item != null) {
			BaseTxtItemData itemData = data.item;
			LegendItemIcon itemIcon = LegendItemIcon.Create(itemData,false) as LegendItemIcon;
			itemIcon.enableLongTouchForDetail = false;
			itemIcon.displayLv = false;
			this.m_IconAvatar.SetupIcon(itemIcon);
			this.m_TxtName.text = itemData.name;

		}
	}
}
