/*
 * Indexes character rows by id on a shared instance and answers per-character questions: whether a
 * level or each attribute level equals the row's cap, and which character ids share a group. The
 * max-level checks index tableDic directly, so they expect a loaded id, while GetTable tolerates
 * unknown ids.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class CharacterReader : GTXTStorage
    {
        protected Dictionary<int, TXTcharacter> tableDic = new Dictionary<int, TXTcharacter>();

        protected static CharacterReader instance = new CharacterReader();
        public static CharacterReader GetInstance()
        {
            return instance;
        }

        public Dictionary<int, TXTcharacter> TableDic
        {
            get { return tableDic; }
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach(GTXT txt in dataList)
            {
                TXTcharacter tmp = txt as TXTcharacter;
                tableDic.Add(tmp.id, tmp);
            }
        }

        public TXTcharacter GetTable(int charID)
        {
            if (tableDic.ContainsKey(charID))
            {
                return tableDic[charID];
            }
            return null;
        }

        /// <summary>
        /// Compares with ==, so a level above maxlv returns false, and an unknown charID throws
        /// KeyNotFoundException.
        /// </summary>
        public bool IsMaxLevel(int charID, int level)
        {
            return (tableDic[charID]).maxlv == level;
        }

        public bool IsHpMaxLevel(int charID, int level)
        {
            return (tableDic[charID]).hp_max == level;
        }

        public bool IsStrMaxLevel(int charID, int level)
        {
            return (tableDic[charID]).str_max == level;
        }

        public bool IsDefMaxLevel(int charID, int level)
        {
            return (tableDic[charID]).def_max == level;
        }

        public bool IsIntMaxLevel(int charID, int level)
        {
            return (tableDic[charID]).int_max == level;
        }

        public bool IsResMaxLevel(int charID, int level)
        {
            return (tableDic[charID]).res_max == level;
        }

        /// <summary>
        /// &amp;&amp; short-circuits, so checking stops at the first attribute not at its cap.
        /// Returning true needs hp_max, str_max, def_max, int_max and res_max all to match.
        /// </summary>
        public bool IsAllAttributeMaxLevel(int charID, int hpLv, int strLv, int defLv, int intLv, int resLv)
        {
            return IsHpMaxLevel(charID, hpLv) && IsStrMaxLevel(charID, strLv) && IsDefMaxLevel(charID, defLv) && IsIntMaxLevel(charID, intLv) && IsResMaxLevel(charID, resLv);
        }

        /// <summary>
        /// Scans every row and keeps the smallest id in the group, so a group holding ids 105 and
        /// 102 gives 102. When no row has the group, the starting value 999999999 comes back
        /// unchanged.
        /// </summary>
        public int GetInitCharacterIdInThisGroup(int group)
        {
            int retVal = 999999999;
            foreach (KeyValuePair<int, TXTcharacter> p in tableDic)
            {
                if (p.Value.group == group && p.Value.id<retVal)
                {
                    retVal = p.Value.id;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Collects every id in the group in the dictionary's enumeration order, not sorted, and an
        /// unmatched group gives an empty list.
        /// </summary>
        public List<int> GetCharacterIdsInThisGroup(int group)
        {
            List<int> retVal = new List<int>();
            foreach (KeyValuePair<int, TXTcharacter> p in tableDic)
            {
                if (p.Value.group == group)
                {
                    retVal.Add(p.Value.id);
                }
            }
            return retVal;
        }
    }
}
