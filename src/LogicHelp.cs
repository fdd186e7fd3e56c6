/*
 * Loads the help prefab, binds Esc to Finish, then asks the view to fill itself.
 */
using Libra.Unity.UI;
using UnityEngine;

public class LogicHelp : LIBUnityUIObj<UIHelp>
{
    public LogicHelp() { }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/System/UIHelp");
        UIScript.onTapEsc = Finish;

        UIScript.Refresh();
    }
}
