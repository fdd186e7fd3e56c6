/*
 * Runs a shop of account services built from the supply table: energy, extra character and item
 * slots, arena battles and infinity keys. Each service is priced through GameData getters.
 * Character and item slots are also capped by how many slots can still be added. Buying one sends
 * the request for its supply type. The infinity key reply replaces the player data. The other
 * service replies, and any data-change notice, only trigger a redraw and close the open quantity
 * dialog.
 */
using System.Collections.Generic;
using System.Text;
using com.tellaren.legend.net.protocol;
using legend.battle.logic;
using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;
using static g.txt.TXTFactory;
using g.formula;

public class LogicFunctionShop:LIBUnityUIObj<UIBaseShop>
{
    /// <summary>
    /// The quantity dialog opened by the latest purchase; null until the first tap.
    /// </summary>
    LogicBuyMultipleGoods logicBuyMultipleGoods;
    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Shop/UIShop");
        UIScript.onTapEsc = Finish;
        UIScript.onPurchaseGoods = (GoodsData goodsData) =>
        {
            logicBuyMultipleGoods = new LogicBuyMultipleGoods(goodsData);
            logicBuyMultipleGoods.BuyGoodsHandle = delegate(int buyNum, GoodsData gData)
            {
                // Only character and item slot purchases send the chosen quantity. Energy, arena
                // and infinity requests carry no count, and supply types not listed here send
                // nothing.
                switch (gData.supplyGoods.supplyType)
                {
                    case GoodsData.SupplyType.Ap:
                        NetworkManager.GetHandler().SendRequest(new BuyEnergyRequest());
                        break;
                    case GoodsData.SupplyType.Character:
                        NetworkManager.GetHandler().SendRequest(new BuyCharacterGridRequest(buyNum));
                        break;
                    case GoodsData.SupplyType.Item:
                        NetworkManager.GetHandler().SendRequest(new BuyItemGridRequest(buyNum));
                        break;
                    case GoodsData.SupplyType.Arena:
                        NetworkManager.GetHandler().SendRequest(new BuyArenaBattleTimesRequest());
                        break;
                    case GoodsData.SupplyType.Infinity:
                        NetworkManager.GetHandler().SendRequest(new BuyInfinityKeyRequest());
                        break;

                }
                
            };
            LegendRoot.GetInstance().ActiveObj(logicBuyMultipleGoods);

        };
       
        // Only the infinity key reply has its own handler, which replaces the player data from the
        // response.
        NetworkManager.GetHandler().RegisterResponseReceiver(GameProtocol.BUY_INFINITY_RESPONSE,BuyInfinityKeyListener);

