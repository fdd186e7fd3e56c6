/*
 * Models one purchasable entry in an in-game shop and maps its currency kind to the sprite names
 * the shop screen draws. An entry is built either from local arguments carrying an item, a supply
 * record or a gift record, or from a server PShop record that is resolved through the market and
 * item tables into a currency, a price and an item stack. Each constructor fills exactly one of
 * the three payload slots (goods, supplyGoods, giftGoods) and leaves the others null. The sprite
 * properties are switches over the stored GoodsType. The exception is the price icon for
 * DungeonEvent and Collection, which asks a formula or table reader for a currency id on every
 * read.
 */
using com.tellaren.legend.net.protocol;
using System;
using static g.txt.TXTFactory;
using legend.battle.logic;

public class GoodsData
{
    /// <summary>
    /// Picks the currency icon and sprite set in the switches below. Arena and Dungon have their
    /// own sprite sets, while Gold, Gem and any other value share the general store sprites.
    /// </summary>
    public enum GoodsType
    {
        Gold = 0,
        Gem = 1,
        Dungon = 2,
        Arena = 3,
        DungeonEvent = 4,
		Collection = 5,
    }

    public enum SupplyType
    {
        Ap = 1,
        Character = 2,
        Item = 3,
        Arena = 4,
        Infinity = 5,
    }

    public class SupplyData
    {
        public int id;
        public SupplyType supplyType;
        public string desc;
        public string goodsIconSpriteName;
        public int price;
    }

    public int buyID;

    public SupplyData supplyGoods;

    public GiftData giftGoods;

    public DateTime openTime;

    public DateTime closeTime;

    public DateTime limitedDFDStartTime;
    public DateTime limitedDFDEndTime;


    private GoodsType m_GoodsType;
    private int m_Price;
    private BaseTxtItemData m_ItemData;
    private byte m_Position;
    private int m_PurchaseTimes;
    private int m_ShopId;
    public bool isPayOnly;
    public int gemPay;
    public int gemFree;

    /// <summary>
    /// -1 is the value before any discount price is assigned to the entry.
    /// </summary>
    public int dailyFirstDiscountPrice = -1;
    public int limitedTimeDailyFirstDiscountPrice = -1;

    public GoodsData(GoodsType goodsType, int price, BaseTxtItemData itemData, byte position, int purchaseTimes)
    {
        m_GoodsType = goodsType;
        m_Price = price;
        m_ItemData = itemData;
        m_Position = position;
        m_PurchaseTimes = purchaseTimes;
    }

    public GoodsData(GoodsType goodsType, int price, SupplyData supplyData, byte position, int purchaseTimes)
    {
        m_GoodsType = goodsType;
        m_Price = price;
        supplyGoods = supplyData;
        m_Position = position;
        m_PurchaseTimes = purchaseTimes;
    }

    public GoodsData(GoodsType goodsType, int price, GiftData giftData, byte position, int purchaseTimes)
    {
        m_GoodsType = goodsType;
        m_Price = price;
        giftGoods = giftData;
        m_Position = position;
        m_PurchaseTimes = purchaseTimes;
    }

    public GoodsData(PShop pShop)
    {
        // Looks up the market row by shop id, then the item row by that market row's item_id. Both
        // rows are read without a null check, so both lookups must succeed.
        TXTitemmarket shopTable = legend.battle.logic.ItemMarketReader.GetInstance().GetTable(pShop.shopId);
        TXTbaseitem itemTable = legend.battle.logic.ItemReader.GetInstance().GetTable(shopTable.item_id);
        m_GoodsType = GoodsType.Gem;

        // Gem at price 1 is the fallback when currency_type is neither 0 nor 1; for example,
        // currency_type 2 yields a Gem entry costing 1.
        m_Price = 1;
        if (shopTable.currency_type == 0) // 钻石
        {
            m_GoodsType = GoodsType.Gem;
            m_Price = itemTable.sell_mithril;
        }
        else if (shopTable.currency_type == 1) // 金币
        {
            m_GoodsType = GoodsType.Gold;
            m_Price = itemTable.sell_gold;
        }

        // The stack size is the market row's item_num_max cast to short.
        m_ItemData = BaseTxtItemData.Create(shopTable.item_id, (short)shopTable.item_num_max, false, 0);
        // The server record id is cast to byte, which keeps only its low eight bits; id 257
        // becomes position 1.
        m_Position = (byte)pShop.id;
        m_ShopId = pShop.shopId;
        // Holds the server's surplusNum for this slot.
        m_PurchaseTimes = pShop.surplusNum;
    }

    public BaseTxtItemData goods
    {
        get { return m_ItemData; }
    }

    public byte position
    {
        get { return m_Position; }
    }

    public int shopId
    {
        get { return m_ShopId; }
    }

    public int price
    {
        get { return m_Price; }
    }

    public int purchaseTimes
    {
        get { return m_PurchaseTimes; }
    }

    /// <summary>
    /// Only Arena has its own name sprite. Dungon, Gold, Gem and every other type, including
    /// DungeonEvent and Collection, return the same one.
    /// </summary>
    public string nameBgIconSpriteName
    {
        get {
            switch (m_GoodsType)
            {
                case GoodsType.Arena: return "arenastore_title2";
                case GoodsType.Dungon: return "undergroundstore_title2";
                case GoodsType.Gold:
                case GoodsType.Gem: return "undergroundstore_title2";
                default: return "undergroundstore_title2";
            }
        }
    }

    public string bgIconSpriteName
    {
        get {
            switch (m_GoodsType)
            {
                case GoodsType.Arena: return "arenastore_good";
                case GoodsType.Dungon: return "undergroundstore_good";
                case GoodsType.Gold:
                case GoodsType.Gem: return "store_good";
                default: return "store_good";
            }
        }
    }

    /// <summary>
    /// For DungeonEvent and Collection the sprite name is a currency id converted to a string. It
    /// is recomputed on each read, so a change in the formula or the collection table shows up on
    /// the next access.
    /// </summary>
    public string priceIconSpriteName
    {
        get 
        {
            switch (m_GoodsType)
            {
                case GoodsType.Arena: return "icon_jingjichangcoin";
                case GoodsType.Dungon: return "icon_digongjifen";
                case GoodsType.Gold: return "icon_coin";
                case GoodsType.Gem: return "icon_diamond";
                case GoodsType.DungeonEvent:
                    int currencyId = (int)g.formula.GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activty_Shop_Coin_ID);
                    return currencyId.ToString();
				case GoodsType.Collection:
					return CollectionMarketReader.GetInstance().GetCollectionMarketCoinID().ToString ();
                default: return "icon_coin";
            }
        }
    }

    public float priceIconScaleValue
    {
        get
        {
            return 0.55f;
        }
    }

    public GoodsType goodsType
    {
        get { return m_GoodsType; }
    }

    public string priceBgIconSpriteName
    {
        get { 
            switch (m_GoodsType)
            {
                case GoodsType.Arena: return "arenastore_button";
                case GoodsType.Dungon: return "undergroundstore_button";
                case GoodsType.Gold:
                case GoodsType.Gem: return "store_button";
                default: return "store_button";
            }
        }
    }
}
