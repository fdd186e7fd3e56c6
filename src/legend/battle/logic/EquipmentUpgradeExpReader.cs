/*
 * Loads equipment upgrade experience rows indexed by level while tracking the highest level seen.
 * It returns the experience column matching a rarity for a level, and finds the level at which the
 * n-th secondary attribute unlocks by counting flagged rows.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class EquipmentUpgradeExpReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTequipment_upgrade_exp> tableDic = new Dictionary<int, TXTFactory.TXTequipment_upgrade_exp>();
        /// <summary>
        /// -1 until rows are loaded, and it stays -1 if the data is empty. Afterwards it holds the
        /// largest level loaded.
        /// </summary>
        private int maxLevel = -1;

        protected static EquipmentUpgradeExpReader instance = new EquipmentUpgradeExpReader();
        public static EquipmentUpgradeExpReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableEquipmentUpgradeExp = (TXTFactory.TXTequipment_upgrade_exp)o;
                tableDic.Add(tableEquipmentUpgradeExp.level, tableEquipmentUpgradeExp);
                // Keeps a running maximum, so row order in the data does not matter.
                if (maxLevel < tableEquipmentUpgradeExp.level)
                {
                    maxLevel = tableEquipmentUpgradeExp.level;
                }
            }
        }

        public int GetEquipmentMaxLevel()
        {
            return maxLevel;
        }

        /// <summary>
        /// Rarities 1 to 5 pick the matching column. Any other rarity, or a level with no row,
        /// returns 0. Example: lv 4 with rare 3 returns that row's rare_3_exp.
        /// </summary>
        public short GetUpgradeExp(int lv, int rare)
        {
            if (tableDic.ContainsKey(lv))
            {
                var RareLevel = rare;
                switch (RareLevel)
                {
                    case 1: return tableDic[lv].rare_1_exp;
                    case 2: return tableDic[lv].rare_2_exp;
                    case 3: return tableDic[lv].rare_3_exp;
                    case 4: return tableDic[lv].rare_4_exp;
                    case 5: return tableDic[lv].rare_5_exp;
                    default: return 0;
                }
            }
            return 0;
        }

        public byte GetUnlockSecondaryAttributeLevel(int whichAttribute)
        {
            // Counts rows with secondary_attribute set, in the dictionary's enumeration order.
            // whichAttribute 2 returns the level of the second flagged row. It returns 0 when
            // there are fewer flagged rows or when whichAttribute is 0 or below. The level is cast
            // to byte on return.
            var timeRepeat = 0;
            foreach (var pair in tableDic)
            {
                var antherTableEquipment = pair.Value;
                if (antherTableEquipment.secondary_attribute == true)
                {
                    timeRepeat++;
                    if (timeRepeat == whichAttribute)
                    {
                        return (byte)antherTableEquipment.level;
                    }
                }
            }
            return 0;
        }
    }
}
