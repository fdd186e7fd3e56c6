/*
 * Controls the collection exchange-coin shop. On creation it listens for buy and fetch responses,
 * requests the current market, and draws the shop from the cached player data with the
 * refresh-time panel hidden. Purchases check the coin balance, open a quantity dialog and send a
 * buy request for the chosen slot. Each response replaces the player data and rebuilds the list.
 * Unlike the arena shop, nothing is saved locally and there is no manual refresh.
 */
using System;
using Libra.Unity;
using Libra.Unity.UI;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using com.tellaren.legend.net.protocol;
using legend;

//兑换币商店
public class LogicCollectionShop : LIBUnityUIObj<UIBaseShop>
{
    const int CollectionShopBuyItemResponseId = 1133;
    const int GetCollectionMarketResponseId = 1134;

    LogicBuyMultipleGoods logicBuyMultipleGoods;
    public int eventID;

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Shop/UIShop");

        UIScript.onTapEsc = Finish;

        NetworkManager.GetHandler().RegisterResponseReceiver(GetCollectionMarketResponseId, OnGetCollectionMarket);
        NetworkManager.GetHandler().RegisterResponseReceiver(CollectionShopBuyItemResponseId, BuyItemResponseListener);

        // The request is sent only after both receivers are registered, so its response is not
        // missed. Until it arrives, RefreshUI below shows whatever collection markets the player
        // data already holds.
        NetworkManager.GetHandler().SendRequest(new GetCollectionMarketRequest());

        UIScript.onPurchaseGoods = (GoodsData goodsData) =>
        {

            // A balance equal to the price is allowed. Only a lower balance shows the warning.
            if (GameData.GetInstance().collectionCoinNow < goodsData.price)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${37}"));
                return;
            }
            Debug.Log("购买 " + goodsData.goods.name);
            logicBuyMultipleGoods = new LogicBuyMultipleGoods(goodsData);
            // Only the slot and its shopId are sent; the chosen amount buyNum is not used.
            logicBuyMultipleGoods.BuyGoodsHandle = (int buyNum, GoodsData gData) =>
            {
                List<PShop> marketList = GameData.GetInstance().Player.playerShop.collectionMarkets;
                NetworkManager.GetHandler().SendRequest(new CollectionShopBuyItemRequest(marketList[goodsData.position].shopId, goodsData.position));
            };
            LegendRoot.GetInstance().ActiveObj(logicBuyMultipleGoods);
        };

        RefreshUI();
        UIScript.SetRefreshTimePanel(false);
    }

    public void RefreshUI()
    {
        // The countdown uses the arena market refresh time. Its panel is hidden right after the
        // first RefreshUI in OnCreate.
        ShopData shopData = new ShopData(ShopData.ShopType.Collection, GetGoodsList(), new CountDownData(GameData.GetInstance().GetNextAutoRefreshArenaMarketTime()));
        UIScript.Refresh(shopData);

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(CollectionShopBuyItemResponseId, BuyItemResponseListener);
        NetworkManager.GetHandler().CancelResponseReceiver(GetCollectionMarketResponseId, OnGetCollectionMarket);
    }

    List<GoodsData> GetGoodsList()
    {
        List<PShop> marketList = GameData.GetInstance().Player.playerShop.collectionMarkets;

        List<GoodsData> goodsList = new List<GoodsData>();

        if (marketList == null)
        {
            return goodsList;
        }
        Debug.Log(marketList.Count);
        for (int i = 0; i < marketList.Count; i++)
        {
            int surplusNum = marketList[i].surplusNum;
            Debug.Log("shopId:" + marketList[i].shopId + "surplusNum:" + marketList[i].surplusNum);

            g.txt.TXTFactory.TXTcollectionmarket txtarenaMarket = legend.battle.logic.CollectionMarketReader.GetInstance().GetTable(marketList[i].shopId);
            BaseTxtItemData itemData = BaseTxtItemData.Create(txtarenaMarket.item_id, 1, false);

            // The price field takes the row's need_item_num, which the purchase check compares
            // against collectionCoinNow.
            GoodsData goodsData = new GoodsData(GoodsData.GoodsType.Collection,
                txtarenaMarket.need_item_num,
                itemData,
                (byte)i,
                surplusNum);
            goodsList.Add(goodsData);
        }
        return goodsList;
    }

    //购买物品响应
    void BuyItemResponseListener(LResponse response)
    {
        CollectionShopBuyItemResponse pResponse = response as CollectionShopBuyItemResponse;
        // The response's player data is applied without an isObsolete check. The list is then
        // redrawn and the open quantity dialog closed.
        GameData.GetInstance().PlayerReplace2(pResponse.Player);
        RefreshUI();
        logicBuyMultipleGoods.Esc();
    }

    //获取收集兑换币（世界分享）商店
    void OnGetCollectionMarket(LResponse response)
    {
        GetCollectionMarketResponse pResponse = response as GetCollectionMarketResponse;
        GameData.GetInstance().PlayerReplace2(pResponse.Player);
        RefreshUI();
    }
}
