/*
 * Stores collection rank bands and finds the band whose inclusive rank_min to rank_max range holds
 * a given rank.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
	public class CollectionRankReader : GTXTStorage {
    	
    	protected Dictionary<int, TXTcollectionrank> tableDic = new Dictionary<int, TXTcollectionrank>();
    
    	protected static CollectionRankReader instance = new CollectionRankReader();       // 静态变量instance
    	public static CollectionRankReader GetInstance(){
    		return instance;
    	}

		public override void TxtComplete (List<GTXT> dataList)
		{
			// Keys are load positions 0, 1, 2 and onward, so rows never collide however their
			// fields repeat.
			int idx = 0;
			foreach(GTXT txt in dataList)
			{
				TXTcollectionrank tmp = txt as TXTcollectionrank;
                tableDic.Add(idx, tmp);
                idx++;
			}
		}

		/// <summary>
		/// Scans every band, so bands 1 to 10 and 11 to 50 return the second for rank 11.
		/// Overlapping bands yield the first match found, and a rank in no band gives null.
		/// </summary>
		public TXTcollectionrank GetTable(int nowRank)
		{
			foreach (TXTcollectionrank tmp in tableDic.Values)
			{
				if (tmp.rank_min <= nowRank && nowRank <= tmp.rank_max)
				{
					return tmp;
				}
			}

			return null;
		}
    }
}
