/*
 * Controls the level-reward screen. OnCreate loads the prefab, wires the UI's close and receive
 * events and fills the list from the growth table. Receive taps send a level-reward request. Each
 * response with id 1070 refills the list, and OnDestroy stops listening for those responses.
 */
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using legend.battle.logic;

/// <summary>
/// レベル報酬Logic
/// </summary>
public class LogicLevelReward : LIBUnityUIObj<UILevelReward>
{
    protected override void OnCreate()
    {
        base.OnCreate();

        // The same method is removed in OnDestroy, so the listener lives exactly as long as this
        // screen.
        NetworkManager.GetHandler().RegisterResponseReceiver(1070, ReceiveRewardListener);
        SetPrefab("UI/Quest/UILevelReward");

        UIScript.onEscBtn = Finish;
        UIScript.receiveRewardEvent = SendReceiveRequest;
        // The list is built from the growth table dictionary. The response handler calls this
        // again to refresh it.
        UIScript.SetLevelRewardList(GrowthReader.GetInstance().GetTableDic());
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        NetworkManager.GetHandler().CancelResponseReceiver(1070, ReceiveRewardListener);
    }

    //Iconで貰うボタンが呼び出されたイベント
    private void SendReceiveRequest(g.txt.TXTFactory.TXTgrowth table){

        // The request carries only the level of the tapped row.
        NetworkManager.GetHandler().SendRequest(new GetLevelRewardRequest(table.level));
    }

    //レスポンス返ってくる
    private void ReceiveRewardListener(LResponse lResponse)
    {
        // The response's contents are not read. The list is simply rebuilt from the same table
        // dictionary.
        UIScript.SetLevelRewardList(GrowthReader.GetInstance().GetTableDic());
    }
}
