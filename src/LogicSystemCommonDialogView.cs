/*
 * Base class for the system dialogs. OnShow has the subclass open its UI into m_UIDialog, then
 * routes the positive button to the dialog's handler. The negative button is routed too unless
 * isNeedNegativeBtn is cleared. OnCancel closes the UI.
 */
using Libra;
using Libra.Unity.UI;

public class LogicSystemCommonDialogView : DialogView
{
    protected UILegendDialog m_UIDialog;

    protected bool isNeedNegativeBtn = true;

    protected override void OnShow()
    {
        // SetUIDialog must assign m_UIDialog, because the next line uses it.
        SetUIDialog();
        m_UIDialog.onTapPositive = HandlePositiveBtn;
        if (isNeedNegativeBtn)
        {
            m_UIDialog.onTapNegative = HandleNegativeBtn;
        }
    }

    protected override void OnCancel()
    {
        if (m_UIDialog != null)
        {
            UIRootPlayerScript.PlayCloseUI(m_UIDialog.gameObject);
        }
    }

    /// <summary>
    /// Does nothing by default; subclasses override it to open their prefab.
    /// </summary>
    protected virtual void SetUIDialog()
    {
    }
}
