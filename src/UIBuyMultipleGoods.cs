/*
 * Lets the player choose how many of a goods entry to buy, between minNum and maxBuyNum, using a
 * slider and plus and minus buttons, and shows the resulting cost. The slider holds a fraction
 * from 0 to 1 that maps to minNum + fraction × (maxBuyNum − minNum). Start computes that step once
 * from the bounds set at that time, so SetData and SetMinNum are expected to run before it. The
 * buy button passes the count and goods to BuyGoodsEvent. When onCheckBuyMultipleOverflow is set,
 * Update re-checks the count every frame and asks for confirmation when an increase overflows.
 */
using System;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;
using Drarador.Unity.UI;

public class UIBuyMultipleGoods : MonoBehaviour
{
    public ComIcon itemIcon;

    /// <summary>
    /// 数量
    /// </summary>
    public Text quantityText;

    /// <summary>
    /// 说明
    /// </summary>
    public Text illustrateText;

    /// <summary>
    /// 最大购买数量
    /// </summary>
    public Text maxBuyNumText;

    /// <summary>
    /// 道具名称
    /// </summary>
    public Text itemNameText;

    /// <summary>
    /// 购买数量
    /// </summary>
    public Text buyNumText;

    /// <summary>
    /// 花费的钻石
    /// </summary>
    public Text costCoinNumText;

    /// <summary>
    /// 免费的钻石
    /// </summary>
    public Text freeCoinNumText;

    /// <summary>
    /// 免费钻石一栏
    /// </summary>
    public GameObject freeCoinObj;

    /// <summary>
    /// 钻石一栏
    /// </summary>
    public GameObject costCoinObj;

    /// <summary>
    /// 购买滑块
    /// </summary>
    public Slider numSlider;

    /// <summary>
    /// 购买数量加号
    /// </summary>
    public Button addBtn;

    /// <summary>
    /// 减少购买数量减号
    /// </summary>
    public Button reduceBtn;

    /// <summary>
    /// 花费的钻石的图片
    /// </summary>
    public Image costCoinImage;

    /// <summary>
    /// 免费钻石的图片
    /// </summary>
    public Image freeCoinImage;

    /// <summary>
    /// 购买按钮
    /// </summary>
    public Button buyBtn;

    /// <summary>
    /// 退出按钮
    /// </summary>
    public Button escBtn;

    public Text costCoinTypeText;

    public Text minNumText;      

    public GameObject costPanel;

    public RichText m_ViewTips;

    private GoodsData m_GoodsData;

    public delegate void TestFunc(int num, GoodsData gData);

    /// <summary>
    /// Receives the current count and goods when buy is tapped; while it is null, tapping buy does
    /// nothing.
    /// </summary>
    public TestFunc BuyGoodsEvent;

    /// <summary>
    /// Returns true when buying the given count of the goods would overflow; Update only runs its
    /// check while this is set.
    /// </summary>
    public ComMultiTxtItemSelect.CheckBuyMultipleOverflow onCheckBuyMultipleOverflow;

    /// <summary>
    /// Count seen in the previous Update. The dialog pops only when the count has risen above this.
    /// </summary>
    protected int tempPrevBuy;
    /// <summary>
    /// True while the overflow dialog is open; Update returns early until a button closes it.
    /// </summary>
    protected bool overflowDialogPoping;
    protected bool isOverflowWarned;

    /// <summary>
    /// Upper limit on maxBuyNum: purchaseTimes of 12000 gives a maximum of 9999.
    /// </summary>
    private int Max_Buy_Num_Tag = 9999;
    private int maxBuyNum = 1;
    private int buyNum = 1;
    private int minNum = 1;

