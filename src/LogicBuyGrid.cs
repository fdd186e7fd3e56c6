/*
 * Offers to enlarge the character grid or the item grid. On creation it compares the current grid
 * total with the next total; when they are equal, no larger size exists, so only a warning dialog
 * is shown and the screen finishes on any button. Otherwise the UIBuyGrid prefab is loaded, and
 * its OK handler sends the buy request for the chosen type. Responses 1019 and 1020 both go to
 * OnMsg_Buy, which plays a sound, confirms and finishes.
 */
using Libra;
using Libra.Unity;
using UnityEngine.Events;

using legend.battle.logic;

public class LogicBuyGrid : Libra.Unity.UI.LIBUnityUIObj<UIBuyGrid> {
    private LogicLackGrid.GridType m_GridType;

    public LogicBuyGrid(LogicLackGrid.GridType gridType) {
        m_GridType = gridType;
    }

    protected override void OnCreate() {
        base.OnCreate();
        bool isFull = false;
        string popString = string.Empty;
        switch(m_GridType) {
            case LogicLackGrid.GridType.Character:
                isFull = GameData.GetInstance().GetCharacterGridTotal() == GameData.GetInstance().GetNextCharacterGridTotal();
                popString = LocalizationManager.GetInstance().GetString("${UI_WARNING_58}");
                break;
            case LogicLackGrid.GridType.Item:
            // Item and Equipment share one item grid, so both compare and buy the same totals.
            case LogicLackGrid.GridType.Equipment:
                isFull = GameData.GetInstance().GetItemGridTotal() == GameData.GetInstance().GetNextItemGridTotal();
                popString = LocalizationManager.GetInstance().GetString("${UI_WARNING_59}");
                break;
        }
        if (isFull) {
            LegendRoot.GetInstance().PopConfirmDialog(popString, delegate(AlertDialog alertDialog, byte whichButton, int dialogId) {
                alertDialog.Cancel();
                Finish();
            });
        } else {
            SetPrefab("UI/UIBuyGrid");
            UIScript.onTapEsc = new UnityAction(Finish);
            UIScript.onTapOk = new UnityAction(delegate {
                switch(m_GridType) {
                    case LogicLackGrid.GridType.Character:
                        NetworkManager.GetHandler().SendRequest(new BuyCharacterGridRequest(1));
                        break;
                    case LogicLackGrid.GridType.Item:
                    case LogicLackGrid.GridType.Equipment:
                        NetworkManager.GetHandler().SendRequest(new BuyItemGridRequest(1));
                        break;
                }
            });
            // Refresh also stores the price that the view's own OK check compares with the gem
            // count before onTapOk runs.
            UIScript.Refresh(m_GridType);
        }
        

        // Both receivers are registered in either branch and are cancelled in OnDestroy.
        NetworkManager.GetHandler().RegisterResponseReceiver(1019, OnMsg_Buy);
        NetworkManager.GetHandler().RegisterResponseReceiver(1020, OnMsg_Buy);
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1019, OnMsg_Buy);
        NetworkManager.GetHandler().CancelResponseReceiver(1020, OnMsg_Buy);
    }

    protected override bool GetPop() {
        return true;
    }

    /// <summary>
    /// Either response id leads here, so a character purchase and an item purchase end the same
    /// way: sound, success dialog, then Finish once the dialog is dismissed.
    /// </summary>
    private void OnMsg_Buy(Libra.Unity.LResponse response) {
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME28");
        LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_57}"), 
            delegate(AlertDialog alertDialog, byte whichButton, int dialogId) {
                alertDialog.Cancel();
                Finish();
            });
    }
}
