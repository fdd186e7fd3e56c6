/*
 * Wraps a GoodsData as an icon view. OnView casts the attached component to ComGoods and refreshes
 * it with that data. CreateViewList builds one view per goods entry, in list order.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine.UI;

public class LegendGoodsIcon : LegendBaseIcon
{
    public LegendGoodsIcon(GoodsData goodsData)
    {
        obj = goodsData;
    }

    public override void OnView()
    {
        ComGoods comGoods = (ComGoods)comIcon;
        comGoods.Refresh((GoodsData)obj);
    }

    public static List<IconView> CreateViewList(List<GoodsData> goodsList)
    {
        List<IconView> iconList = new List<IconView>();
        foreach (GoodsData goodsData in goodsList)
        {
            iconList.Add(new LegendGoodsIcon(goodsData));
        }

        return iconList;
    }
}
