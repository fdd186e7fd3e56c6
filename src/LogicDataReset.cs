/*
 * Runs the data-reset screen. The second confirm button works only when the confirm tick is set;
 * it opens a confirmation whose button 1 sends a DataResetRequest. The server's response with code
 * 1110 shows a restart dialog, and closing that dialog finishes this screen and calls
 * ExitPlayerInfo. The response receiver is registered in OnCreate and cancelled in OnDestroy.
 */
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class LogicDataReset : LIBUnityUIObj<UIDataReset>
{
    /// <summary>
    /// Must be set by the owner before a reset completes; OnRestartBtn invokes it after Finish.
    /// </summary>
    public UnityAction ExitPlayerInfo;

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/System/UIDataReset");
        UIScript.onTapEsc = delegate
        {
            LegendRoot.GetInstance().StartCoroutine(WaitForAnimation());
        };
        UIScript.onTapSecondConfirm = delegate
        {
            if (UIScript.IsTickConfirm())
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_SYS_65}"), OnDataResetBtn);
            }
        };
        UIScript.OpenFirstPanel();
        // The same handler must be cancelled in OnDestroy so no response reaches a finished
        // screen.
        NetworkManager.GetHandler().RegisterResponseReceiver(1110, OnMsg_DateResetSuccess);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1110, OnMsg_DateResetSuccess);
    }

    private void OnDataResetBtn(AlertDialog alertDialog, byte whichButton, int dialogId)
    {
        alertDialog.Cancel();
        if (whichButton == 1)
        {
            NetworkManager.GetHandler().SendRequest(new DataResetRequest());
        }
    }

    /// <summary>
    /// Any button on the restart dialog finishes this screen and exits player info.
    /// </summary>
    private void OnRestartBtn(AlertDialog alertDialog, byte whichButton, int dialogId)
    {
        alertDialog.Cancel();
        Finish();
        ExitPlayerInfo();
    }

    protected override bool GetPop()
    {
        return true;
    }

    /// <summary>
    /// Closes the panel, then calls Finish 0.3 seconds later.
    /// </summary>
    private IEnumerator WaitForAnimation()
    {
        UIScript.ClosePanel();
        yield return new WaitForSeconds(0.3f);
        Finish();
    }

    private void OnMsg_DateResetSuccess(LResponse response)
    {
        LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_SYS_66}"), OnRestartBtn, -1, LocalizationManager.GetInstance().GetString("${UI_SYS_5}"));
    }
}
