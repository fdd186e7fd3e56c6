/*
 * Wraps banner data as icon views. CreateViewList makes one icon per banner, in list order. OnView
 * passes the stored banner to the bound ComBannerView, which loads its poster.
 */
using System.Collections.Generic;

using Libra.Unity.UI;



public class LegendBannerIcon : LegendBaseIcon

{



    public LegendBannerIcon(BannerData bannerData)

    {

        obj = bannerData;

    }



    public override void OnView()

    {

        ComBannerView comBannerView = (ComBannerView)comIcon;

        comBannerView.SetContent((BannerData)obj);

    }



    public static List<IconView> CreateViewList(List<BannerData> list)

    {

        List<IconView> viewList = new List<IconView>();



        foreach (BannerData data in list)

        {

            viewList.Add(new LegendBannerIcon(data));

        }



        return viewList;

    }

}
