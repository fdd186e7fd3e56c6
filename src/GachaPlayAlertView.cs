/*
 * Dialog that opens the gacha play alert prefab on show, passes it the play data, and routes its
 * confirm and cancel taps to the dialog's positive and negative handlers. Cancelling closes the
 * prefab if it was opened.
 */
using Libra;
using Libra.Unity.UI;
using UnityEngine.Events;


public class GachaPlayAlertView : DialogView {

	private UIGachaPlayAlert m_UIAlert;
	
	private GachaPlayData m_GachaPlayData;

	public GachaPlayAlertView(GachaPlayData data)
	{
		m_GachaPlayData = data;

	}

	protected override void OnShow() {
		m_UIAlert = UIRootPlayerScript.PlayOpenUI ("UI/Gacha/UIGachaPlayAlert",string.Empty).GetComponent<UIGachaPlayAlert>();
		m_UIAlert.Set(m_GachaPlayData);
		m_UIAlert.onTapConfirm = new UnityEngine.Events.UnityAction(HandlePositiveBtn);
		m_UIAlert.onTapCancel = new UnityEngine.Events.UnityAction(HandleNegativeBtn);
	}
	
	protected override void OnCancel() {
		if (m_UIAlert != null)
		{
			UIRootPlayerScript.PlayCloseUI(m_UIAlert.gameObject);
		}
	}
}
