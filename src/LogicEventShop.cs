/*
 * Runs an event market screen whose rows come from the event market table, filtered by the eventID
 * field and merged with the player's purchase counts. Rows that have an item_id become item goods
 * priced in gems or gold. Rows without one become gift goods. Purchases of item goods are checked
 * against the player's paid gems before the request is sent. The market fetch sent on opening and
 * each buy response both replace the player data and redraw.
 */
using System.Collections.Generic;
using System.Text;
using legend.battle.logic;
using UnityEngine;
using Libra.Unity;
using UnityEngine.UI;
using Libra.Unity.UI;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;

public class LogicEventShop: LIBUnityUIObj<UIBaseShop>
{
    /// <summary>
    /// Selects which table rows are shown. GetGoodsList keeps only rows whose event_id equals this
    /// value, and it runs during OnCreate, so the field is read from then on.
    /// </summary>
    public int eventID;
    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Shop/UIShop");
        UIScript.onTapEsc = Finish;
        NetworkManager.GetHandler().RegisterResponseReceiver(GameProtocol.GET_EVENT_MARKET_RESPONSE, OnGetEventMarket);

        NetworkManager.GetHandler().RegisterResponseReceiver(GameProtocol.EVENT_SHOP_BUY_ITEM_RESPONSE, BuyItemResponseListener);
        UIScript.onPurchaseGoods = (GoodsData goodsData) =>
        {
            logicBuyMultipleGoods = new LogicBuyMultipleGoods(goodsData);
            logicBuyMultipleGoods.BuyGoodsHandle = delegate(int buyNum, GoodsData gData)
            {
                // GetGoodsList sets isPayOnly on every item row but never on gift rows. For item
                // rows, the paid gem part of the price is compared with GameData.gempay. When that
                // balance is too low, a warning is shown, nothing is sent, and the dialog stays
                // open.
                if (goodsData.isPayOnly)
                {
                    if (GameData.GetInstance().gempay < goodsData.gemPay)
                    {
                        LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${90}"));
                    }
                    else
                    {
                        NetworkManager.GetHandler().SendRequest(new EventShopBuyItemRequest(goodsData.buyID, (short)buyNum));
                    }
                }
                else
                {
                    NetworkManager.GetHandler().SendRequest(new EventShopBuyItemRequest(goodsData.buyID, (short)buyNum));
                }
            };
            LegendRoot.GetInstance().ActiveObj(logicBuyMultipleGoods);
        };
        // OnGetEventMarket redraws once the reply arrives; RefreshUI below first shows the cached
        // player data.
        NetworkManager.GetHandler().SendRequest(new GetEventMarketRequest());

        UIScript.SetRefreshTimePanel(false);
        RefreshUI();
    }

    public void RefreshUI()
    {
        ShopData shopData = new ShopData(ShopData.ShopType.Event, GetGoodsList(), new CountDownData(GameData.GetInstance().GetNextAutoRefreshArenaMarketTime()));
        UIScript.Refresh(shopData);
    }



    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(GameProtocol.EVENT_SHOP_BUY_ITEM_RESPONSE, BuyItemResponseListener);
        NetworkManager.GetHandler().CancelResponseReceiver(GameProtocol.GET_EVENT_MARKET_RESPONSE, OnGetEventMarket);

    }

    List<GoodsData> GetGoodsList()
    {
        // Maps a market row id to the quantity already bought by the player.
        Dictionary<int, short> shopIds = GameData.GetInstance().Player.playerShop.eventMarkets;
        List<GoodsData> goodsDatas = new List<GoodsData>();
        Dictionary<int, TXTeventmarket> ids = EventMarketReader.GetInstance().GetMarketList();
        foreach (var item in ids.Values)
        {
            if (item.event_id == eventID)
            {
                short buyNum = 0;
                if (shopIds.ContainsKey(item.id))
                {
                    buyNum = shopIds[item.id];
                }
                // An amount of -1 marks the row as unlimited: the item quantity shown becomes 0
                // and the remaining count becomes 100. Otherwise an amount of 3 with 1 bought
                // leaves 2.
                int surplusNum = item.amount - buyNum;
                int surplus = surplusNum;
                if (item.amount == -1)
                {
                    surplusNum = 0;
                    surplus = 100;
                }
                if (item.item_id != 0)
                {
                    TXTbaseitem baseItem = legend.battle.logic.ItemReader.GetInstance().GetTable(item.item_id);


                    BaseTxtItemData itemData = BaseTxtItemData.Create(item.item_id, (short)surplusNum, false);
                    GoodsData.GoodsType type = GoodsData.GoodsType.Gem;
                    // The gem price is the free and paid parts added together, so gem 30 plus
                    // gem_pay 20 gives 50. A positive gold value replaces this with a gold price
                    // and ignores both gem fields.
                    int price = item.gem + item.gem_pay;
                    if (item.gold > 0)
                    {
                        type = GoodsData.GoodsType.Gold;
                        price = item.gold;
                    }
                    // list_id, cast to byte, sets the position. gemFree and gemPay keep the two
                    // gem parts for the purchase check.
                    GoodsData goodsData = new GoodsData(type, price, itemData, (byte)item.list_id, (short)surplus);
                    goodsData.isPayOnly = true;
                    goodsData.gemFree = item.gem;
                    goodsData.gemPay = item.gem_pay;
                    goodsData.buyID = item.id;
                    goodsDatas.Add(goodsData);
                }
                else
                {
                    // A row with item_id 0 is sold as a gift. Gift rows follow the same gem or
                    // gold pricing but do not get the paid-gem check.
                    TXTgift gift = GiftReader.GetInstance().GetTable(item.gift_id);

                    GiftData giftData = new GiftData(gift.gift_id);

                    GoodsData.GoodsType type = GoodsData.GoodsType.Gem;
                    int price = item.gem + item.gem_pay;
                    if (item.gold > 0)
                    {
                        type = GoodsData.GoodsType.Gold;
                        price = item.gold;
                    }
                    GoodsData goodsData = new GoodsData(type, price, giftData, (byte)item.list_id, (short)surplus);
                    goodsData.buyID = item.id;
                    goodsDatas.Add(goodsData);
                }



            }
        }
        return goodsDatas;
    }

    LogicBuyMultipleGoods logicBuyMultipleGoods;

    private void BuyItemResponseListener(Libra.Unity.LResponse response)
    {
        EventShopBuyItemResponse resp = response as EventShopBuyItemResponse;
        GameData.GetInstance().PlayerReplace2(resp.Player);
        RefreshUI();
        // Closes the quantity dialog opened by the purchase callback.
        logicBuyMultipleGoods.Esc();

    }

    private void OnGetEventMarket(Libra.Unity.LResponse response)
    {
        GetEventMarketResponse resp = response as GetEventMarketResponse;
        GameData.GetInstance().PlayerReplace2(resp.Player);
        RefreshUI();
    }
}
