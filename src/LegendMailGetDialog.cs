/*
 * Shows the prefab that lists claimed mails as a dialog and closes it again on cancel. Unlike the
 * claim-summary variant, its positive button calls OnCancel directly, which closes the prefab.
 */
using Libra;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class LegendMailGetDialog : DialogView
{
    private UIMailGetDialog m_UIDialog;

    private List<MailData> m_MailList = new List<MailData>();

    public LegendMailGetDialog(List<MailData> mailList)
    {
        this.m_MailList = mailList;
    }

    protected override void OnShow()
    {
        // m_UIDialog is set only here, so OnCancel before OnShow closes nothing.
        this.m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/MailBox/UIMailGetDialog", string.Empty).GetComponent<UIMailGetDialog>();
        this.m_UIDialog.SetData(this.m_MailList);
        this.m_UIDialog.onTapPositive = new UnityAction(this.OnCancel);
    }

    protected override void OnCancel()
    {
        if (this.m_UIDialog != null)
        {
            UIRootPlayerScript.PlayCloseUI(this.m_UIDialog.gameObject);
        }
    }
}
