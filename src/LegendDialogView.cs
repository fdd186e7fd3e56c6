/*
 * Opens the alert dialog prefab when shown, fills it from the inherited dialog fields, routes its
 * button taps to the base handlers, and closes the prefab on cancel.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;

public class LegendDialogView : DialogView 
{
	private UILegendDialog m_UIDialog;

	protected override void OnShow()
	{
		m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/UIAlertDialog", string.Empty).GetComponent<UILegendDialog>();

		m_UIDialog.SetMsg(messageStr);

		if (!string.IsNullOrEmpty(positiveBtnName))
		{
			m_UIDialog.SetPositiveBtn(positiveBtnName);
		}
		
		// The negative button is visible exactly when a negative label exists; the label text
		// itself is not passed on.
		m_UIDialog.SetNegativeBtn(!string.IsNullOrEmpty(negativeBtnName));
		
		m_UIDialog.onTapPositive = HandlePositiveBtn;
		m_UIDialog.onTapNegative = HandleNegativeBtn;
	}

	protected override void OnCancel()
	{
		if (m_UIDialog != null) 
		{
			UIRootPlayerScript.PlayCloseUI(m_UIDialog.gameObject);	
		}
	}
}
