/*
 * Builds a shop-screen model for one store product from one of four sources: a top-up table row
 * plus the player's per-event purchase counts, a gold-exchange row, a supply row, or a server
 * limited-package record. Each constructor fixes the purchase kind and fills only the fields its
 * source provides, so callers branch on purchaseType and iapType before reading the rest. For
 * top-up rows, the active bonus event is found by scanning the event table for rows tied to this
 * product and keeping those that are open at network time and still have purchases left.
 * UpdateEventStatus repeats that scan against the player's current counts, and
 * UpdateMoonCardExpired refreshes the sold-out flag for month cards.
 */
using GaldaTia;
using static g.txt.TXTFactory;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using legend.battle.logic;


/// <summary>
/// 商城商品数据Model类
/// </summary>
public class IapGoodsData
{
    public enum PurchaseType
    {
        IAP = 0,        //IAP--真实支付
        Gold = 1,       //Gold--金币交易
        Function = 2,   //Function--功能性购买
    }

    /// <summary>
    /// Numbered to match the supply_type values cast from the supply table in the Function
    /// constructor; Infinity is always sold out there.
    /// </summary>
    public enum SupplyType
    {
        Ap = 1,
        Character = 2,
        Item = 3,
        Arena = 4,
        Infinity = 5,
    }

    /// <summary>
    /// Cast directly from txtIap.type, so table values must line up with these numbers. Within this
    /// class only MonthCard changes behaviour, through the sold-out rule.
    /// </summary>
    public enum IapType
    {
        Gem = 0,
        MonthCard = 1,

        Gifts = 3
    }

    /// <summary>
    /// One bonus window for a top-up product, parsed from an event table row. times is the
    /// per-player purchase cap, compared against the counts in the player's charge event info.
    /// </summary>
    public class IapEvent
    {
        public short eventID;
        public TXTiap_event txtIapEvent;
        public DateTime startDate;
        public DateTime endDate;
        public short times;
        public int extraGemPay;
        public int extraGem;

        /// <summary>
        /// Uses network time rather than device time. The window is half-open: the exact startDate
        /// counts as open, while the exact endDate does not.
        /// </summary>
        public bool IsOpenNow()
        {
            DateTime nowTime = TimeUtil.GetNetworkTime();
            if(nowTime >= startDate && nowTime < endDate)
            {
                return true;
            }
            return false;
        }
    }


    //购买类型
    private PurchaseType m_PurchaseType;
    //供给类型
    private SupplyType m_SupplyType;
    /// <summary>
    /// gemPay and gem are set only by the top-up table constructor; the other constructors leave
    /// them at 0.
    /// </summary>
    public int gemPay;

    public int gem;

    /// <summary>
    /// 货币类型
    /// </summary>
    private IapType m_IapType;
    /// <summary>
    /// 游戏物品ID
    /// <para>与服务端约定好
    /// </para>
    /// </summary>
    private int m_Id;

    /// <summary>
    /// iOS渠道IapID
    /// </summary>
    private string m_IapId_IOS;

    /// <summary>
    /// Android渠道IapID
    /// </summary>
    private string m_IapId_Android;

    /// <summary>
    /// 游戏物品名称
    /// </summary>
    private string m_Name;

    /// <summary>
    /// 游戏物品描述
    /// </summary>
    private string m_Desc;

    /// <summary>
    /// 游戏物品单价
    /// </summary>
    private string m_PriceDesc;

    /// <summary>
    /// 游戏物品折扣价
    /// </summary>
    private string m_OffPriceDesc;

    /// <summary>
    /// 游戏物品附赠
    /// </summary>
    private string m_Bonus;

    /// <summary>
    /// 游戏物品附加描述
    /// </summary>
    private string m_GoodsExtraDesc;

    /// <summary>
    /// 游戏物品缩略图Sprite名称
    /// </summary>
    private string m_GoodsIconSpriteName;

    /// <summary>
    /// true被卖完
    /// <para>false可以购买
    /// </para>
    /// </summary>
    private bool m_SoldOut;

    /// <summary>
    /// Iap内购物品数据
    /// </summary>
    private List<IItemData> m_ItemList = new List<IItemData>();
    /// <summary>
    /// 充值配置表
    /// </summary>
    private TXTiap txtIap = null;
    
    /// <summary>
    /// 充值活动
    /// </summary>
    public IapEvent iapEvent;

