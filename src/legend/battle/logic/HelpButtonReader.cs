/*
 * Keeps one help button row per group, keyed by the row's group field rather than an id, and
 * returns it by group or null.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.txt;
using LitJson;
using UnityEngine;

namespace legend.battle.logic
{
	public class HelpButtonReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXThelp_button> tableDic = new Dictionary<int, TXTFactory.TXThelp_button>();

		public HelpButtonReader()
		{
		}

		protected static HelpButtonReader instance = new HelpButtonReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static HelpButtonReader GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// 表读取完毕后的回调
		/// </summary>
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT storage in dataList)
			{
				TXTFactory.TXThelp_button table = (TXTFactory.TXThelp_button)storage;
				// Two rows sharing a group throw ArgumentException, so each group may appear only
				// once in the file.
				tableDic.Add(table.group, table);
			}
		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="groupId">标识</param>
		public TXTFactory.TXThelp_button GetTable(int groupId)
		{
			if(tableDic.ContainsKey(groupId))
			{
				return tableDic[groupId];
			}
			// Callers must handle null for an unknown group.
			return null;
		}
	}
}
