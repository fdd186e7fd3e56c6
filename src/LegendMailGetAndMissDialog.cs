/*
 * Wraps the prefab that summarises a mail claim in a dialog. On show it opens the prefab, passes
 * it the mail list and routes its positive button to the base dialog handler. On cancel it closes
 * the prefab if it was opened.
 */
using Libra;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class LegendMailGetAndMissDialog : DialogView
{
    private UIMailGetAndMissDialog m_UIDialog;

    private List<MailData> m_MailList = new List<MailData>();

    public LegendMailGetAndMissDialog(List<MailData> mailList)
    {
        // Keeps the caller's list itself, so later changes the caller makes to it show through
        // here.
        this.m_MailList = mailList;
    }

    protected override void OnShow()
    {
        this.m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/MailBox/UIMailGetAndMissDialog", string.Empty).GetComponent<UIMailGetAndMissDialog>();
        this.m_UIDialog.SetData(this.m_MailList);
        this.m_UIDialog.onTapPositive = new UnityAction(base.HandlePositiveBtn);
    }

    protected override void OnCancel()
    {
        if (this.m_UIDialog != null)
        {
            UIRootPlayerScript.PlayCloseUI(this.m_UIDialog.gameObject);
        }
    }
}
