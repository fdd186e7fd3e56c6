/*
 * Wraps announcement data as icon views so a layout group can show them. CreateViewList makes one
 * icon per announcement, in list order. OnView fills the bound announcement item cell, but only
 * when the stored object is announcement data.
 */
using Libra.Unity.UI;

using System.Collections.Generic;



public class LegendAnouncementIcon : LegendBaseIcon

{



    public LegendAnouncementIcon(AnnouncementData announcementData)

    {

        obj = announcementData;

    }



    public override void OnView()

    {

        ComAnnouncementItem comAnnouncementItem = (ComAnnouncementItem)comIcon;

        {

            if (obj is AnnouncementData)

            {

                comAnnouncementItem.SetContent((AnnouncementData)obj);

            }

        }

    }



    public static List<IconView> CreateViewList(List<AnnouncementData> list)

    {

        List<IconView> viewList = new List<IconView>();



        foreach (AnnouncementData data in list)

        {

            viewList.Add(new LegendAnouncementIcon(data));

        }



        return viewList;

    }

}
