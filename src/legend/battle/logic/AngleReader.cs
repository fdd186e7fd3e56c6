/*
 * Maps angle rows by id and answers angle lookups, falling back to a fixed value when an id has no
 * row.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class AngleReader : GTXTStorage
    {
        protected Dictionary<int, TXTangle> tableDic = new Dictionary<int, TXTangle>();
        
        protected static AngleReader instance = new AngleReader();
        public static AngleReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTangle tmp = txt as TXTangle;
                // The id is widened to int to serve as the key, and a repeated id makes Add throw.
                tableDic.Add((int)tmp.id, tmp);
            }
        }

        public short GetAngle(short id)
        {
            if (tableDic.ContainsKey(id))
            {
                return tableDic[id].angle;
            }
            // An unknown id returns 205 instead of throwing, and the short argument converts to
            // int for the key check above.
            return 205;
        }
       
    }
}
