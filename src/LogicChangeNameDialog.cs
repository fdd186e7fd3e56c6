/*
 * Common dialog that opens the change-name UI and exposes the name typed into it through the name
 * property.
 */
using Libra;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

public class LogicChangeNameDialog : LogicSystemCommonDialogView
{
    public string name
    {
        get
        {
            // Valid only after SetUIDialog has assigned m_UIDialog during OnShow.
            return ((UIChangeNameDialog)(object)m_UIDialog).nameInputed;
        }
    }

    protected override void SetUIDialog()
    {
        m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/System/UIChangeNameDialog").GetComponent<UIChangeNameDialog>();
    }
}