        //监听协议
        NetworkManager.GetHandler().RegisterResponseReceiver((int)GameProtocol.BUY_ARENA_BATTLE_TIME_RESPONSE, OnUpdateFunction);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)GameProtocol.BUY_ITEM_GRID_RESPONSE, OnUpdateFunction);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)GameProtocol.BUY_CHARACTER_GRID_RESPONSE, OnUpdateFunction);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)GameProtocol.BUY_ENERGY_RESPONSE, OnUpdateFunction);
        // Data-change notices use the same handler, so any such notice redraws the shop and closes
        // an open quantity dialog.
        NetworkManager.GetHandler().RegisterResponseReceiver((int)GameProtocol.NOTIFY_DATA_CHANGE, OnUpdateFunction);
        RefreshUI();
        UIScript.SetRefreshTimePanel(false);
    }
    public void BuyInfinityKeyListener(LResponse lResponse) {
        BuyInfinityKeyResponse response = lResponse as BuyInfinityKeyResponse;
        GameData.GetInstance().PlayerReplace2(response.Player);
        RefreshUI();
        // Closes the dialog opened when the infinity key purchase was made.
        logicBuyMultipleGoods.Esc();
    }

    void OnUpdateFunction(LResponse response)
    {
        RefreshUI();
        // The check is needed because a data-change notice can arrive before any purchase has
        // opened a dialog.
        if (logicBuyMultipleGoods != null)
        {
            logicBuyMultipleGoods.Esc();
        }
    }

    public void RefreshUI()
    {
        // Redraws as an Energy shop type with a countdown; SetRefreshTimePanel(false) in OnCreate
        // keeps that countdown hidden.
        ShopData shopData = new ShopData(ShopData.ShopType.Energy, GetGoodsList(), new CountDownData(GameData.GetInstance().GetNextAutoRefreshArenaMarketTime()));
        UIScript.Refresh(shopData);
    }

    protected override void OnDestroy()
    {
         base.OnDestroy();
       
        NetworkManager.GetHandler().CancelResponseReceiver(GameProtocol.BUY_INFINITY_RESPONSE, BuyInfinityKeyListener);
         //销毁监听
         NetworkManager.GetHandler().CancelResponseReceiver((int)GameProtocol.BUY_ARENA_BATTLE_TIME_RESPONSE, OnUpdateFunction);
         NetworkManager.GetHandler().CancelResponseReceiver((int)GameProtocol.BUY_ITEM_GRID_RESPONSE, OnUpdateFunction);
         NetworkManager.GetHandler().CancelResponseReceiver((int)GameProtocol.BUY_CHARACTER_GRID_RESPONSE, OnUpdateFunction);
         NetworkManager.GetHandler().CancelResponseReceiver((int)GameProtocol.BUY_ENERGY_RESPONSE, OnUpdateFunction);
         NetworkManager.GetHandler().CancelResponseReceiver((int)GameProtocol.NOTIFY_DATA_CHANGE, OnUpdateFunction);
    }

    List<GoodsData> GetGoodsList()
    {
        List<GoodsData> goodsDatas = new List<GoodsData>();
        // Builds one goods entry for each supply row, in the order the reader enumerates them.
        foreach (TXTsupply txtSupply in SupplyReader.GetInstance())
        {
            goodsDatas.Add(GetGoodsData(txtSupply));
        }
        return goodsDatas;
    }


    public GoodsData GetGoodsData(TXTsupply txtSupply)
    {
        GoodsData.SupplyData supplyData = new GoodsData.SupplyData();
        supplyData.id = txtSupply.id;
        // The numeric supply_type in the table selects both the price source and the request that
        // is later sent.
        GoodsData.SupplyType supplyType = (GoodsData.SupplyType)txtSupply.supply_type;
        supplyData.desc = LocalizationManager.GetInstance().GetString(txtSupply.desc);
        supplyData.supplyType =supplyType;
        supplyData.goodsIconSpriteName = txtSupply.icon;
        // Types other than character and item slots allow buying one at a time.
        int maxbuyNum =1;
        switch (supplyType)
        {
            case GoodsData.SupplyType.Ap:
                supplyData.price = GameData.GetInstance().GetPurchaseEnergyCost();
                break;
            case GoodsData.SupplyType.Character:
                supplyData.price = GameData.GetInstance().GetBuyCharacterGridPrice();
                // Slots still purchasable equals (maximum minus slots already added minus the base
                // amount) divided by the step size, using integer division. With a maximum of 200,
                // 40 added, a base of 100 and a step of 5, the result is 12; with 41 added it
                // drops to 11.
                maxbuyNum = (GFormula.runIntFormula(ConstantData.Frm_Hero_Max) - GameData.GetInstance().Player.extendCharacterGridNum - GFormula.runIntFormula(ConstantData.Frm_Hero_Base)) / GFormula.runIntFormula(ConstantData.Frm_Hero_Add);
                break;
            case GoodsData.SupplyType.Item:
                supplyData.price = GameData.GetInstance().GetBuyItemGridPrice();
                maxbuyNum = (GFormula.runIntFormula(ConstantData.Frm_Item_Max) - GameData.GetInstance().Player.extendItemGridNum - GFormula.runIntFormula(ConstantData.Frm_Item_Base)) / GFormula.runIntFormula(ConstantData.Frm_Item_Add); ;
                break;
            case GoodsData.SupplyType.Arena:
                supplyData.price = GameData.GetInstance().GetArenaBuyPrice();
                break;
            // Infinity keys leave supplyData.price unassigned here.
            case GoodsData.SupplyType.Infinity:
                break;
            
        }
        // Supply rows are always priced in gems. The supply id, cast to byte, sets the position,
        // and maxbuyNum is passed as the limit.
        GoodsData goodsData = new GoodsData(GoodsData.GoodsType.Gem, supplyData.price, supplyData, (byte)supplyData.id, maxbuyNum);
        return goodsData;
    }

    private void BuyItemResponseListener(Libra.Unity.LResponse response)
    {
        EnergyShopBuyItemResponse resp = response as EnergyShopBuyItemResponse;
        GameData.GetInstance().PlayerReplace2(resp.Player);
        RefreshUI();

    }


    private void OnGetEnergyMarket(Libra.Unity.LResponse response)
    {
        GetEnergyMarketResponse resp = response as GetEnergyMarketResponse;
        GameData.GetInstance().PlayerReplace2(resp.Player);
        RefreshUI();
    }



    
}
