/*
 * Dialog that shows a new character in the change-volunteer UI: OnShow opens the prefab, passes it
 * the character and routes its buttons to the base dialog handlers, and OnCancel closes it.
 */
using Libra;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

public class LegendChangeVolunteerDialog : DialogView
{
    private CharacterData newCharData;

    private UIChangeVolunteerDialog m_UIDialog;

    public LegendChangeVolunteerDialog(CharacterData newData)
    {
        newCharData = newData;
    }

    protected override void OnShow()
    {
        m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/System/UIChangeVolunteerDialog").GetComponent<UIChangeVolunteerDialog>();
        m_UIDialog.SetData(newCharData);
        m_UIDialog.onTapNegative = HandleNegativeBtn;
        m_UIDialog.onTapPositive = HandlePositiveBtn;
    }

    protected override void OnCancel()
    {
        // Covers a cancel that comes before OnShow has opened the UI.
        if (m_UIDialog != null)
        {
            UIRootPlayerScript.PlayCloseUI(m_UIDialog.gameObject);
        }
    }
}
