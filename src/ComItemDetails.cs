/*
 * Fills an item detail view with the item's name, icon, held count, description and price,
 * skipping any field left unassigned.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class ComItemDetails:MonoBehaviour{

	[SerializeField]
	private ComName m_ItemName;

	[SerializeField]
	private ComIcon m_ItemIcon;

	[SerializeField]
	private Text m_TxtCount;

	[SerializeField]
	private Text m_TxtDesc;

	[SerializeField]
	private Text m_TxtPrice;

	public void Set(NormalItemData data)
	{
		if (m_ItemName != null){
			m_ItemName.Set(data);
		}

		if (m_ItemIcon != null)
		{
			m_ItemIcon.SetupIcon(LegendItemIcon.Create(data, false));
			// The "Pieces" sub-view stays only on character piece items and is removed from every
			// other item's icon.
			if (data.itemType != ConstantItemType.Character_Pieces)
			{
				m_ItemIcon.RemoveSubView("Pieces");
			}
		}
		if (m_TxtCount != null){
			m_TxtCount.text = string.Empty + data.GetCount();
		}
		if (m_TxtDesc != null){
			m_TxtDesc.text = data.desc;
		}
		if (m_TxtPrice != null){
			m_TxtPrice.text = string.Empty + data.price;
		}
	}

}
