/*
 * Shows a sell confirmation for one item. OnShow opens the dialog prefab, fills it with the item
 * passed to the constructor and wires its two buttons; OnCancel closes it.
 */
using UnityEngine;
using Libra;
using Libra.Unity.UI;

public class LogicSellItemDialog : DialogView
{
    private BaseTxtItemData m_ItemData;

    private UISellItemDialog m_UIDialog;

    public LogicSellItemDialog(BaseTxtItemData itemData)
    {
        this.m_ItemData = itemData;
    }

    protected override void OnShow()
    {
        this.m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/Bag/UISellItemDialog", string.Empty).GetComponent<UISellItemDialog>();
        this.m_UIDialog.Refresh(this.m_ItemData);
        this.m_UIDialog.onTapPositive = new UnityEngine.Events.UnityAction(this.HandlePositiveBtn);
        this.m_UIDialog.onTapNegative = new UnityEngine.Events.UnityAction(this.HandleNegativeBtn);
    }

    protected override void OnCancel()
    {
        // Skips closing when OnShow never ran and no dialog was opened.
        if (this.m_UIDialog != null)
        {
            UIRootPlayerScript.PlayCloseUI(this.m_UIDialog.gameObject);
        }
    }
}