    /// <summary>
    /// Iap钻石包构造函数
    /// </summary>
    public IapGoodsData(TXTiap txtIap, Dictionary<short, short> chargeEventInfo)
    {
        // Kept so that UpdateEventStatus can rerun the event scan later. The other constructors
        // leave this field null, which makes UpdateEventStatus do nothing for those instances.
        this.txtIap = txtIap;

        //计算打折信息
        List<IapEvent> iapEventList = new List<IapEvent>();
        var enumerator = IapEventReader.GetInstance().GetEnumerator();
        // Walks every event row; each row whose iap_id equals this product's id becomes an
        // IapEvent candidate.
        Dictionary<int, TXTiap_event>.ValueCollection.Enumerator enumeratorIapTxt = IapEventReader.GetInstance().GetEnumerator();

        while (enumeratorIapTxt.MoveNext())
        {
            TXTiap_event txtIapEvent = enumeratorIapTxt.Current;
            if(txtIapEvent.iap_id == txtIap.id)
            {
                IapEvent eventData = new IapEvent();
                //解析活动信息；
                eventData.eventID = txtIapEvent.event_id;
                // Convert.ToDateTime parses the strings with the current culture. A string it
                // cannot parse throws FormatException and aborts construction.
                eventData.startDate = System.Convert.ToDateTime(txtIapEvent.event_start);
                eventData.endDate = System.Convert.ToDateTime(txtIapEvent.event_end);
                eventData.times = txtIapEvent.event_times;
                eventData.extraGemPay = txtIapEvent.extra_gem_pay;
                eventData.extraGem = txtIapEvent.extra_gem;
                eventData.txtIapEvent = txtIapEvent;

                iapEventList.Add(eventData);
            }
        }

        m_IapType = (IapType)txtIap.type;
        m_PurchaseType = PurchaseType.IAP;
        m_Id = txtIap.id;
        m_IapId_IOS = txtIap.iap_id_ios;
        m_IapId_Android = txtIap.iap_id_android;
        // Every open event with purchases left overwrites iapEvent, so when several qualify, the
        // last one in table enumeration order wins; if none qualify, iapEvent stays null. Example:
        // times 3 with 3 recorded purchases leaves 0 and is skipped, while times 3 with 1 purchase
        // leaves 2 and is taken.
        foreach(IapEvent eventData in iapEventList)
        {
            if(eventData.IsOpenNow())
            {
                int chargeBuyTimes = 0;
                // An event id with no entry in the dictionary counts as 0 purchases, so its full
                // times cap is available.
                if(chargeEventInfo.ContainsKey((short)eventData.eventID))
                {
                    chargeBuyTimes = chargeEventInfo[(short)eventData.eventID];
                }
                int buyTimesLeft = eventData.times - chargeBuyTimes;
                if (buyTimesLeft > 0)
                {
                    iapEvent = eventData;
                }
            }
        }
        m_Name = LocalizationManager.GetInstance().GetString(txtIap.iapname);
        m_Desc = LocalizationManager.GetInstance().GetString(txtIap.iapdesc);

        FrProductPrice productPrice = FrIapUtils.GetInstance().GetProductPrice(iapid);

        // The price text is the table's money value after a ¥ sign, with no scaling, so money 6
        // gives "¥6". The discounted text is the same string, so no markdown shows.
        m_PriceDesc =  "¥" + txtIap.money;
        m_OffPriceDesc = m_PriceDesc;
        gemPay = txtIap.gem_pay;
        gem = txtIap.gem;
        m_GoodsIconSpriteName = txtIap.icon;

        // A month card counts as sold out while the player's card has not expired; every other
        // top-up product is available here.
        if (m_IapType == IapType.MonthCard)
        {
            m_SoldOut = !(GameData.GetInstance().isMoonCardExpired);
        }
        else
        {
            m_SoldOut = false;
        }
    }

