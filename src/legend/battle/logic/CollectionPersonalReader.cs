/*
 * Indexes personal collection rows by id on a shared instance, exposing the live dictionary and a
 * lookup that yields null for unknown ids.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class CollectionPersonalReader : GTXTStorage
    {
        protected Dictionary<int, TXTcollectionpersonal> tableDic = new Dictionary<int, TXTcollectionpersonal>();

        protected static CollectionPersonalReader instance = new CollectionPersonalReader();
        public static CollectionPersonalReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Returns the dictionary itself, so changes made through it are shared by every user of
        /// the singleton.
        /// </summary>
        public Dictionary<int, TXTcollectionpersonal> TableDic
        {
            get { return tableDic; }
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTcollectionpersonal tmp = txt as TXTcollectionpersonal;
                // A duplicate id makes Add throw.
                tableDic.Add(tmp.id, tmp);
            }
        }

        public TXTcollectionpersonal GetTable(int charID)
        {
            if (tableDic.ContainsKey(charID))
            {
                return tableDic[charID];
            }
            return null;
        }
    }
}