    public UnityEngine.Events.UnityAction onEscBtn
    {
        set
        {
            escBtn.onClick.AddListener(value);
        }
    }
	// Use this for initialization
    void Start()
    {
        // Number of slider steps, fixed here for every listener below. A range of zero is treated
        // as one step so the divisions below never divide by zero.
        int scale = maxBuyNum - minNum;
        if (scale == 0) scale = 1;

        if (TutorialManagerHelper.IsTutorialRunning(TutorialType.CharacterEDU1))
        {
            buyNum = maxBuyNum;
        }

        numSlider.onValueChanged.AddListener((a) =>
            {
                // With min 1 and max 11 (scale 10), a slider value of 0.34 gives Math.Round(4.4) =
                // 4. Midpoints round to even, so 0.45 gives 5.5, which rounds to 6.
                buyNum = (int)Math.Round(a * scale + minNum);
                if (buyNum < minNum)
                {
                    buyNum = minNum;
                }
                if (buyNum > maxBuyNum)
                {
                    buyNum = maxBuyNum;
                }
                // Snaps the slider onto the chosen step, 0.3 in the example above. This can fire
                // the listener again, but that second pass computes the same count and value, so
                // no further change event follows.
                numSlider.value = (buyNum - minNum) * 1.0f / scale;
                SetBuyNumText(buyNum);
                SetPrice();
            });

        // Moving the slider here fires its listener, which recomputes the count and the price.
        addBtn.onClick.AddListener(() =>
            {
                if (buyNum < maxBuyNum)
                {
                    buyNum++;
                    SetBuyNumText(buyNum);
                    numSlider.value = (buyNum - minNum) * 1.0f / scale;
                }
            });


        reduceBtn.onClick.AddListener(() =>
            {
                if (buyNum > minNum)
                {
                    buyNum--;
                    SetBuyNumText(buyNum);
                    numSlider.value = (buyNum - minNum) * 1.0f / scale;
                }
            });

        buyBtn.onClick.AddListener(() =>
            {
                if (BuyGoodsEvent != null)
                    BuyGoodsEvent(buyNum, m_GoodsData);
            });
    }
    
