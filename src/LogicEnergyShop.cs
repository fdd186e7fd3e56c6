/*
 * Runs the energy market screen. The static energy market table is merged with the player's
 * per-item purchase counts to show what is left to buy. On opening, the screen draws from cached
 * data and requests the market from the server. A purchase sends the row's buy ID and the chosen
 * quantity. The market response and the buy response each replace the player data and redraw, and
 * the buy response also closes the quantity dialog.
 */
using System;
using System.Collections.Generic;
using legend.battle.logic;
using UnityEngine;
using Libra.Unity;
using UnityEngine.UI;
using Libra.Unity.UI;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;

public class LogicEnergyShop: LIBUnityUIObj<UIBaseShop>
{
    public int eventID;

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Shop/UIShop");
        UIScript.onTapEsc = Finish;
        NetworkManager.GetHandler().RegisterResponseReceiver(GameProtocol.GET_ENERGY_MARKET_RESPONSE, OnGetEnergyMarket);

        NetworkManager.GetHandler().RegisterResponseReceiver(GameProtocol.ENERGY_SHOP_BUY_ITEM_RESPONSE, BuyItemResponseListener);
        // The reply is handled by OnGetEnergyMarket, which redraws; RefreshUI below shows the
        // cached data until then.
        NetworkManager.GetHandler().SendRequest(new GetEnergyMarketRequest());
        UIScript.onPurchaseGoods = (GoodsData goodsData) =>
        {
            Debug.Log("购买 " + goodsData.goods.name);
            logicBuyMultipleGoods = new LogicBuyMultipleGoods(goodsData);
            logicBuyMultipleGoods.BuyGoodsHandle = delegate(int buyNum, GoodsData gData)
            {
                // Identifies the row by its market id and sends the quantity cast to short.
                NetworkManager.GetHandler().SendRequest(new EnergyShopBuyItemRequest(goodsData.buyID, (short)buyNum));
            };
            LegendRoot.GetInstance().ActiveObj(logicBuyMultipleGoods);
        };
        RefreshUI();

        // Hides the countdown panel, so the refresh time passed in ShopData is not shown here.
        UIScript.SetRefreshTimePanel(false);
    }

    public void RefreshUI()
    {
        ShopData shopData = new ShopData(ShopData.ShopType.Energy, GetGoodsList(), new CountDownData(GameData.GetInstance().GetNextAutoRefreshArenaMarketTime()));
        UIScript.Refresh(shopData);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(GameProtocol.ENERGY_SHOP_BUY_ITEM_RESPONSE, BuyItemResponseListener);

        NetworkManager.GetHandler().CancelResponseReceiver(GameProtocol.GET_ENERGY_MARKET_RESPONSE, OnGetEnergyMarket);

    }

    List<GoodsData> GetGoodsList()
    {
        // Maps a market row id to the number the player has already bought; an id with no key
        // means none bought.
        Dictionary<short, short> shopIds = GameData.GetInstance().Player.playerShop.energyMarkets;
        List<GoodsData> goodsDatas = new List<GoodsData>();
        Dictionary<int, TXTenergymarket> ids = EnergyMarketReader.GetInstance().GetEnergyMarketList();
        foreach (var item in ids.Values)
        {
            TXTbaseitem baseItem = legend.battle.logic.ItemReader.GetInstance().GetTable(item.item_id);
            short buyNum = 0;
            if (shopIds.ContainsKey(item.id))
            {
                buyNum = shopIds[item.id];
            }
            // Remaining count is the limit minus the amount bought, so a limit of 5 with 2 bought
            // leaves 3. A limit of -1 is treated as unlimited: the item quantity becomes 0 and the
            // remaining count is set to 100.
            int surplusNum = item.limit - buyNum;
            int surplus = surplusNum;
            if (item.limit == -1)
            {
                surplusNum = 0;
                surplus = 100;
            }
            BaseTxtItemData itemData = BaseTxtItemData.Create(item.item_id, (short)surplusNum, false);
            // The row id doubles as the goods position through a byte cast; buyID keeps the full
            // id for the purchase request.
            GoodsData goodsData = new GoodsData(GoodsData.GoodsType.Gem, item.price, itemData, (byte)item.id, (short)surplus);
            goodsData.buyID = item.id;
            // A sale window is set only when limit_start is present. limit_end is parsed whenever
            // the start is present, and Convert.ToDateTime throws a FormatException on text it
            // cannot parse.
            if (item.limit_start != string.Empty && item.limit_start != null)
            {
                goodsData.openTime = Convert.ToDateTime(item.limit_start, System.Globalization.CultureInfo.InvariantCulture);
                goodsData.closeTime = Convert.ToDateTime(item.limit_end, System.Globalization.CultureInfo.InvariantCulture);
            }
            // The limited-time first-purchase discount is applied only when both of its dates are
            // present; the daily discount price below is copied for every row.
            if (item.limited_time_first_discount_start != string.Empty && item.limited_time_first_discount_start != null
                && item.limited_time_first_discount_end != string.Empty && item.limited_time_first_discount_end != null)
            {
                goodsData.limitedDFDStartTime = Convert.ToDateTime(item.limited_time_first_discount_start, System.Globalization.CultureInfo.InvariantCulture);
                goodsData.limitedDFDEndTime = Convert.ToDateTime(item.limited_time_first_discount_end, System.Globalization.CultureInfo.InvariantCulture);
                goodsData.limitedTimeDailyFirstDiscountPrice = item.limited_time_first_discount_price;
            }
            goodsData.dailyFirstDiscountPrice = item.daily_first_discount_price;
            goodsDatas.Add(goodsData);
        }
        return goodsDatas;
    }

    LogicBuyMultipleGoods logicBuyMultipleGoods;

    private void BuyItemResponseListener(Libra.Unity.LResponse response)
    {
        EnergyShopBuyItemResponse resp = response as EnergyShopBuyItemResponse;
        GameData.GetInstance().PlayerReplace2(resp.Player);
        RefreshUI();
        // Closes the quantity dialog opened by the purchase callback.
        logicBuyMultipleGoods.Esc();

    }

    private void OnGetEnergyMarket(Libra.Unity.LResponse response)
    {
        GetEnergyMarketResponse resp = response as GetEnergyMarketResponse;
        GameData.GetInstance().PlayerReplace2(resp.Player);
        RefreshUI();
    }
}
