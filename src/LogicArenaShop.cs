/*
 * Controls the arena shop. OnCreate wires the view actions and listens for buy, fetch and refresh
 * responses. Each successful response replaces the player data, saves the shop locally and
 * rebuilds the goods list from the player's arena markets. Manual refresh and purchase first check
 * the arena score. A purchase opens a quantity dialog whose confirm sends the buy request for that
 * slot, and the buy response closes the dialog.
 */
using Libra.Unity;
using Libra.Unity.UI;
/// <summary>
/// 竞技场商店
/// </summary>
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using com.tellaren.legend.net.protocol;
using legend;

public class LogicArenaShop : LIBUnityUIObj<UIBaseShop>
{
    const int ArenaShopBuyItemResponseId = 1063;
    const int GetArenaMarketResponseId = 1086;
    const int RefreshArenaMarketResponseId = 1087;

    /// <summary>
    /// Holds the latest quantity dialog so BuyItemResponseListener can close it. A new one replaces
    /// it on every purchase tap.
    /// </summary>
    LogicBuyMultipleGoods logicBuyMultipleGoods;
    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Shop/UIShop");

        UIScript.onTapEsc = Finish;

        NetworkManager.GetHandler().RegisterResponseReceiver(ArenaShopBuyItemResponseId, BuyItemResponseListener);
        NetworkManager.GetHandler().RegisterResponseReceiver(GetArenaMarketResponseId, OnGetArenaMarket);

        NetworkManager.GetHandler().RegisterResponseReceiver(RefreshArenaMarketResponseId, OnRefreshShop);

        UIScript.onTapRefresh = () =>
        {
            // The refresh price comes from a formula fed with the next refresh number, which is
            // today's refresh count plus one. After 2 refreshes today, the formula receives 3.
            int refreshPrice = (int)g.formula.GFormula.runFormula(ConstantData.Frm_ArenaMarketRefreshPrice, new double[] { GameData.GetInstance().Player.daily.arenaMarketRefreshCount + 1 });
            // Uses <=, so a score exactly equal to the refresh price is refused. The purchase
            // check below allows an equal score.
            if (GameData.GetInstance().Player.arenaScore <= refreshPrice)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_20}"));
                return;
            }
            Debug.Log("手动刷新商品");
            NetworkManager.GetHandler().SendRequest(new RefreshArenaMarketRequest());
        };

        UIScript.onPurchaseGoods = (GoodsData goodsData) =>
        {
            if (GameData.GetInstance().Player.arenaScore < goodsData.price)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_20}"));
                return;
            }

            Debug.Log("购买 " + goodsData.goods.name);
            logicBuyMultipleGoods = new LogicBuyMultipleGoods(goodsData);
            // The handler ignores buyNum and gData. It sends only the captured goodsData slot,
            // with that slot's shopId looked up from the current markets list.
            logicBuyMultipleGoods.BuyGoodsHandle = (int buyNum, GoodsData gData) =>
            {
                List<PShop> marketList = GameData.GetInstance().Player.playerShop.arenaMarkets;
                // goodsData.position is the list index assigned in GetGoodsList. It therefore
                // matches arenaMarkets only while that list keeps the same order.
                NetworkManager.GetHandler().SendRequest(new ArenaShopBuyItemRequest(marketList[goodsData.position].shopId, goodsData.position));
            };
            LegendRoot.GetInstance().ActiveObj(logicBuyMultipleGoods);
        };

        UIScript.onAutoRrefresh = () =>
        {
            Debug.Log("自动刷新商品");
            NetworkManager.GetHandler().SendRequest(new GetArenaMarketRequest());
        };
        RefreshUI();
    }

    public void RefreshUI()
    {
        ShopData shopData = new ShopData(ShopData.ShopType.Arena, GetGoodsList(), new CountDownData(GameData.GetInstance().GetNextAutoRefreshArenaMarketTime()));
        UIScript.Refresh(shopData);

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(ArenaShopBuyItemResponseId, BuyItemResponseListener);
        NetworkManager.GetHandler().CancelResponseReceiver(GetArenaMarketResponseId, OnGetArenaMarket);

        NetworkManager.GetHandler().CancelResponseReceiver(RefreshArenaMarketResponseId, OnRefreshShop);
    }

    /// <summary>
    /// Returns an empty list when the player has no arena markets. Otherwise it returns one
    /// GoodsData per market entry, in order, each wrapping a single item taken from the arena
    /// market table row for that entry's shopId.
    /// </summary>
    List<GoodsData> GetGoodsList()
    {
        List<PShop> marketList = GameData.GetInstance().Player.playerShop.arenaMarkets;

        List<GoodsData> goodsList = new List<GoodsData>();

        if (marketList == null)
        {
            return goodsList;
        }
        for(int i = 0; i < marketList.Count; i++)
        {
            int surplusNum = marketList[i].surplusNum;
            Debug.Log("shopId:" + marketList[i].shopId + "surplusNum:" + marketList[i].surplusNum);

            g.txt.TXTFactory.TXTarenamarket txtarenaMarket = legend.battle.logic.ArenaShopReader.GetInstance().GetTable(marketList[i].shopId);
            BaseTxtItemData itemData = BaseTxtItemData.Create(txtarenaMarket.item_id, 1, false);
            // The slot index is narrowed to a byte, so it can only represent indexes 0 to 255.
            GoodsData goodsData = new GoodsData(GoodsData.GoodsType.Arena,
                txtarenaMarket.price,
                itemData, (byte)i, surplusNum);
            goodsList.Add(goodsData);

        }
        return goodsList;
    }

    void BuyItemResponseListener(LResponse response)
    {
        ArenaShopBuyItemResponse pResponse = response as ArenaShopBuyItemResponse;

        // isObsolete marks a rejected purchase. In that case the player data is left unchanged and
        // a fresh market fetch is sent; OnGetArenaMarket then redraws the shop.
        if (!pResponse.isObsolete)
        {
            GameData.GetInstance().PlayerReplace2(pResponse.Player);
            SaveShopDataLocal();
            RefreshUI();
        }
        else
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_28}"));
            //已经出现了购买错误，重新获取商店信息，刷新商店！
            NetworkManager.GetHandler().SendRequest(new GetArenaMarketRequest());
        }

        // Closes the quantity dialog whether or not the purchase succeeded, which relies on a
        // dialog having been opened in this screen.
        logicBuyMultipleGoods.Esc();
    }

    void OnGetArenaMarket(LResponse response)
    {
        GetArenaMarketResponse pResponse = response as GetArenaMarketResponse;
        GameData.GetInstance().PlayerReplace2(pResponse.Player);

        //需要保存商店
        SaveShopDataLocal();
        RefreshUI();
    }

    void OnRefreshShop(LResponse response)
    {
        RefreshArenaMarketResponse pResponse = response as RefreshArenaMarketResponse;
        GameData.GetInstance().PlayerReplace2(pResponse.Player);
        //更新商店
        SaveShopDataLocal();
        RefreshUI();
    }

    /// <summary>
    /// Stores the last market time under a pid-scoped key. The whole player shop is stored under
    /// "ArenaShop" with each element of pid appended in order, so every player gets a separate
    /// cache.
    /// </summary>
    void SaveShopDataLocal()
    {
        g.save.SaveDataByKeyValue.SetStringWithPid("ArenaShopTime", GameData.GetInstance().Player.daily.arenaMarketLastTime.ToString());

        string key = "ArenaShop";
        for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
        {
            key += GameData.GetInstance().Player.pid[i];
        }

        ProtocolDataLocalCacheUtil.Save(key, GameData.GetInstance().Player.playerShop);
    }
}
