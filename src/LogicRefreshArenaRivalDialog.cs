/*
 * Confirmation dialog that opens its UI prefab with the message given to the constructor, wires
 * the positive and negative buttons, and closes the UI on cancel.
 */
using Libra;

using Libra.Unity.UI;



public class LogicRefreshArenaRivalDialog : DialogView 

{

	UIRefreshArenaRivalDialog m_UIDialog;

	int m_Price;

	string m_Str;



	public LogicRefreshArenaRivalDialog (string str)

	{

		this.m_Str = str;

	}



	protected override void OnShow()

	{

		this.m_UIDialog = UIRootPlayerScript.PlayOpenUI ("UI/Arena/UIRefreshArenaRivalDialog", string.Empty).GetComponent<UIRefreshArenaRivalDialog>();

		this.m_UIDialog.SetMsg (this.m_Str);

		this.m_UIDialog.onTapPositive = HandlePositiveBtn;

		this.m_UIDialog.onTapNegative = HandleNegativeBtn;

	}



	protected override void OnCancel()

	{

		// Guards the close so cancelling before OnShow has opened the UI does nothing.
		if (this.m_UIDialog != null) {

			UIRootPlayerScript.PlayCloseUI (this.m_UIDialog.gameObject);

		}

	}

}
