//配置读取
using UnityEngine;
using System.Collections.Generic;


//表格读取类
using g.txt;
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	/// <summary>
	/// Holds every loaded ai row in one shared instance, keyed by ai_id.
	/// </summary>
	public class AIReader: GTXTStorage
	{
		protected Dictionary<int,TXTai> tableDic = new Dictionary<int, TXTai> ();

		public AIReader ()
		{
		}

		protected static AIReader instance = new AIReader();

		public static AIReader GetInstance() {
			return instance;
		}

		//TXT Complete
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT txtData in dataList)
			{
				TXTai data = txtData as TXTai;
                // Add throws on a repeated ai_id, and a row that is not a TXTai becomes null and
                // fails here.
                tableDic.Add(data.ai_id,data);
			}
		}

		public TXTai GetTable(int id) {
            // Throws KeyNotFoundException for an unknown id rather than returning null.
            return tableDic[id];
		}
	}
}
