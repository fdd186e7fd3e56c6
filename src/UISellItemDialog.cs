/*
 * Confirmation panel for selling one item: Refresh shows the item's icon with a name sub-view and
 * writes the CalPrice result as the price text, and the two tap properties add listeners to the
 * positive and Esc buttons.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UISellItemDialog : MonoBehaviour
{
	[SerializeField]
	private ComIcon m_ItemIcon;

	[SerializeField]
	private Text m_TxtPrice;

	[SerializeField]
	private Button m_BtnPositive;

	[SerializeField]
	private Button m_BtnEsc;

	/// <summary>
	/// Each assignment adds a listener, and earlier listeners stay attached.
	/// </summary>
	public UnityAction onTapPositive
	{
		set
		{
			this.m_BtnPositive.onClick.AddListener(value);
		}
	}

	public UnityAction onTapNegative
	{
		set
		{
			this.m_BtnEsc.onClick.AddListener(value);
		}
	}

	public void Refresh(BaseTxtItemData itemData)
	{
		this.m_ItemIcon.SetupIcon(LegendItemIcon.Create(itemData, false));
		this.m_ItemIcon.AddSubView("name", new LegendSubNameIcon(itemData.name));
		this.m_TxtPrice.text = string.Empty + BaseTxtItemData.CalPrice(itemData);
	}
}
