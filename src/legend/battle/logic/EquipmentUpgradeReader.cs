/*
 * Keeps equipment upgrade rows indexed by rarity. GetEquipmentScale reads the scale column
 * matching a level between 1 and 25 from the row for a given rarity.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class EquipmentUpgradeReader : GTXTStorage
    {
        /// <summary>
        /// The key is rare, so each rarity has exactly one row holding all 25 level columns.
        /// </summary>
        protected Dictionary<int, TXTFactory.TXTequipment_upgrade> tableDic = new Dictionary<int, TXTFactory.TXTequipment_upgrade>();

        protected static EquipmentUpgradeReader instance = new EquipmentUpgradeReader();
        public static EquipmentUpgradeReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableEquipment = (TXTFactory.TXTequipment_upgrade)o;
                // Two rows with the same rare make Add throw.
                tableDic.Add(tableEquipment.rare, tableEquipment);
            }
        }

        /// <summary>
        /// The arguments are level first and rarity second, while the table is indexed by rarity,
        /// so swapping them reads the wrong row. Example: lv 3 with rare 2 returns row 2's
        /// lv3_scale.
        /// </summary>
        public short GetEquipmentScale(int lv, int rare)
        {
            if (tableDic.ContainsKey(rare))
            {
                // Levels outside 1 to 25 fall to default and return 0, which looks the same as a
                // stored 0. A new level column needs a new case here.
                switch (lv)
                {
                    case 1: return tableDic[rare].lv1_scale;
                    case 2: return tableDic[rare].lv2_scale;
                    case 3: return tableDic[rare].lv3_scale;
                    case 4: return tableDic[rare].lv4_scale;
                    case 5: return tableDic[rare].lv5_scale;
                    case 6: return tableDic[rare].lv6_scale;
                    case 7: return tableDic[rare].lv7_scale;
                    case 8: return tableDic[rare].lv8_scale;
                    case 9: return tableDic[rare].lv9_scale;
                    case 10: return tableDic[rare].lv10_scale;
                    case 11: return tableDic[rare].lv11_scale;
                    case 12: return tableDic[rare].lv12_scale;
                    case 13: return tableDic[rare].lv13_scale;
                    case 14: return tableDic[rare].lv14_scale;
                    case 15: return tableDic[rare].lv15_scale;
                    case 16: return tableDic[rare].lv16_scale;
                    case 17: return tableDic[rare].lv17_scale;
                    case 18: return tableDic[rare].lv18_scale;
                    case 19: return tableDic[rare].lv19_scale;
                    case 20: return tableDic[rare].lv20_scale;
                    case 21: return tableDic[rare].lv21_scale;
                    case 22: return tableDic[rare].lv22_scale;
                    case 23: return tableDic[rare].lv23_scale;
                    case 24: return tableDic[rare].lv24_scale;
                    case 25: return tableDic[rare].lv25_scale;
                    default: return 0;
                }
            }
            // Reached when no row exists for the rarity.
            return 0;
        }
    }
}