    // Update is called once per frame
    void Update()
    {
        // Without an overflow check, the count changes only through the slider, the buttons and
        // the setters.
        if (onCheckBuyMultipleOverflow != null)
        {
            if (overflowDialogPoping)
                return;

            var tempBuyNum = buyNum;
            // Pops only when the check fails and the count has grown since the last frame. A
            // falling or unchanged count never pops, even if it still overflows.
            var pop = (onCheckBuyMultipleOverflow(m_GoodsData, tempBuyNum)
                && (tempBuyNum > tempPrevBuy));
            var scale = maxBuyNum - minNum;
            if (scale == 0)
            {
                scale = 1;
            }

            if (pop)
            {
                overflowDialogPoping = true;
                LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_CHA_63}"), (alertDialog, whichBtn, dialogID) =>
                {
                    alertDialog.Cancel();
                    // Any button other than 1 steps the count down until the check passes or the
                    // count reaches minNum. Button 1 keeps the overflowing count.
                    if (whichBtn != 1)
                    {
                        // With min 1 and a count of 8 that fails the check at 8 and 7 but passes
                        // at 6, the count becomes 6. If the check fails all the way down, the
                        // count stops at minNum.
                        while (onCheckBuyMultipleOverflow(m_GoodsData, tempBuyNum) && (tempBuyNum > minNum))
                        {
                            tempBuyNum -= 1;
                        }
                    }
                    overflowDialogPoping = false;

                    buyNum = tempBuyNum;
                    numSlider.value = (buyNum - minNum) * 1.0f / scale;
                    SetBuyNumText(buyNum);
                    SetPrice();
                });
            }
            else
            {
                // Without a pop, the same count is written back every frame, which keeps the
                // slider, the text and the price in step with buyNum.
                buyNum = tempBuyNum;
                numSlider.value = (buyNum - minNum) * 1.0f / scale;
                SetBuyNumText(buyNum);
                SetPrice();
            }
            // When a pop starts, buyNum still holds the overflowing count. If button 1 keeps that
            // count, tempPrevBuy already equals it, so the next frame does not pop again.
            tempPrevBuy = buyNum;
        }        
    }

    public void SetData(GoodsData goodsData)
    {
        m_GoodsData = goodsData;

        // Icon and texts come from supplyGoods first, then giftGoods, then goods. Only plain goods
        // show their name; the other two show desc in both fields.
        if (goodsData.supplyGoods != null)
        {
            itemIcon.SetupIcon(LegendIapGoodsIcon.Create(goodsData.supplyGoods));
            illustrateText.text = goodsData.supplyGoods.desc;
            itemNameText.text = goodsData.supplyGoods.desc;
        }
        else if (goodsData.giftGoods != null)
        {
            itemIcon.SetupIcon(LegendItemIcon.Create(goodsData.giftGoods));
            illustrateText.text = goodsData.giftGoods.desc;
            itemNameText.text = goodsData.giftGoods.desc;
        }
        else{
            itemIcon.SetupIcon(LegendItemIcon.Create(goodsData.goods));
            illustrateText.text = goodsData.goods.desc;
            itemNameText.text = goodsData.goods.name;
        }
        quantityText.text = goodsData.purchaseTimes + string.Empty;

        // Pay-only goods put a bracketed localized tag line above the description.
        if (goodsData.isPayOnly)
        {
            illustrateText.text = "【" + LocalizationManager.GetInstance().GetString("${UI_SHOP_25}") + "】"
                + Environment.NewLine + illustrateText.text;
        }

        // Example: purchaseTimes 12 gives a maximum of 12; 12000 gives 9999.
        if(goodsData.purchaseTimes < Max_Buy_Num_Tag)
        {
            maxBuyNum = goodsData.purchaseTimes;
        }
        else
        {
            maxBuyNum = Max_Buy_Num_Tag;
        }
        maxBuyNumText.text = maxBuyNum + string.Empty;

        // The slider and the count text are reset to the minimum, but buyNum keeps its previous
        // value, and that value is what SetPrice below prices.
        numSlider.value = 0;
        SetBuyNumText(minNum);

        var priceIconSpriteName = goodsData.priceIconSpriteName;
        PNGs.SetImage(freeCoinImage, priceIconSpriteName);
        PNGs.SetImage(costCoinImage, priceIconSpriteName);

        SetPrice();
        if (goodsData.isPayOnly)
        {
            m_ViewTips.SetRichText(LocalizationManager.GetInstance().GetString("${UI_SUM_17}",
                GameData.GetInstance().gempay));
        }
    }

    /// <summary>
    /// Does no clamping itself. If the slider value changes, its listener then rounds and clamps
    /// the count. Setting tempPrevBuy means Update does not treat this count as an increase, so it
    /// does not pop.
    /// </summary>
    public void SetCurrentNum(int num)
    {
        int scale = maxBuyNum - minNum;
        if (scale == 0) scale = 1;
        buyNum = num;
        tempPrevBuy = buyNum;
        numSlider.value = (num - minNum) * 1.0f / scale;
        SetBuyNumText(num);
        SetPrice();
    }

    /// <summary>
    /// Only the text and later calculations use the new minimum; the scale captured in Start stays
    /// as it was.
    /// </summary>
    public void SetMinNum(int num)
    {
        minNum = num;
        minNumText.text = minNum + string.Empty;
    }

    public void SetCostPanelDisable()
    {
        costPanel.SetActive(false);
    }

    /// <summary>
    /// A first-purchase discount replaces the price of one unit. With price 50, a discount price of
    /// 20 and buyNum 3, the result is 2 × 50 + 20 = 120. With no discount it is buyNum × price, and
    /// 0 units cost 0.
    /// </summary>
    protected int CalculatePrice()
    {
        int dailyFirstDiscountPrice = -1;

        // Any value other than -1 selects the limited-time discount. Outside its window no
        // discount applies at all, and dailyFirstDiscountPrice is not used as a fallback.
        if (m_GoodsData.limitedTimeDailyFirstDiscountPrice != -1)
        {
            var now = TimeUtil.GetNetworkTime();
            if (now >= m_GoodsData.limitedDFDStartTime
                && now < m_GoodsData.limitedDFDEndTime)
            {
                dailyFirstDiscountPrice = m_GoodsData.limitedTimeDailyFirstDiscountPrice;
            }
        } else if (m_GoodsData.dailyFirstDiscountPrice > 0) {
            dailyFirstDiscountPrice = m_GoodsData.dailyFirstDiscountPrice;
        }

        if (dailyFirstDiscountPrice != -1)
        {
            // The count stored for this goods position in energyMarkets decides the discount: a
            // missing entry or zero applies it, any other value charges the full price.
            var dictshop = GameData.GetInstance().Player.playerShop.energyMarkets;
            var dictbuytime = 0;
            if (dictshop.ContainsKey((short)m_GoodsData.position))
            {
                dictbuytime = dictshop[(short)m_GoodsData.position];
            }

            if (dictbuytime == 0)
            {
                if (buyNum > 0)
                {
                    return (buyNum - 1) * m_GoodsData.price + dailyFirstDiscountPrice;
                }
                else
                {
                    return 0;
                }

            }
            else
                return buyNum * m_GoodsData.price;

        } else {
            return buyNum * m_GoodsData.price;
        }
    }

    /// <summary>
    /// Gem goods split the cost into a held (free) part and a paid part; every other goods type
    /// shows buyNum × price with no discount.
    /// </summary>
    private void SetPrice()
    {
        if (m_GoodsData.goodsType == GoodsData.GoodsType.Gem)
        {
            int price = CalculatePrice();
            int haveGem = GameData.GetInstance().Player.gameCoin;

            // With zero or fewer gems held, the whole price is shown as the paid cost.
            if (haveGem > 0)
            {
                // Pay-only goods show gemFree × buyNum and gemPay × buyNum and ignore the computed
                // price; a part that is zero is hidden.
                if (m_GoodsData.isPayOnly)
                {
                    if (m_GoodsData.gemFree != 0)
                    {
                        freeCoinNumText.text =((m_GoodsData.gemFree * buyNum) + string.Empty);
                        freeCoinObj.SetActive(true);
                    }
                    else
                    {
                        freeCoinObj.SetActive(false);
                    }

                    if (m_GoodsData.gemPay != 0)
                    {
                        costCoinNumText.text = ((m_GoodsData.gemPay * buyNum) + string.Empty);
                        costCoinObj.SetActive(true);
                    }
                    else
                    {
                        costCoinObj.SetActive(false);
                    }
                }
                else
                {
                    // Held gems cover what they can. With 30 held and a price of 120, the display
                    // shows free 30 and cost 90; with 200 held, it shows free 120 only.
                    if (haveGem < price)
                    {
                        freeCoinNumText.text = (haveGem + string.Empty);
                        costCoinNumText.text = ((price - haveGem)+ string.Empty);

                        costCoinObj.SetActive(true);
                        freeCoinObj.SetActive(true);
                    }
                    else
                    {
                        freeCoinNumText.text =(price + string.Empty);
                        costCoinObj.SetActive(false);
                        freeCoinObj.SetActive(true);
                    }
                }

                
            }
            else
            {
                costCoinNumText.text =(price + string.Empty);
                freeCoinObj.SetActive(false);
                costCoinObj.SetActive(true);
            }
        }
        else
        {
            // Only Arena and DungeonEvent change the currency label; other types keep the label
            // they already had.
            switch (m_GoodsData.goodsType)
            {
                case GoodsData.GoodsType.Arena:
                    costCoinTypeText.text = LocalizationManager.GetInstance().GetString("${UI_ARE_61}");
                    break;

                case GoodsData.GoodsType.DungeonEvent:
                    costCoinTypeText.text = LocalizationManager.GetInstance().GetString("${UI_SHOP_23}");
                    break;
            }

            costCoinNumText.text = ((buyNum * m_GoodsData.price)+ string.Empty);
            freeCoinObj.SetActive(false);
            costCoinObj.SetActive(true);
        }
    }

    private void SetBuyNumText(int num)
    {
        // The count is inserted into a localized template rather than shown as a plain number.
        buyNumText.text = LocalizationManager.GetInstance().GetString("${UI_SHOP_15}", num);
    }
}
