/*
 * Fills one shop cell from a GoodsData. Refresh takes one of three sources in order: supply goods,
 * gift goods or plain goods. For each, it sets the name and price text, the four background and
 * price sprites, the goods icon, the price icon's size and scale, and the sold-out marker.
 * Afterwards it toggles the pay-only marker when that object is assigned. The SupplyData overload
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Libra.Unity.UI;

public class ComGoods : ComIcon
{
    [SerializeField]
    GameObject m_GoSoldOut;

    [SerializeField]
    Text m_TxtName;

    [SerializeField]
    Text m_TxtPrice;

    [SerializeField]
    Image m_ImgNameBg;

    [SerializeField]
    Image m_ImgBg;

    [SerializeField]
    Image m_ImgPriceIcon;

    [SerializeField]
    Image m_ImgPriceBg;

    [SerializeField]
    ComIcon m_IconGoods;

    /// <summary>
    /// 只能付费购买的标记
    /// </summary>
    [SerializeField]
    GameObject payOnlyImg;

    /// <summary>
    /// Only one branch runs, and supplyGoods takes precedence over giftGoods. The final branch
    /// dereferences goods, so it throws if all three sources are null.
    /// </summary>
    public void Refresh(GoodsData goodsData)
    {
        if (goodsData.supplyGoods != null)
        {
            m_TxtName.text = goodsData.supplyGoods.desc;
            // Concatenating with string.Empty turns the price into its text form, so a price of 50
            // shows as "50".
            m_TxtPrice.text = string.Empty + goodsData.price;
            PNGs.SetImage(m_ImgNameBg, goodsData.nameBgIconSpriteName, true);
            PNGs.SetImage(m_ImgBg, goodsData.bgIconSpriteName, true);
            PNGs.SetImage(m_ImgPriceBg, goodsData.priceBgIconSpriteName, true);
            PNGs.SetImage(m_ImgPriceIcon, goodsData.priceIconSpriteName, true);
            // Supply goods use the IAP goods icon view and get no count badge, unlike the other
            // two branches.
            m_IconGoods.SetupIcon(LegendIapGoodsIcon.Create(goodsData.supplyGoods));
            // SetNativeSize runs first, so the sprite starts at its source pixel size and is then
            // scaled uniformly. A priceIconScaleValue of 0.5 halves it on every axis.
            m_ImgPriceIcon.SetNativeSize();
            m_ImgPriceIcon.rectTransform.localScale = new Vector3(goodsData.priceIconScaleValue, goodsData.priceIconScaleValue, goodsData.priceIconScaleValue);
            // The sold-out marker shows only when purchaseTimes is exactly 0. Any other value
            // hides it.
            m_GoSoldOut.SetActive(goodsData.purchaseTimes == 0);
        }
        else if (goodsData.giftGoods != null) //如果是招聘礼包
        {
            m_TxtName.text = goodsData.giftGoods.name;

            m_TxtPrice.text = string.Empty + goodsData.price;
            PNGs.SetImage(m_ImgNameBg, goodsData.nameBgIconSpriteName, true);
            PNGs.SetImage(m_ImgBg, goodsData.bgIconSpriteName, true);
            PNGs.SetImage(m_ImgPriceBg, goodsData.priceBgIconSpriteName, true);
            PNGs.SetImage(m_ImgPriceIcon, goodsData.priceIconSpriteName, true);
            m_IconGoods.SetupIcon(LegendItemIcon.Create(goodsData.giftGoods, false));
            if (goodsData.giftGoods.GetCount() > 0)
            {
                // The count badge is added only for a positive count. A count of zero or less
                // leaves the icon without a number.
                m_IconGoods.AddSubView("Num", new LegendSubNumIcon(goodsData.giftGoods.GetCount(), "FFFFFFFF"));
            }
            m_ImgPriceIcon.SetNativeSize();
            m_ImgPriceIcon.rectTransform.localScale = new Vector3(goodsData.priceIconScaleValue, goodsData.priceIconScaleValue, goodsData.priceIconScaleValue);
            m_GoSoldOut.SetActive(goodsData.purchaseTimes == 0);
        }
        else
        {
            m_TxtName.text = goodsData.goods.name;
            m_TxtPrice.text = string.Empty + goodsData.price;
            PNGs.SetImage(m_ImgNameBg, goodsData.nameBgIconSpriteName, true);
            PNGs.SetImage(m_ImgBg, goodsData.bgIconSpriteName, true);
            PNGs.SetImage(m_ImgPriceBg, goodsData.priceBgIconSpriteName, true);
            PNGs.SetImage(m_ImgPriceIcon, goodsData.priceIconSpriteName, true);
            m_IconGoods.SetupIcon(LegendItemIcon.Create(goodsData.goods, false));
            if (goodsData.goods.GetCount() > 0)
            {
                m_IconGoods.AddSubView("Num", new LegendSubNumIcon(goodsData.goods.GetCount(), "FFFFFFFF"));
            }
            m_ImgPriceIcon.SetNativeSize();
            m_ImgPriceIcon.rectTransform.localScale = new Vector3(goodsData.priceIconScaleValue, goodsData.priceIconScaleValue, goodsData.priceIconScaleValue);
            m_GoSoldOut.SetActive(goodsData.purchaseTimes == 0);
        }
        // The marker is optional. Cells without it assigned skip the pay-only toggle entirely.
        if (payOnlyImg != null)
        {
            if (goodsData.isPayOnly)
            {
                payOnlyImg.SetActive(true);
            }
            else
            {
                payOnlyImg.SetActive(false);
            }
        }
    }

    public void Refresh(GoodsData.SupplyData supplyData)
    {
    }
}
