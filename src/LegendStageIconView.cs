/*
 * Wraps MemoryStageData as icon views that pass their data to a ComStage component when viewed;
 * CreateViewList makes one view per entry, keeping order.
 */
using Libra.Unity.UI;
using System.Collections.Generic;

public class LegendStageIconView : LegendBaseIcon
{
    public class MemoryStageData
    {
        public int stageid;

        public bool isOpening;

        /// <summary>
        /// Stages default to locked, which selects the s-suffixed sprite in ComStage.
        /// </summary>
        public bool isLock = true;
    }

    public LegendStageIconView(MemoryStageData data)
    {
        obj = data;
    }

    public override void OnView()
    {
        ComStage comStage = (ComStage)comIcon;
        comStage.Refresh((MemoryStageData)obj);
    }

    public static List<IconView> CreateViewList(List<MemoryStageData> goodsList)
    {
        List<IconView> list = new List<IconView>();
        foreach (MemoryStageData goods in goodsList)
        {
            list.Add(new LegendStageIconView(goods));
        }
        return list;
    }

    public static IconView CreateEmptyIcon()
    {
        return null;
    }
}
