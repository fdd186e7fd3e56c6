/*
 * Common dialog that opens the data-transfer settings UI and calls its SetData right after
 * opening, before the base class wires its buttons.
 */
using Libra;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

public class LogicDataTransformSettingDialog : LogicSystemCommonDialogView
{
    public UIDataTransformSettingDialog UIDiaolgSelf
    {
        get
        {
            // Casts the shared dialog field back to the settings type; valid once SetUIDialog has
            // run.
            return (UIDataTransformSettingDialog)(object)m_UIDialog;
        }
    }

    protected override void SetUIDialog()
    {
        m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/System/UIDataTransformSetting").GetComponent<UIDataTransformSettingDialog>();
        UIDiaolgSelf.SetData();
    }
}
