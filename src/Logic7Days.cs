/*
 * Controls the seven-day sign-in window. OnCreate loads the prefab, wires the close and claim
 * actions, starts the new-character handler, refreshes the view and listens for the award
 * response. The claim button sends the award request, and the response plays the check-in
 * animation for the player's current sign-in day. OnDestroy releases the handler and cancels the
 * listener.
 */
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using Libra;
using static g.txt.TXTFactory;
using legend.battle.logic;

public class Logic7Days : LIBUnityUIObj<UI7Days>
{
    const int SevenDayGetAwardResponseId = 1071;

    LegendIconDialogView.NewCharacterGetHandler m_GetHandler;
    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Shop/UI7Days");

        UIScript.onTapEsc = Finish;

        UIScript.onGetRewards = () => { NetworkManager.GetHandler().SendRequest(new SevenDayGetAwardRequest()); };

        m_GetHandler = new LegendIconDialogView.NewCharacterGetHandler();
        m_GetHandler.Start();

        UIScript.Refresh();
        NetworkManager.GetHandler().RegisterResponseReceiver(SevenDayGetAwardResponseId, OnGetReward);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        m_GetHandler.Destroy();
        NetworkManager.GetHandler().CancelResponseReceiver(SevenDayGetAwardResponseId, OnGetReward);
    }

    void OnGetReward(LResponse response)
    {
        UIScript.PlayChecking(GameData.GetInstance().Get7Day(), m_GetHandler);
    }
}    
