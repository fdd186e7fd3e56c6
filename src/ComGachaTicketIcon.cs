/*
 * Shows a ticket item's name, count and icon. The use button calls onUseTicket through a listener
 * that reads the field on each click, so callers can replace it at any time.
 */
using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

public class ComGachaTicketIcon : ComIcon 
{
	[SerializeField]
	private ComIcon m_IconTicket;
	[SerializeField]
	private Text m_TxtName;
	[SerializeField]
	private Text m_TxtCount;
	[SerializeField]
	private Button m_BtnUse;

	public UnityAction onUseTicket = () => {};

	public void Refresh(NormalItemData data) {
		this.m_TxtName.text = data.name;
		this.m_TxtCount.text = string.Empty + data.GetCount();
		this.m_IconTicket.SetupIcon(LegendItemIcon.Create(data,false));
	}


	void Awake()
	{
		m_BtnUse.onClick.AddListener(
			delegate() {
				onUseTicket();
			}
		);
	}
}
