//配置读取
using UnityEngine;
using System.Collections.Generic;


//表格读取类
using g.txt;
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class AchievementReader: GTXTStorage
	{
		// 根据ID取数据
		protected Dictionary<int,TXTachievement> tableDic1 = new Dictionary<int, TXTachievement> ();
		// 根据分类取第一级
		protected Dictionary<int,Dictionary<int,TXTachievement>> tableDic2 = new Dictionary<int, Dictionary<int, TXTachievement>> ();

		public AchievementReader ()
		{
		}

		protected static AchievementReader instance = new AchievementReader();

		public static AchievementReader GetInstance() {
			return instance;
		}

		//TXT Complete
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT txtData in dataList)
			{
				TXTachievement data = txtData as TXTachievement;
				// Each row is indexed twice, by id and then by line and sequence, so a repeated
				// id, or a repeated sequence within one line, throws.
				tableDic1.Add(data.id,data);
				if (!tableDic2.ContainsKey((int)data.line)) {
					// The first row seen for a line creates that line's inner map.
					tableDic2.Add ((int)data.line, new Dictionary<int, TXTachievement> ());
				}
				tableDic2 [(int)data.line].Add ((int)data.sequence, data);
			}
		}

		public TXTachievement GetTable(int id) {
			if (tableDic1.ContainsKey(id)) {
				return tableDic1 [id];
			}
			return null;
		}

		public TXTachievement GetTableOfSequence1(int line){
			if (tableDic2.ContainsKey(line)) {
				// A known line that has no sequence-1 row throws here instead of returning null.
				return tableDic2 [line] [1];
			}
			return null;
		}

		public List<TXTachievement> GetListOfSequence1(){
			List<TXTachievement> resultList = new List<TXTachievement> ();
			// Takes the sequence-1 row of every line, so each line must have one or this throws.
			foreach (KeyValuePair<int, Dictionary<int, TXTachievement>> kv in tableDic2) {
				resultList.Add (kv.Value [1]);
			}
			return resultList;
		}
	}
}
