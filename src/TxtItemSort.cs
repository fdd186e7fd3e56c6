/*
 * Sorts item icon views and tags new items for the layout group. Sort takes each view's data out,
 * orders it with the comparer chosen by SortType, then maps each sorted item back to a view
 * through Equals. All comparers fall back on IdSort, which orders by ascending itemid and then
 * ascending id. UpdateIconView adds or removes a New sub-view according to each item's isNew flag.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using Libra.Unity;

public class TxtItemSort : ComIconLayoutGroup.ISortHandler
{
    public enum SortType
    {
        Rare,
        GetTime,
    }

    /// <summary>
    /// Returns 0 only when both itemid and id are equal, so distinct items always get a fixed
    /// order.
    /// </summary>
    class IdSort : IComparer<BaseTxtItemData>
    {
        public virtual int Compare(BaseTxtItemData a, BaseTxtItemData b)
        {
            int itemidCompare1 = a.itemid;
            int itemidCompare2 = b.itemid;
            int idCompare1 = a.id;
            int idCompare2 = b.id;

            if (itemidCompare1 < itemidCompare2)
            {
                return -1;
            }
            if (itemidCompare1 > itemidCompare2)
            {
                return 1;
            }
            if (idCompare1 < idCompare2)
            {
                return -1;
            }
            if (idCompare1 > idCompare2)
            {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Higher rare comes first. Example: rare 3 comes before rare 1, and at equal rarity itemid 10
    /// comes before itemid 20.
    /// </summary>
    class RareSort : IdSort
    {
        public override int Compare(BaseTxtItemData a, BaseTxtItemData b)
        {
            int rareCompare1 = (int)a.rare;
            int rareCompare2 = (int)b.rare;

            if (rareCompare1 > rareCompare2)
            {
                return -1;
            }
            if (rareCompare1 < rareCompare2)
            {
                return 1;
            }
            return base.Compare(a, b);
        }
    }

    /// <summary>
    /// Ascending price, with ties settled by IdSort.
    /// </summary>
    class PriceSort : IdSort
    {
        public override int Compare(BaseTxtItemData a, BaseTxtItemData b)
        {
            int priceCompare1 = a.price;
            int priceCompare2 = b.price;

            if (priceCompare1 < priceCompare2)
            {
                return -1;
            }
            if (priceCompare1 > priceCompare2)
            {
                return 1;
            }
            return base.Compare(a, b);
        }
    }

    /// <summary>
    /// Larger id comes first, so id 7 comes before id 3. IdSort is reached only when ids are equal,
    /// and then it decides by itemid.
    /// </summary>
    class GetTimeSort : IdSort
    {
        public override int Compare(BaseTxtItemData a, BaseTxtItemData b)
        {
            int idCompare1 = a.id;
            int idCompare2 = b.id;

            if (idCompare1 > idCompare2)
            {
                return -1;
            }
            if (idCompare1 < idCompare2)
            {
                return 1;
            }
            return base.Compare(a, b);
        }
    }

    /// <summary>
    /// Holds Rare, the enum's first member, until SetSortType is called.
    /// </summary>
    private SortType m_SortType;

    public TxtItemSort()
    {
    }

    public void SetSortType(SortType sortType)
    {
        m_SortType = sortType;
    }

    public void Init()
    {

    }

    virtual public List<IconView> Sort(List<IconView> list)
    {
        List<BaseTxtItemData> itemDataList = new List<BaseTxtItemData>();
        foreach (IconView view in list)
        {
            itemDataList.Add((BaseTxtItemData)view.obj);
        }

        // There is no default branch, so a SortType not listed here leaves the items in their
        // input order.
        switch(m_SortType)
        {
            case SortType.Rare:
                itemDataList.Sort(new RareSort());
                break;
            case SortType.GetTime:
                itemDataList.Sort(new GetTimeSort());
                break;
        }

        // Each sorted item takes the first view whose obj Equals it, which means the whole input
        // list is scanned once for every item.
        List<IconView> iconViewList = new List<IconView>();
        foreach(BaseTxtItemData itemData in itemDataList)
        {
            foreach(IconView iconView in list)
            {
                if (itemData.Equals(iconView.obj))
                {
                    iconViewList.Add(iconView);
                    break;
                }
            }
        }
        return iconViewList;
    }

    public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
    {
        foreach (KeyValuePair<IconView, ComIcon> pair in dic)
        {
            LegendItemIcon icon = (LegendItemIcon)pair.Key;
            BaseTxtItemData data = (BaseTxtItemData)pair.Key.obj;

            // This runs on every update, so an item whose isNew flag has cleared loses its New
            // sub-view.
            if (data.isNew)
            {
                pair.Value.AddSubView("New", new LegendSubNewIcon());
            }
            else
            {
                pair.Value.RemoveSubView("New");
            }
        }
    }
}
