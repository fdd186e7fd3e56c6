/*
 * A shop cell with two panels. SetEmpty shows only the grid placeholder. The SupplyData Refresh
 * hides the placeholder, shows the goods panel and draws the goods sprite at native size. The
 * IapGoodsData Refresh leaves the cell unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Libra.Unity.UI;
using Drarador.Unity.UI;

public class ComIapGoods : ComIcon
{
    [SerializeField]
    RichText m_TxtName1;

    [SerializeField]
    RichText m_TxtName2;

    [SerializeField]
    RichText m_TxtDesc;

    [SerializeField]
    RichText m_TxtPrice;

    [SerializeField]
    Image m_ImgGoodsIcon;

    [SerializeField]
    ComLabel m_TxtGoodsExtra;

    [SerializeField]
    GameObject m_ImgSoldOut;

    [SerializeField]
    GameObject m_PnlGoods;

    [SerializeField]
    GameObject m_PnlGrid;

    public void SetEmpty()
    {
        m_PnlGrid.SetActive(true);
        m_PnlGoods.SetActive(false);
    }

    public void Refresh(GoodsData.SupplyData goodsData)
    {
        m_PnlGrid.SetActive(false);
        m_PnlGoods.SetActive(true);
        PNGs.SetImage(m_ImgGoodsIcon, goodsData.goodsIconSpriteName, true);
        m_ImgGoodsIcon.SetNativeSize();
    }

    public void Refresh(IapGoodsData goodsData)
    {
    }
}
