/*
 * Dialog box that hands its text and completion callback to the base along with the tutorial
 * DialogBox prefab path.
 */
using UnityEngine;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine.Events;

public class LegendDialogBox : LIBUnityUIDialogObj
{
    public LegendDialogBox(string text, UnityAction onDialogOver)
        : base("UI/Tutorial/DialogBox", text, onDialogOver)
    {

    }
}