    /// <summary>
    /// 通知商品信息更新
    /// </summary>
    public void UpdateEventStatus()
    {
        // Only instances built from a top-up table row can refresh; all others keep their state
        // unchanged.
        if(txtIap != null)
        {
            //计算打折信息
            List<IapEvent> iapEventList = new List<IapEvent>();
            var enumerator = IapEventReader.GetInstance().GetEnumerator();
            Dictionary<int, TXTiap_event>.ValueCollection.Enumerator enumeratorIapTxt = IapEventReader.GetInstance().GetEnumerator();
            // Reads purchase counts from the player at call time instead of taking them as an
            // argument. Calling this after a purchase can therefore drop an event whose cap has
            // just been reached.
            Dictionary<short, short> chargeEventInfo = GameData.GetInstance().Player.chargeEventInfo;

            while (enumeratorIapTxt.MoveNext())
            {
                TXTiap_event txtIapEvent = enumeratorIapTxt.Current;
                if (txtIapEvent.iap_id == txtIap.id)
                {
                    IapEvent eventData = new IapEvent();
                    //解析活动信息；
                    eventData.eventID = txtIapEvent.event_id;
                    eventData.startDate = System.Convert.ToDateTime(txtIapEvent.event_start);
                    eventData.endDate = System.Convert.ToDateTime(txtIapEvent.event_end);
                    eventData.times = txtIapEvent.event_times;
                    eventData.extraGemPay = txtIapEvent.extra_gem_pay;
                    eventData.extraGem = txtIapEvent.extra_gem;
                    eventData.txtIapEvent = txtIapEvent;

                    iapEventList.Add(eventData);
                }
            }

            // Cleared first so that an event that has closed or run out since construction no
            // longer applies. The loop then picks the last qualifying event, the same way the
            // constructor does.
            iapEvent = null;
            foreach (IapEvent eventData in iapEventList)
            {
                if (eventData.IsOpenNow())
                {
                    int chargeBuyTimes = 0;
                    if (chargeEventInfo.ContainsKey((short)eventData.eventID))
                    {
                        chargeBuyTimes = chargeEventInfo[(short)eventData.eventID];
                    }
                    int buyTimesLeft = eventData.times - chargeBuyTimes;
                    if (buyTimesLeft > 0)
                    {
                        iapEvent = eventData;
                    }

                }
            }
        }
    }

    /// <summary>
    /// 通知商品信息更新
    /// </summary>
    public void UpdateMoonCardExpired()
    {
        // Only month cards follow the expiry flag. Without this call, the flag stays at the value
        // computed at construction.
        if (m_IapType == IapType.MonthCard)
        {
            m_SoldOut = !(GameData.GetInstance().isMoonCardExpired);
        }
    }

    /// <summary>
    /// 金币购买构造函数
    /// </summary>
    public IapGoodsData(TXTgold_finger txtGoldFinger)
    {
        m_PurchaseType = PurchaseType.Gold;
        m_Id = txtGoldFinger.id;
        // Gold amounts pass through FormatNumber. The name and price strings begin with the
        // /icon_coin and /icon_diamond prefixes followed by the amount, so gem 50 gives
        // "/icon_diamond50".
        m_Bonus = FormatNumber(txtGoldFinger.extra_gold);
        m_Name = "/icon_coin" + FormatNumber(txtGoldFinger.gold);
        m_GoodsIconSpriteName = txtGoldFinger.icon;
        m_PriceDesc = "/icon_diamond" + txtGoldFinger.gem;
        m_OffPriceDesc = m_PriceDesc;
        m_SoldOut = false;
    }

    /// <summary>
    /// 功能性物品的构造函数
    /// </summary>
    public IapGoodsData(TXTsupply txtSupply)
    {
        m_PurchaseType = PurchaseType.Function;
        m_Id = txtSupply.id;
        m_SupplyType = (SupplyType)txtSupply.supply_type;
        m_Name = LocalizationManager.GetInstance().GetString(txtSupply.desc);
        m_GoodsIconSpriteName = txtSupply.icon;
        // Each supply kind checks whether another purchase is still possible. When none is, the
        // price text is left empty, and the sold-out flag below is derived from that empty text.
        switch (m_SupplyType)
        {
            case SupplyType.Ap:
                if (GameData.GetInstance().GetRemainingPurchaseEnergyTimes() == 0)
                {
                    m_PriceDesc = string.Empty;
                }
                else
                {
                    m_PriceDesc = "/icon_diamond" + GameData.GetInstance().GetPurchaseEnergyCost();
                }
                break;
            case SupplyType.Character:
                // Slot purchases are exhausted when the current total equals the total after the
                // next purchase, meaning no further expansion step exists.
                if (GameData.GetInstance().GetCharacterGridTotal() == GameData.GetInstance().GetNextCharacterGridTotal())
                {
                    m_PriceDesc = string.Empty;
                }
                else
                {
                    m_PriceDesc = "/icon_diamond" + GameData.GetInstance().GetBuyCharacterGridPrice();
                }
                break;
            case SupplyType.Item:
                if (GameData.GetInstance().GetItemGridTotal() == GameData.GetInstance().GetNextItemGridTotal())
                {
                    m_PriceDesc = string.Empty;
                }
                else
                {
                    m_PriceDesc = "/icon_diamond" + GameData.GetInstance().GetBuyItemGridPrice();
                }
                break;
            case SupplyType.Arena:
                if (GameData.GetInstance().GetArenaSurplusBuyTimes() == 0)
                {
                    m_PriceDesc = string.Empty;
                }
                else
                {
                    m_PriceDesc = "/icon_diamond" + GameData.GetInstance().GetArenaBuyPrice();
                }
                break;
            // Infinity always leaves the price empty, so it is always sold out.
            case SupplyType.Infinity:
                m_PriceDesc = string.Empty;
                break;
        }
        m_OffPriceDesc = m_PriceDesc;
        // Sold out depends only on the price text. A SupplyType value that the switch does not
        // handle leaves m_PriceDesc null, so it is also sold out.
        m_SoldOut = string.IsNullOrEmpty(m_PriceDesc);
    }

