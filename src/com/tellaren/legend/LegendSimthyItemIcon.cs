/*
 * Icon view that stores an item. When displayed, it casts its ComIcon to ComSmithyItem and hands
 * the item to SetItem. CreateViewList wraps each item of a list in the same order.
 */
using Libra.Unity.UI;
using System.Collections.Generic;

namespace com.tellaren.legend
{
    public class LegendSimthyItemIcon : LegendBaseIcon
    {
        public LegendSimthyItemIcon(BaseTxtItemData itemData)
        {
            this.obj = itemData;
        }
        public override void OnView()
        {
            // The layout's icon component must be a ComSmithyItem, or this cast throws.
            ComSmithyItem comSmithyItem = (ComSmithyItem)comIcon;
            comSmithyItem.SetItem((BaseTxtItemData)obj);

        }

        static public List<IconView> CreateViewList(List<BaseTxtItemData> itemList)
        {
            List<IconView> list = new List<IconView>();
            foreach (BaseTxtItemData itemData in itemList)
            {
                list.Add(new LegendSimthyItemIcon(itemData));
            }

            return list;
        }

    }
}
