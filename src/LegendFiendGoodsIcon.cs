/*
 * Wraps each shop goods record in an icon view. When a view is shown, OnView hands its record to
 * the bound ComFiendShopGoods, which draws it.
 */
using Libra.Unity.UI;
using System.Collections.Generic;

public class LegendFiendGoodsIcon : LegendBaseIcon
{
    public LegendFiendGoodsIcon(FiendShopGoodsData goodsData)
    {
        this.obj = goodsData;
    }
    public override void OnView()
    {
        // The cast fails unless the bound component is a ComFiendShopGoods.
        var icon = (ComFiendShopGoods)this.comIcon;
        icon.Refresh((FiendShopGoodsData)this.obj);
    }
    public static List<IconView> CreateViewList(List<FiendShopGoodsData> goodsList)
    {
        var viewList = new List<IconView>();
        foreach (var item in goodsList)
        {
            viewList.Add(new LegendFiendGoodsIcon(item));
        }
        return viewList;
    }
    public static IconView CreateEmptyIcon()
    {
        return null;
    }
}
