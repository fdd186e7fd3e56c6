/*
 * Runs the dungeon event shop: it builds the goods list from the event shop table and the player's
 * bought counts, shows it, and buys through the server. Choosing a good opens a quantity dialog.
 * Confirming there sends a buy request with the good's table id. The buy response replaces the
 * player data, rebuilds the list and closes that dialog. The buy handler is registered on create
 * and cancelled on destroy.
 */
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using g;
using g.txt;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity;
using Libra.Unity.UI;
using LitJson;
using Libra;
using com.tellaren.legend.net.protocol;
using UnityEngine.Events;
using legend.battle;
using legend.battle.logic;
using static g.txt.TXTFactory;
using g.save;
using g.utils;

public class LogicDungeonEventShop : LIBUnityUIObj<UIBaseShop>
{
    /// <summary>
    /// The quantity dialog for the most recently chosen good; the buy response closes it, and it is
    /// assigned before any request can be sent.
    /// </summary>
    private LogicBuyMultipleGoods logicBuyMultipleGoods;

    public LogicDungeonEventShop()
    {
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Shop/UIShop", string.Empty);
        UIScript.onTapEsc = this.Finish;
        NetworkManager.GetHandler().RegisterResponseReceiver((int)opcodekey.DUNGEON_EVENT_SHOP_BUYITEM, this.BuyItemResponseListener);
        UIScript.onPurchaseGoods = delegate(GoodsData goodsData) {
            this.logicBuyMultipleGoods = new LogicBuyMultipleGoods(goodsData);
            this.logicBuyMultipleGoods.BuyGoodsHandle = 
                delegate (int buyNum, GoodsData gData) {
                    NetworkManager.INetworkHandler nm = NetworkManager.GetHandler();
                    // The request uses buyID of the good chosen in the outer delegate, not the
                    // gData passed to the handler, and the amount is cast to short.
                    nm.SendRequest(new DungeonEventShopBuyItemRequest(goodsData.buyID, (short)buyNum));
                };
            LegendRoot.GetInstance().ActiveObj(this.logicBuyMultipleGoods);
        };
        // The refresh countdown panel is hidden for this shop.
        this.UIScript.SetRefreshTimePanel(false);
        this.RefreshUI();
    }

    public void RefreshUI()
    {
        ShopData data = new ShopData(ShopData.ShopType.DungeonEvent, GetGoodsList(), new CountDownData(GameData.GetInstance().GetNextAutoRefreshArenaMarketTime()));
        UIScript.Refresh(data);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver((int)opcodekey.DUNGEON_EVENT_SHOP_BUYITEM, this.BuyItemResponseListener);
    }

    private List<GoodsData> GetGoodsList()
    {
        Dictionary<int, short> goodsDic = GameData.GetInstance().Player.playerShop.eventMarkets;

        List<GoodsData> temp = new List<GoodsData>();
        Dictionary<int, TXTdungeonshop_event> tableDic = DungeonShopEventReader.GetInstance().GetTableDic();
        // Position of each shown good, counted in table order over the rows that pass the null
        // check.
        byte index = 0;
        foreach (var item in tableDic.Values)
        {
            BaseTxtItemData itemData = BaseTxtItemData.Create(item.item_id, 1, false);
            // Rows whose item cannot be created are skipped and take no index.
            if (null == itemData) continue;

            var stock = item.stock;
            if (item.stock == 0)//0代表无限
            {
                // Unlimited stock is shown as 999.
                stock = 999;
            }
            else
            {
                // The player's market counts hold how many of each good were bought.
                short bought;
                if (goodsDic.TryGetValue(item.id, out bought))
                {
                    // Remaining stock is the table stock minus the bought count, e.g. 10 minus 3
                    // bought leaves 7; with no record the full table stock is kept.
                    stock = (short)(item.stock - bought);
                }
            }
            GoodsData goodData = new GoodsData(GoodsData.GoodsType.DungeonEvent, item.price, itemData, index, stock);            
            goodData.buyID = item.id;
            index++;
            temp.Add(goodData);
        }
        return temp;
    }

    private void BuyItemResponseListener(LResponse response)
    {
        DungeonEventShopBuyItemResponse buyItemResponse = response as DungeonEventShopBuyItemResponse;
        // Player data is replaced before RefreshUI so the rebuilt list reads the new bought
        // counts.
        GameData.GetInstance().PlayerReplace2(buyItemResponse.Player);
        this.RefreshUI();
        logicBuyMultipleGoods.Esc();
    }

    private void OnGetEventMarket(LResponse response)
    {
        GetEventMarketResponse eventMarketResponse = response as GetEventMarketResponse;
        GameData.GetInstance().PlayerReplace2(eventMarketResponse.Player);
        this.RefreshUI();
    }
}
