/*
 * Screen shown after data-transfer setup: Esc finishes it, and the two copy buttons put the given
 * UID or password text on the system clipboard.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

public class LogicDataTransformSetFinish : LIBUnityUIObj<UIDataTransformSetFinish>
{
    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/System/UIDataTransformSetFinish");
        UIScript.onTapEsc = Finish;
        UIScript.onTapCopyUID = delegate(string text)
        {
            CopyText(text);
        };
        UIScript.onTapCopyPwd = delegate(string text)
        {
            CopyText(text);
        };
    }

    public void CopyText(string text)
    {
        // Writes to the OS clipboard through Unity's GUIUtility.
        GUIUtility.systemCopyBuffer = text;
    }

    protected override bool GetPop()
    {
        return true;
    }
}
