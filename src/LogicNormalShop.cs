/*
 * Drives the normal item-market screen. Manual refresh, countdown expiry and purchase taps each
 * become a network request. Any of three response codes redraws the view from the shop data
 * GameData holds at that moment.
 */
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;

public class LogicNormalShop : LIBUnityUIObj<UIBaseShop>
{
    protected override void OnCreate()
    {
        base.OnCreate();

        SetPrefab("UI/Shop/UIShop");

        UIScript.onTapEsc = Finish;
        // A manual refresh sends UpdateItemMarketRequest. Countdown expiry below sends
        // GetItemMarketRequest instead.
        UIScript.onTapRefresh = () => { NetworkManager.GetHandler().SendRequest(new UpdateItemMarketRequest()); };
        UIScript.onPurchaseGoods = goodsData =>
        {
            NetworkManager.GetHandler().SendRequest(new BuyItemMarketRequest(goodsData));
        };
        UIScript.onAutoRrefresh = () => { NetworkManager.GetHandler().SendRequest(new GetItemMarketRequest()); };

        // The first draw uses whatever shop data GameData already holds, before any of the
        // responses below arrive.
        RefreshUI();

        NetworkManager.GetHandler().RegisterResponseReceiver(1059, OnMsg_UpdateItemMarket);
        NetworkManager.GetHandler().RegisterResponseReceiver(1060, OnMsg_UpdateItemMarket);
        NetworkManager.GetHandler().RegisterResponseReceiver(1061, OnMsg_UpdateItemMarket);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        NetworkManager.GetHandler().CancelResponseReceiver(1059, OnMsg_UpdateItemMarket);
        NetworkManager.GetHandler().CancelResponseReceiver(1060, OnMsg_UpdateItemMarket);
        NetworkManager.GetHandler().CancelResponseReceiver(1061, OnMsg_UpdateItemMarket);
    }

    private void OnMsg_UpdateItemMarket(LResponse response)
    {
        RefreshUI();
    }

    /// <summary>
    /// Fetches the shop data from GameData on every call rather than keeping a copy, so each redraw
    /// reflects its current contents.
    /// </summary>
    private void RefreshUI()
    {
        var shopData = GameData.GetInstance().GetNormalShopData();
        UIScript.Refresh(shopData);
    }
}
