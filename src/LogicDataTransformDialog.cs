/*
 * Common dialog that opens the data-transfer UI prefab; its buttons are wired by
 * LogicSystemCommonDialogView.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

public class LogicDataTransformDialog : LogicSystemCommonDialogView
{
    protected override void SetUIDialog()
    {
        m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/System/UIDataTransformDialog").GetComponent<UILegendDialog>();
    }
}
