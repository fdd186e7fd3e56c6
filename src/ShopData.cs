/*
 * Holds the state of one shop screen (its type, its GoodsData entries and a countdown) and derives
 * from the type everything the screen needs to draw and charge. That covers the refresh cost, the
 * spend currency, the title text, the sprite names and the background prefab path. The goods list
 * and countdown are stored as passed, so later changes the caller makes to that list show through
 * goodsList. Refresh prices for Dungeon and Arena come from formulas fed with the player's daily
 * refresh count and change as that count grows; the other listed types cost a flat 1.
 */
using System.Collections.Generic;
using g.formula;


/// <summary>
/// 商城界面数据Model类
/// </summary>
public class ShopData
{
    /// <summary>
    /// Every switch below keys off these values. Types without their own case fall into the default
    /// branches, which use the general store assets and gold.
    /// </summary>
    public enum ShopType
    {
        /// <summary>
        /// 生命药剂商城
        /// </summary>
        Energy = 1,
        /// <summary>
        /// 功能性物品商城
        /// </summary>
        Function = 2,
        /// <summary>
        /// 竞技场物品商城
        /// </summary>
        Arena = 3,
        /// <summary>
        /// 地下城物品商城
        /// </summary>
        Dungeon = 4,
        /// <summary>
        /// 活动商店
        /// </summary>
        Event = 5,
		/// <summary>
		/// 副本活动商城
		/// </summary>
		DungeonEvent = 6,
		/// <summary>
		/// 收藏活动商城
		/// </summary>
		Collection = 7,
    }

    /// <summary>
    /// 商城界面商品列表
    /// </summary>
    private List<GoodsData> m_GoodsList;
    /// <summary>
    /// 当前商城类型
    /// </summary>
    private ShopType m_ShopType;
    /// <summary>
    /// 倒计时数据
    /// </summary>
    private CountDownData m_CountDownData;

    public ShopData(ShopType shopType, List<GoodsData> goodsList, CountDownData countDownData)
    {
        m_ShopType = shopType;
        // The list reference is kept, not copied, so this object and the caller share the same
        // list.
        m_GoodsList = goodsList;
        m_CountDownData = countDownData;
    }

    public ShopType shopType
    {
        get { return m_ShopType; }
    }

    public List<GoodsData> goodsList
    {
        get
        {
            return m_GoodsList;
        }
    }

    /// <summary>
    /// Dungeon and Arena pass the daily refresh count plus one (the number of the refresh being
    /// bought) to their price formulas, and the result is truncated to int. Every other listed type
    /// costs 1, and a value outside the enum yields 0.
    /// </summary>
    public int refreshPrice
    {
        get
        {
            int price = 0;
            switch (shopType)
            {
                case ShopType.Function:
                    price = 1;
                    break;
                case ShopType.Dungeon:
                    price = (int)GFormula.runFormula(ConstantData.Frm_DungeonRefreshShopPrice, GameData.GetInstance().Player.daily.dungeonMarketRefreshCount + 1);
                    break;
                case ShopType.Arena:
                    price = (int)GFormula.runFormula(ConstantData.Frm_ArenaMarketRefreshPrice, GameData.GetInstance().Player.daily.arenaMarketRefreshCount + 1);
                    break;
                case ShopType.Event:
                    price = 1;
                    break;
                case ShopType.Energy:
                    price = 1;
                    break;
                case ShopType.DungeonEvent:
                    price = 1;
                    break;
				case ShopType.Collection:
					price = 1;
					break;
            }
            return price;
        }
    }