    /// <summary>
    /// Iap礼包购买构造函数
    /// </summary>
    /// <param name="limitPackage">礼包服务器信息</param>
    public IapGoodsData(com.tellaren.legend.net.protocol.PLimitPackage limitPackage)
    {
        m_PurchaseType = PurchaseType.IAP;
        // This local txtIap shadows the field, so the field stays null and UpdateEventStatus does
        // nothing for packages.
        TXTiap txtIap = legend.battle.logic.IapReader.GetInstance().GetTable(limitPackage.iapID);

        m_IapType = (IapType)txtIap.type;
        m_PurchaseType = PurchaseType.IAP;
        m_Id = txtIap.id;
        m_IapId_IOS = txtIap.iap_id_ios;
        m_IapId_Android = txtIap.iap_id_android;

        m_Name = LocalizationManager.GetInstance().GetString(txtIap.iapname);
        m_Desc = LocalizationManager.GetInstance().GetString(txtIap.iapdesc);

        FrProductPrice productPrice = FrIapUtils.GetInstance().GetProductPrice(iapid);
        // Uses the store-reported price string when the lookup returns one; otherwise it uses the
        // table money divided by 100 after a dollar sign, so money 499 gives "$4.99". Only the
        // discounted text is filled, so priceTxt stays null for packages.
        m_OffPriceDesc = (productPrice != null ? productPrice.Price : "$" + (float)txtIap.money / 100);
        // Sold-out state comes straight from the server's bought flag.
        m_SoldOut = limitPackage.bought;
    }

    public PurchaseType purchaseType
    {
        get { return m_PurchaseType; }
    }

    public SupplyType supplyType
    {
        get { return m_SupplyType; }
    }

    public IapType iapType
    {
        get { return m_IapType; }
    }

    public int id
    {
        get
        {
            return m_Id;
        }
    }

    /// <summary>
    /// Returns the Android product id whatever the platform; this is also the key the constructors
    /// pass to the store price lookup.
    /// </summary>
    public string iapid
    {
        get { return m_IapId_Android; }
    }

    public string name
    {
        get
        {
            return m_Name;
        }
    }

    public string desc
    {
        get
        {
            return m_Desc;
        }
    }

    public string priceTxt
    {
        get
        {
            return m_PriceDesc;
        }
    }

    public string offPriceTxt
    {
        get
        {
            return m_OffPriceDesc;
        }
    }

    public string bonus
    {
        get
        {
            return m_Bonus;
        }
    }

    public string goodsExtraTxt
    {
        get
        {
            return m_GoodsExtraDesc;
        }
    }

    public string goodsIconSpriteName
    {
        get
        {
            return m_GoodsIconSpriteName;
        }
    }

    public bool soldout
    {
        get
        {
            return m_SoldOut;
        }
    }

    public List<IItemData> itemList
    {
        get
        {
            return m_ItemList;
        }
    }

    /// <summary>
    /// Amounts at or above the threshold are divided and passed to the UI_SHOP_4 localized format,
    /// using 10000 as the unit for Chinese and 1000 for other languages. Integer division
    /// truncates: 25600 gives 25 outside Chinese and 2 in Chinese, while 999 stays "999".
    /// </summary>
    private string FormatNumber(int number)
    {
        if (LocalizationManager.GetInstance().currentLanguage.Equals("Chinese"))
        {
            return ((number < 10000) ? (string.Empty + number) : LocalizationManager.GetInstance().GetString("${UI_SHOP_4}", number / 10000));
        }
        else
        {
            return ((number < 1000) ? (string.Empty + number) : LocalizationManager.GetInstance().GetString("${UI_SHOP_4}", number / 1000));
        }
    }
}
