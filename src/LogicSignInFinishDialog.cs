/*
 * Dialog that shows sign-in data. OnShow opens the prefab, fills it with the data given to the
 * constructor and binds the positive button to HandlePositiveBtn; OnCancel closes the view if it
 * was opened.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using legend.battle.logic;

public class LogicSignInFinishDialog : DialogView
{
    private UISignInFinishDialog m_UIDialog;
    private SignInData m_Data;

    public LogicSignInFinishDialog(SignInData data)
    {
        m_Data = data;
    }

    protected override void OnShow()
    {
        m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/Quest/UISignInFinishDialog").GetComponent<UISignInFinishDialog>();
        m_UIDialog.Refresh(m_Data);
        m_UIDialog.onTapPositive = HandlePositiveBtn;
    }

    protected override void OnCancel()
    {
        // m_UIDialog is assigned only in OnShow, so the check covers a cancel that happens before
        // the dialog was shown.
        if (m_UIDialog != null)
        {    
            UIRootPlayerScript.PlayCloseUI(m_UIDialog.gameObject);
        } 
    }
}
