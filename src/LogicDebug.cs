/*
 * Opens the UIDebug prefab, closes it through Finish when its Esc button is tapped, and syncs its
 * toggles with the last stored choices.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;

public class LogicDebug : LIBUnityUIObj<UIDebug>
{
    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/UIDebug");
        UIScript.onTapEsc = Finish;

        UIScript.Refresh();
    }
}
