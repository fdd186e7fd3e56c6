/*
 * Opens the infinity-key purchase screen only while GameData reports remaining purchases; with
 * none left, it shows a warning dialog that finishes the screen on any button. The purchase
 * handler sends BuyInfinityKeyRequest, and a response with id 1085 shows a confirmation and
 * finishes.
 */
using Libra;
using Libra.Unity;
using UnityEngine.Events;

using legend.battle.logic;

public class LogicBuyInfinityKey : Libra.Unity.UI.LIBUnityUIObj<UIBuyInfinityKey> {
    protected override void OnCreate() {
        base.OnCreate();

        if (GameData.GetInstance().GetRemainingPurchaseInfinityKeyTimes() > 0) {
            SetPrefab("UI/UIBuyInfinityKey");

            UIScript.onTapEsc = new UnityAction(Finish);
            // The gem check happens in the view's button listener, so this handler runs only once
            // the player can afford the cost.
            UIScript.onTapPurchase = new UnityAction(delegate {
                NetworkManager.GetHandler().SendRequest(new BuyInfinityKeyRequest());
            });

            UIScript.Refresh();
        } else {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_45}"),
                    delegate (AlertDialog alertDialog, byte whichButton, int dialogId) {
                        alertDialog.Cancel();
                        Finish();
                    });
        }

        // Registered in both branches and cancelled in OnDestroy, so a 1085 response arriving
        // while the screen is alive shows the dialog and ends it.
        NetworkManager.GetHandler().RegisterResponseReceiver(1085, OnMsg_BuyInfinityKey);
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1085, OnMsg_BuyInfinityKey);
    }

    protected override bool GetPop() {
        return true;
    }

    private void OnMsg_BuyInfinityKey(Libra.Unity.LResponse response) {
        LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_57}"),
            delegate(AlertDialog alertDialog, byte whichButton, int dialogId) {
                alertDialog.Cancel();
                Finish();
            });
    }
}
