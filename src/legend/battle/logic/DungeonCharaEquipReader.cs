/*
 * Singleton that stores character-equipment rows under a composite key built from dungeon level
 * and character id, and looks them up by the same pair. TxtComplete and GetTable both build the
 * key with GetKey, so the two stay consistent as long as that formula is the only one used.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
    public class DungeonCharaEquipReader : GTXTStorage
    {
        //20000+charaId--顺利通关任意一章时的装备情况
        //10000+charaId--正常游戏进度，玩家购买该角色时，可获取到的装备
        protected Dictionary<int, TXTdungeoncharaequip> tableDic = new Dictionary<int, TXTdungeoncharaequip>();

        public DungeonCharaEquipReader() : base()
        {
        }

        protected static DungeonCharaEquipReader instance = new DungeonCharaEquipReader(); 

        public static DungeonCharaEquipReader GetInstance() {
            return instance;
        }

        /// <summary>
        /// Packs the pair as lv * 10000 + id, so lv 2 and id 15 give 20015; the keys are distinct
        /// only while id stays between 0 and 9999 and the product does not overflow.
        /// </summary>
        protected int GetKey(int lv, int id)
        {
            return lv * 10000 + id;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                GTXT gtxt =  dataList[i];
                TXTdungeoncharaequip table = gtxt as TXTdungeoncharaequip;
                // Two rows with the same dungeon_lv and chara_id produce the same key, and Add
                // throws.
                tableDic.Add(GetKey(table.dungeon_lv, table.chara_id), table);
            }
        }

        /// <summary>
        /// Returns null when no row matches the pair.
        /// </summary>
        public TXTdungeoncharaequip GetTable(int dungeonLv, int id) {
            int key = GetKey(dungeonLv, id);
            if (tableDic.ContainsKey(key))
            {
                return tableDic[key];
            }
            return null;
        }
		
        public int GetTableSize() {
            return tableDic.Count;
        }
		
        public Dictionary<int, TXTdungeoncharaequip> GetTableDic () {
            return tableDic;
        }

        /// <summary>
        /// Returns the first row in the dictionary's enumeration order, or null when the dictionary
        /// is empty; i is 1 after the first entry, so the loop stops there.
        /// </summary>
        public TXTdungeoncharaequip GetFirstTable()
        {
            int i = 0;
            TXTdungeoncharaequip retTable = null;
            foreach (KeyValuePair<int, TXTdungeoncharaequip> keyValuePair in tableDic)
            {
                retTable = keyValuePair.Value;
                i++;
                if (i > 0)
                {
                    break;
                }
            }
            return retTable;
        }
    }
}
