/*
 * Loads the rule prefab, binds Esc to Finish and refreshes the view.
 */
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;

public class LogicRule : LIBUnityUIObj<UIRule>
{
    public LogicRule() { }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/System/UIRule");
        UIScript.onTapEsc = Finish;
        UIScript.Refresh();
    }
}
