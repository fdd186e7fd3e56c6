/*
 * Runs the dungeon market screen, where goods are paid for with the player's dungeonScore, and
 * links the shop UI's refresh, purchase and auto-refresh callbacks to server requests. Three
 * response handlers (buy, manual refresh, market fetch) replace the player data, and two of them
 * always save the shop snapshot locally before redrawing; the buy handler does so only when the
 * purchase was accepted. OnCreate registers those handlers and OnDestroy cancels the same three
 * protocols. OnCreate also records the scene's fog settings before switching to a linear fog, and
 * OnDestroy writes the recorded values back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using legend.battle.logic;
using UnityEngine;
using Libra.Unity;
using UnityEngine.UI;
using Libra.Unity.UI;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;
using g.save;
using g.formula;

public class LogicDungeonShopNew: LIBUnityUIObj<UIBaseShop>
{
    /// <summary>
    /// The six fog fields hold the RenderSettings values as they were before this screen opened;
    /// OnCreate must fill them before it changes any fog setting, or OnDestroy would restore the
    /// shop's own fog.
    /// </summary>
    private bool fog;
    private Color fogColor;
    private float fogDensity;
    private float fogStartDistance;
    private float fogEndDistance;
    private FogMode fogMode;

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Shop/UIShop");
        UIScript.onTapEsc = Finish;
       
        // The three receivers stay registered until OnDestroy cancels them.
        NetworkManager.GetHandler().RegisterResponseReceiver(GameProtocol.BUY_DUNGEON_MARKET_GOODS_RESPONSE, BuyItemResponseListener);
        NetworkManager.GetHandler().RegisterResponseReceiver(GameProtocol.GET_DUNGEON_MARKET_RESPONSE, OnGetDungeonMarket);
        NetworkManager.GetHandler().RegisterResponseReceiver(GameProtocol.REFRESH_DUNGEON_MARKET_RESPONSE, RefreshShopListener);
        UIScript.onTapRefresh = () =>
        {
            // The cost passed to the formula is the refresh count plus one, which is the price of
            // the next refresh; after 2 refreshes today the formula receives 3. Because the test
            // is <=, a score exactly equal to that cost is also refused.
            if (GameData.GetInstance().Player.dungeonScore <= (int)GFormula.runFormula(ConstantData.Frm_DungeonRefreshShopPrice,GameData.GetInstance().Player.daily.dungeonMarketRefreshCount+1))
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_29}"));
            }
            else
            {
                Debug.Log("手动刷新商品");
                // The answer arrives in RefreshShopListener.
                NetworkManager.GetHandler().SendRequest(new RefreshDungeonMarketRequest());
            }
        };
        UIScript.onPurchaseGoods = (GoodsData goodsData) =>
        {
            // Here a score equal to the price is enough, because only a strictly lower score is
            // refused.
            if (GameData.GetInstance().Player.dungeonScore < goodsData.price)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_29}"));
            }
            else
            {
                Debug.Log("购买 " + goodsData.goods.name);
                // Kept in a field so BuyItemResponseListener can close this quantity dialog once
                // the server answers.
                logicBuyMultipleGoods = new LogicBuyMultipleGoods(goodsData);
                // The chosen quantity is not sent. The request carries the shop id found at
                // goodsData.position in the current dungeonMarkets list. That position is the list
                // index given out by GetGoodsList, so the lookup depends on the list still
                // matching the one on screen.
                logicBuyMultipleGoods.BuyGoodsHandle = delegate(int buyNum, GoodsData gData)
                {
                    List<PShop> pshops = GameData.GetInstance().Player.playerShop.dungeonMarkets;
                    Debug.LogError(pshops[goodsData.position].shopId + "  " + goodsData.position);
                    NetworkManager.GetHandler().SendRequest(new BuyDungeonMarketGoodsRequest(pshops[goodsData.position].shopId, goodsData.position));
                };
                LegendRoot.GetInstance().ActiveObj(logicBuyMultipleGoods);
            }
        };
        // Asks the server for the current market; OnGetDungeonMarket handles the reply.
        UIScript.onAutoRrefresh = () =>
        {
            Debug.Log("自动刷新商品");
            NetworkManager.GetHandler().SendRequest(new GetDungeonMarketRequest());
        };
        // Draws from the player data already in memory, before any response has arrived.
        RefreshUI();
        fog = RenderSettings.fog;
        fogColor = RenderSettings.fogColor;
        fogDensity = RenderSettings.fogDensity;
        fogStartDistance = RenderSettings.fogStartDistance;
        fogEndDistance = RenderSettings.fogEndDistance;
        fogMode = RenderSettings.fogMode;
        // Fog distances scale with screen height relative to 640; at a height of 1080 the factor
        // is 1.6875, giving a start of 33.75 and an end of 207.5625.
        float scalx = Screen.height / 640.0f;
        RenderSettings.fog = true;
        RenderSettings.fogColor = new Color(107.0f / 255, 79.0f / 255.0f, 103.0f / 255.0f);
        // Density is set back to its recorded value, so it stays as it was; linear fog is driven
        // by the start and end distances.
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = 20 * scalx;
        RenderSettings.fogEndDistance = 123 * scalx;
        RenderSettings.fogMode = FogMode.Linear;
    }

    public void RefreshUI()
    {
        // Each redraw rebuilds the whole goods list from the player's dungeonMarkets and attaches
        // a countdown to the next automatic market refresh.
        ShopData shopData = new ShopData(ShopData.ShopType.Dungeon, GetGoodsList(), new CountDownData(GameData.GetInstance().GetNextAutoRefreshDungeonMarketTime()));
        UIScript.Refresh(shopData);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(GameProtocol.BUY_DUNGEON_MARKET_GOODS_RESPONSE, BuyItemResponseListener);
        NetworkManager.GetHandler().CancelResponseReceiver(GameProtocol.REFRESH_DUNGEON_MARKET_RESPONSE, RefreshShopListener);
        NetworkManager.GetHandler().CancelResponseReceiver(GameProtocol.GET_DUNGEON_MARKET_RESPONSE, OnGetDungeonMarket);
        RenderSettings.fog = fog;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.fogEndDistance = fogEndDistance;
        RenderSettings.fogMode = fogMode;

    }

    /// <summary>
    /// Turns each PShop entry into a GoodsData with the price and item from the dungeon shop table.
    /// A null market list gives an empty list. The loop index becomes the goods position through a
    /// byte cast, so indices above 255 wrap.
    /// </summary>
    List<GoodsData> GetGoodsList()
    {
        List<PShop> shopIds = GameData.GetInstance().Player.playerShop.dungeonMarkets;
        List<GoodsData> goodsDatas = new List<GoodsData>();
        if (shopIds == null)
        {
            return goodsDatas;
        }
        Debug.Log(shopIds.Count);
        for (int i = 0; i < shopIds.Count; i++)
        {
            int surplusNum = shopIds[i].surplusNum;
            Debug.Log("shopId:" + shopIds[i].shopId + "surplusNum:" + shopIds[i].surplusNum);
            TXTdungeonshop txtShop = DungeonShopReader.GetInstance().GetTable(shopIds[i].shopId);
            // Every dungeon entry is shown as a single unit of its item.
            BaseTxtItemData itemData = BaseTxtItemData.Create(txtShop.item_id, 1, false);

            GoodsData goodsData = new GoodsData(GoodsData.GoodsType.Dungon, txtShop.price, itemData, (byte)i, surplusNum);
            goodsDatas.Add(goodsData);
        }
        return goodsDatas;
    }

    private void BuyItemResponseListener(Libra.Unity.LResponse response)
    {
        BuyDungeonMarketGoodsResponse resp = response as BuyDungeonMarketGoodsResponse;
        Debug.Log("old:" + GameData.GetInstance().Player.dungeonScore);
        // When the purchase is not marked obsolete, the server's player replaces the local one and
        // is persisted. Otherwise a warning is shown and the market is fetched again, so the list
        // matches the server.
        if (resp.isObsolete == false)
        {
            GameData.GetInstance().PlayerReplace2(resp.Player);
            Debug.Log(resp.Player.dungeonScore);
            List<PShop> shopIds = GameData.GetInstance().Player.playerShop.dungeonMarkets;
            for (int i = 0; i < shopIds.Count; i++)
            {
                int surplusNum = shopIds[i].surplusNum;
                Debug.Log("shopId:" + shopIds[i].shopId + "surplusNum:" + shopIds[i].surplusNum);

            }
            RefreshUI();

            // The last market time and the playerShop snapshot are saved locally. The cache key is
            // "DungeonShop" followed by every element of pid appended in order; the same key is
            // built in the refresh and fetch handlers.
            SaveDataByKeyValue.SetStringWithPid("DungeonShopTime", GameData.GetInstance().Player.daily.dungeonMarketLastTime.ToString());
            string uidstr = string.Empty;
            for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
            {
                uidstr += GameData.GetInstance().Player.pid[i];
            }
            ProtocolDataLocalCacheUtil.Save("DungeonShop" + uidstr, GameData.GetInstance().Player.playerShop);
            RefreshUI();
        }
        else
        {

            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_28}"));
            // OnGetDungeonMarket handles the reply, redraws the list and saves it.
            NetworkManager.GetHandler().SendRequest(new GetDungeonMarketRequest());
        }


        // Closes the quantity dialog on both branches. It relies on the purchase callback having
        // set logicBuyMultipleGoods.
        logicBuyMultipleGoods.Esc();
    }


    /// <summary>
    /// Takes the refreshed market and the new daily refresh count from the response with no
    /// obsolete check, then saves and redraws the same way as a successful purchase.
    /// </summary>
    private void RefreshShopListener(Libra.Unity.LResponse lResponse)
    {
        RefreshDungeonMarketResponse resp = lResponse as RefreshDungeonMarketResponse;
        GameData.GetInstance().PlayerReplace2(resp.Player);
        Debug.LogError("refresh count:" + GameData.GetInstance().Player.daily.dungeonMarketRefreshCount);
        SaveDataByKeyValue.SetStringWithPid("DungeonShopTime", GameData.GetInstance().Player.daily.dungeonMarketLastTime.ToString());
        string uidstr = string.Empty;
        for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
        {
            uidstr += GameData.GetInstance().Player.pid[i];
        }
        ProtocolDataLocalCacheUtil.Save("DungeonShop" + uidstr, GameData.GetInstance().Player.playerShop);
        RefreshUI();
    }

    /// <summary>
    /// The quantity dialog opened by the latest purchase tap.
    /// </summary>
    LogicBuyMultipleGoods logicBuyMultipleGoods;

    /// <summary>
    /// Handles both auto-refresh replies and the refetch after an obsolete purchase: it replaces
    /// the player data, saves the time and the shop cache, then redraws.
    /// </summary>
    private void OnGetDungeonMarket(LResponse lResponse)
    {
        GetDungeonMarketResponse response = lResponse as GetDungeonMarketResponse;
        Debug.LogError(response.Player.playerShop.dungeonMarkets.Count);
        GameData.GetInstance().PlayerReplace2(response.Player);
        SaveDataByKeyValue.SetStringWithPid("DungeonShopTime", GameData.GetInstance().Player.daily.dungeonMarketLastTime.ToString());
        string uidstr = string.Empty;
        for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
        {
            uidstr += GameData.GetInstance().Player.pid[i];
        }
        ProtocolDataLocalCacheUtil.Save("DungeonShop" + uidstr, GameData.GetInstance().Player.playerShop);
        RefreshUI();
    }


}
