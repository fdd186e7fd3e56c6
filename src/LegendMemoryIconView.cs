/*
 * Wraps SystemMemoryData as icon views whose OnView hands the data to a ComMemory component;
 * CreateViewList builds one view per entry, in list order.
 */
using static g.txt.TXTFactory;
using Libra.Unity.UI;
using System.Collections.Generic;

public class LegendMemoryIconView : LegendBaseIcon
{
    public class SystemMemoryData
    {
        public int id;

        public int stageid;

        public string title;

        public string name;

        /// <summary>
        /// One story list per level, indexed like levelId; ComChapter copies item i into each
        /// entry's dialog.
        /// </summary>
        public List<List<TXTstory>> dialogList = new List<List<TXTstory>>();

        /// <summary>
        /// Entries start locked; the code that builds them must clear this.
        /// </summary>
        public bool isLock = true;

        public List<int> levelId = new List<int>();

        public List<TXTstory> dialog = new List<TXTstory>();
    }

    public LegendMemoryIconView(SystemMemoryData data)
    {
        obj = data;
    }

    public override void OnView()
    {
        // The icon attached to this view must be a ComMemory.
        ComMemory comMemory = (ComMemory)comIcon;
        comMemory.Refresh((SystemMemoryData)obj);
    }

    public static List<IconView> CreateViewList(List<SystemMemoryData> goodsList)
    {
        List<IconView> list = new List<IconView>();
        foreach (SystemMemoryData goods in goodsList)
        {
            list.Add(new LegendMemoryIconView(goods));
        }
        return list;
    }

    public static IconView CreateEmptyIcon()
    {
        return null;
    }
}
