/*
 * Opens the IAP shop screen with the purchase type given at construction, and turns each goods tap
 * into the matching purchase action. IAP goods pass their iap id to LegendRoot.DoIap. Gold goods
 * send an exchange request carrying the goods id. Function goods send a request chosen by supply
 * type. OnCreate registers one shared handler for seven response codes and OnDestroy cancels the
 * same seven, and each of those responses redraws the view with no arguments.
 */
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using com.tellaren.legend;

public class LogicIapShop : LIBUnityUIObj<UIIap>
{
    /// <summary>
    /// Used only by the first Refresh in OnCreate; redraws triggered by responses call Refresh
    /// without it.
    /// </summary>
    private IapGoodsData.PurchaseType m_StartIapType;

    public LogicIapShop(IapGoodsData.PurchaseType iapType)
    {
        m_StartIapType = iapType;
    }

    protected override void OnCreate()
    {
        base.OnCreate();

        SetPrefab("UI/Shop/UIIap");

        UIScript.onTapEsc = Finish;
        // Goods with a purchase type other than the three below send nothing.
        UIScript.onPurchaseGoods = goodsData =>
        {
            switch (goodsData.purchaseType)
            {
                case IapGoodsData.PurchaseType.IAP:
                    Debug.Log("purchase " + goodsData.iapid);
                    LegendRoot.GetInstance().DoIap(goodsData.iapid);
                    break;

                case IapGoodsData.PurchaseType.Gold:
                    NetworkManager.GetHandler().SendRequest(new GoldExchangeRequest(goodsData.id));
                    break;

                // Character and item grids are bought one slot per tap. Infinity, and any supply
                // type not listed, sends no request.
                case IapGoodsData.PurchaseType.Function:
                    switch (goodsData.supplyType)
                    {
                        case IapGoodsData.SupplyType.Ap:
                            NetworkManager.GetHandler().SendRequest(new BuyEnergyRequest());
                            break;

                        case IapGoodsData.SupplyType.Character:
                            NetworkManager.GetHandler().SendRequest(new BuyCharacterGridRequest(1));
                            break;

                        case IapGoodsData.SupplyType.Item:
                            NetworkManager.GetHandler().SendRequest(new BuyItemGridRequest(1));
                            break;

                        case IapGoodsData.SupplyType.Arena:
                            NetworkManager.GetHandler().SendRequest(new BuyArenaBattleTimesRequest());
                            break;

                        case IapGoodsData.SupplyType.Infinity:
                            break;
                    }

                    break;
            }
        };

        UIScript.Refresh(m_StartIapType);

        // Each code registered here is cancelled in OnDestroy with the same method group, so the
        // two lists have to be kept in step.
        NetworkManager.GetHandler().RegisterResponseReceiver(1062, OnUpdateFunction);
        NetworkManager.GetHandler().RegisterResponseReceiver(1019, OnUpdateFunction);
        NetworkManager.GetHandler().RegisterResponseReceiver(1020, OnUpdateFunction);
        NetworkManager.GetHandler().RegisterResponseReceiver(1016, OnUpdateFunction);
        NetworkManager.GetHandler().RegisterResponseReceiver(3, OnUpdateFunction);
        NetworkManager.GetHandler().RegisterResponseReceiver(1091, OnUpdateFunction);
        NetworkManager.GetHandler().RegisterResponseReceiver(2001, OnUpdateFunction);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        NetworkManager.GetHandler().CancelResponseReceiver(1062, OnUpdateFunction);
        NetworkManager.GetHandler().CancelResponseReceiver(1019, OnUpdateFunction);
        NetworkManager.GetHandler().CancelResponseReceiver(1020, OnUpdateFunction);
        NetworkManager.GetHandler().CancelResponseReceiver(1016, OnUpdateFunction);
        NetworkManager.GetHandler().CancelResponseReceiver(3, OnUpdateFunction);
        NetworkManager.GetHandler().CancelResponseReceiver(1091, OnUpdateFunction);
        NetworkManager.GetHandler().CancelResponseReceiver(2001, OnUpdateFunction);

        // Runs after the receivers are cancelled, so no response can refresh the view while it
        // closes.
        UIScript.PlayClose();
    }

    /// <summary>
    /// The response body is ignored; the view redraws from whatever state Refresh reads itself.
    /// </summary>
    private void OnUpdateFunction(LResponse response)
    {
        UIScript.Refresh();
    }
}
