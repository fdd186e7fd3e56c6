/*
 * Provides icon views for in-app purchase goods and for empty grid cells. LegendIapGoodsIcon holds
 * either IapGoodsData or SupplyData. OnView passes IapGoodsData to a ComIapGoods; for supply data
 * it draws the sprite into an "Item" image itself. LegendIapGridIcon renders the placeholder by
 * calling SetEmpty on its component.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine;

public class LegendIapGoodsIcon : LegendBaseIcon
{
    public LegendIapGoodsIcon(IapGoodsData goodsData)
    {
        obj = goodsData;
    }

    public LegendIapGoodsIcon(GoodsData.SupplyData goodsData)
    {
        obj = goodsData;
    }

    public static LegendIapGoodsIcon Create(GoodsData.SupplyData supplyData)
    {
        return new LegendIapGoodsIcon(supplyData);
    }

    public override void OnView()
    {
        if (obj is IapGoodsData)
        {
            ComIapGoods comIapGoods = (ComIapGoods)comIcon;
            comIapGoods.Refresh((IapGoodsData)obj);
        }
        else
        {
            // Any obj that is not IapGoodsData is cast to SupplyData. The two constructors only
            // ever store one of these two types.
            GoodsData.SupplyData goodsData = (GoodsData.SupplyData)obj;
            Image icon = GetImage("Item", true);
            // Moving the image to sibling index 0 draws it behind the icon's other children. Its
            // size is then fixed at 94 by 94 and its colour reset to opaque white.
            icon.transform.SetSiblingIndex(0);
            icon.rectTransform.sizeDelta = new Vector2(94f, 94f);
            IconHelper.SetImage(icon, goodsData.goodsIconSpriteName);

            icon.color = new Color(1, 1, 1, 1);
        }
    }

    public static List<IconView> CreateViewList(List<IapGoodsData> goodsList)
    {
        List<IconView> iconList = new List<IconView>();
        foreach (IapGoodsData goodsData in goodsList)
        {
            iconList.Add(new LegendIapGoodsIcon(goodsData));
        }

        return iconList;
    }

    public static IconView CreateEmptyIcon()
    {
        return null;
    }
}

public class LegendIapGridIcon : LegendBaseIcon
{
    public LegendIapGridIcon()
    {
    }

    public override void OnView()
    {
        ComIapGoods comIapGoods = (ComIapGoods)comIcon;
        comIapGoods.SetEmpty();
    }

    public static IconView CreateEmptyIcon()
    {
        return new LegendIapGridIcon();
    }
}
