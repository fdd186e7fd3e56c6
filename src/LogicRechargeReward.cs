/*
 * Runs the cumulative recharge reward window. It loads the cost and purchase reward tables once at
 * creation, gives the UI whichever table matches the selected type, and sends claim requests.
 * Selecting type 1 shows the purchase list and any other type shows the cost list. Claiming with
 * type 2 sends a cost request and any other type sends a purchase request. Each claim response
 * redraws the matching list from the cached table.
 */
using System.Collections.Generic;
using legend.battle.logic;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;

public class LogicRechargeReward : LIBUnityUIObj<UIRechargeReward>
{
    /// <summary>
    /// Filled once in OnCreate from CumulativeCostReader and reused for every later redraw of the
    /// cost list.
    /// </summary>
    private Dictionary<int, g.txt.TXTFactory.TXTcumulativecost> costTableDic;
    private Dictionary<int, g.txt.TXTFactory.TXTcumulativepurchase> purchaseTableDic;

    void Start ()
    {
        
    }
	
	void Update ()
    {
		
	}

    protected override void OnCreate()
    {
        base.OnCreate();
        // The receivers are registered before the prefab loads and are cancelled in OnDestroy
        // before the base teardown.
        NetworkManager.GetHandler().RegisterResponseReceiver(
            (int)ProtocolOpCode.CUMULATIVE_COST_REWARD_RECEIVE_REQUEST, OnGetCumulativeCostReward);
        NetworkManager.GetHandler().RegisterResponseReceiver(
            (int)ProtocolOpCode.CUMULATIVE_PURCHASE_REWARD_RECEIVE_REQUEST, OnGetCumulativePurchaseReward);
        SetPrefab("UI/Quest/UIRechargeReward");
        UIScript.onEscBtn = Finish;
        UIScript.onReceiveReward = SendReceiveRequest;
        UIScript.onSelectType = SelectToggle;
        // Both tables are fetched before ToggleInit, so both dictionaries are set by the time the
        // UI initialises its toggles.
        GetPurchaseData();
        GetCostData();
        UIScript.ToggleInit();
    }

    protected override void OnDestroy()
    {
        NetworkManager.GetHandler().CancelResponseReceiver(
            (int)ProtocolOpCode.CUMULATIVE_COST_REWARD_RECEIVE_REQUEST, OnGetCumulativeCostReward);
        NetworkManager.GetHandler().CancelResponseReceiver(
            (int)ProtocolOpCode.CUMULATIVE_PURCHASE_REWARD_RECEIVE_REQUEST, OnGetCumulativePurchaseReward);
        base.OnDestroy();
    }

    private void GetCostData()
    {
        costTableDic = CumulativeCostReader.GetInstance().GetTableDic();
    }

    private void GetPurchaseData()
    {
        purchaseTableDic = CumulativePurchaseReader.GetInstance().GetTableDic();
    }

    /// <summary>
    /// The selection code uses 1 for purchase, while SendReceiveRequest uses 2 for cost; both treat
    /// any other value as the opposite type.
    /// </summary>
    private void SelectToggle(int type)
    {
        if (type == 1)
        {
            UIScript.SetPurchaseList(purchaseTableDic);
        }
        else
        {
            UIScript.SetCostRewardData(costTableDic);
        }
    }

    private void OnGetCumulativeCostReward(LResponse lResponse)
    {
        var serverResponse = lResponse as CumulativeCostRewardResponse;
        // Redraws the cost list from the table cached at creation after the server confirms a
        // claim.
        UIScript.SetCostRewardData(costTableDic);
    }

    private void OnGetCumulativePurchaseReward(LResponse lResponse)
    {
        var serverResponse = lResponse as CumulativePurchaseRewardResponse;
        UIScript.SetPurchaseList(purchaseTableDic);
    }

    /// <summary>
    /// For example, SendReceiveRequest(2, 5) sends a cost claim for id 5, and SendReceiveRequest(1,
    /// 5) sends a purchase claim for id 5.
    /// </summary>
    private void SendReceiveRequest(int type, int id)
    {
        if (type == 2)
        {
            NetworkManager.GetHandler().SendRequest(new CumulativeCostRewardReceiveRequest(id));
        }
        else
        {
            NetworkManager.GetHandler().SendRequest(new CumulativePurchaseRewardRequest(id));
        }
    }
}
