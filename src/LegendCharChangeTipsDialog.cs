/*
 * Shows a dialog comparing an old and a new character record. OnShow opens the prefab, passes it
 * both records and wires its two buttons to HandleNegativeBtn and HandlePositiveBtn; OnCancel
 * closes the view.
 */
using UnityEngine;
using Libra;
using Libra.Unity.UI;

public partial class LegendCharChangeTipsDialog : DialogView
{
	private CharacterData oldCharData;
	private CharacterData newCharData;
	private UICharChangeTipsDialog m_UIDialog;

	public LegendCharChangeTipsDialog(CharacterData oldData, CharacterData newData)
	{
		oldCharData = oldData;
		newCharData = newData;
	}

	protected override void OnShow()
	{
		m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/Formation/UICharChangeTipsDialog", string.Empty).GetComponent<UICharChangeTipsDialog>();
		m_UIDialog.SetData(oldCharData, newCharData);
		m_UIDialog.onTapNegative = HandleNegativeBtn;
		m_UIDialog.onTapPositive = HandlePositiveBtn;
	}

	protected override void OnCancel()
	{
		// OnCancel can run before OnShow has created the view.
		if (m_UIDialog != null)
		{
			UIRootPlayerScript.PlayCloseUI(m_UIDialog.gameObject);
		}
	}
}