    /// <summary>
    /// Dungeon and Arena use their own score icons, and DungeonEvent uses a formula-computed
    /// currency id as the sprite name. Everything else, including Collection, shows the diamond
    /// icon.
    /// </summary>
    public string refreshPriceIconSpriteName
    {
        get {
            switch (m_ShopType)
            {
                case ShopType.Dungeon:
                    return "icon_digongjifen";
                case ShopType.Arena:
                    return "icon_jingjichangcoin";
				case ShopType.DungeonEvent:
					int currencyId = (int)g.formula.GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activty_Shop_Coin_ID);
					return currencyId.ToString();
                default: return "icon_diamond" ;
            }
        }
    }

    /// <summary>
    /// Collection, DungeonEvent, Dungeon and Arena all share one localized title key; the remaining
    /// types use the general shop key.
    /// </summary>
    public string shopTitleText
    {
        get
        {
            switch (m_ShopType)
            {
                case ShopType.Collection:
                    return LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_EVENT_9}");
                case ShopType.DungeonEvent:
                    return LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_EVENT_9}");
                case ShopType.Dungeon:
                    return LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_EVENT_9}");
                case ShopType.Arena:
                    return LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_EVENT_9}");
                default:
                    return LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_SHOP_1}");
            }
        }
    }

    /// <summary>
    /// Maps the shop to the resource spent on its goods; Energy, Function, Event and any unlisted
    /// value fall back to Gold.
    /// </summary>
    public ResourceType normalCoinType
    {
        get
        {
            switch (m_ShopType)
            {
                case ShopType.Dungeon:
                    return ResourceType.DungeonScore;
                case ShopType.Arena:
                    return ResourceType.ArenaScore;
			case ShopType.DungeonEvent:
                    return ResourceType.DungeonEventCoin;
			case ShopType.Collection:
                return ResourceType.CollectionCoin;
                default:
                    return ResourceType.Gold;
            }
        }
    }

    public CountDownData countDownData
    {
        get { return m_CountDownData; }
    }

    /// <summary>
    /// Only Arena and Dungeon get dedicated sprites here and in the two frame properties below; all
    /// remaining types share the general store sprite.
    /// </summary>
    public string titleBgIconSpriteName
    {
        get {
            switch (m_ShopType)
            {
                case ShopType.Arena: return "arenastore_title";
                case ShopType.Dungeon: return "undergroundstore_title";
                case ShopType.Energy:
                case ShopType.Function:
                case ShopType.Event: return "store_title";
                default: return "store_title";
            }
        }
    }

    public string bgIconSpriteName
    {
        get {
            switch (m_ShopType)
            {
                case ShopType.Arena: return "arenastore_frame";
                case ShopType.Dungeon: return "undergroundstore_frame";
                case ShopType.Energy:
                case ShopType.Function:
                case ShopType.Event: return "store_frame";
                default: return "store_frame";
            }
        }
    }

    public string bgShadowIconSpriteName
    {
        get {
            switch (m_ShopType)
            {
                case ShopType.Arena: return "arenastore_shadow";
                case ShopType.Dungeon: return "undergroundstore_shadow";
                case ShopType.Energy:
                case ShopType.Function:
                case ShopType.Event: return "store_shadow";
                default: return "store_shadow";
            }
        }
    }

    /// <summary>
    /// Currency icon for the goods prices. As in GoodsData, DungeonEvent and Collection return
    /// numeric currency ids as sprite names, recomputed on every read.
    /// </summary>
    public string normalPriceIconSpriteName
    {
        get {
            switch (m_ShopType)
            {
                case ShopType.Arena: return "icon_jingjichangcoin";
                case ShopType.Dungeon: return "icon_digongjifen";
                case ShopType.Energy:
                case ShopType.Function:
                case ShopType.Event: return "icon_coin";
			case ShopType.DungeonEvent:
				int currencyId = (int)g.formula.GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activty_Shop_Coin_ID);
				return currencyId.ToString();
			case ShopType.Collection:
					return legend.battle.logic.CollectionMarketReader.GetInstance().GetCollectionMarketCoinID().ToString ();
                default: return "icon_coin";
            }
        }
    }

    /// <summary>
    /// Only Dungeon loads its own 3D background; every other type, listed or not, loads the bar
    /// scene prefab.
    /// </summary>
    public string shop3DBGPrefabPath
    {
        get
        {
            switch (m_ShopType)
            {
                case ShopType.Arena: return "UI/Shop/ShopSceneBar";
                case ShopType.Dungeon: return "UI/Shop/ShopSceneDungeon";
                case ShopType.Energy:
                case ShopType.Function:
                case ShopType.Event:
			case ShopType.DungeonEvent:
                    return "UI/Shop/ShopSceneBar";
                default: return "UI/Shop/ShopSceneBar";
            }
        }
    }
}
