/*
 * Indexes condition rows by id on a shared instance and returns a condition's text.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
	public class ConditionReader : GTXTStorage {
    	
    	protected Dictionary<int, TXTcondition> tableDic = new Dictionary<int, TXTcondition>();
    
    	protected static ConditionReader instance = new ConditionReader();       // 静态变量instance
    	public static ConditionReader GetInstance(){
    		return instance;
    	}

		public override void TxtComplete (List<GTXT> dataList)
		{
			foreach(GTXT txt in dataList)
			{
				TXTcondition tmp = txt as TXTcondition;
                // A repeated id makes Add throw during loading.
                tableDic.Add(tmp.id, tmp);
			}
		}

        /// <summary>
        /// Reads the condition field directly, and an unknown id throws KeyNotFoundException.
        /// </summary>
        public string GetConditionDesc(int id)
        {
            return tableDic[id].condition;
        }
    }
}
