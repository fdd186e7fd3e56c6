/*
 * Stores FAQ category rows keyed by a short id and exposes them by id, or through GetEnumerator so
 * callers can foreach over the reader itself.
 */
using System;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.txt;
using LitJson;
using UnityEngine;
using Object = System.Object;

namespace legend.battle.logic
{
	public class FaqCategoryReader : GTXTStorage
	{
		protected Dictionary<short, TXTFactory.TXTfaq_category> tableDic = new Dictionary<short, TXTFactory.TXTfaq_category> ();

		public FaqCategoryReader ()
		{
		}

		protected static FaqCategoryReader instance = new FaqCategoryReader ();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static FaqCategoryReader GetInstance ()
		{
			return instance;
		}

		/// <summary>
		/// 表读取完毕后的回调
		/// </summary>
		public override void TxtComplete ( List<GTXT> dataList )
		{
			foreach ( GTXT storage in dataList )
			{
				TXTFactory.TXTfaq_category table = ( TXTFactory.TXTfaq_category ) storage;
				tableDic.Add ( table.id, table );
			}
		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="id">标识</param>
		public TXTFactory.TXTfaq_category GetTable ( sbyte id )
		{
			// The sbyte argument widens to short, so keys above 127 cannot be reached through this
			// method; a miss returns null.
			if ( tableDic.ContainsKey ( id ) )
			{
				return tableDic [id];
			}
			return null;
		}

		public  Dictionary<short, TXTFactory.TXTfaq_category> .Enumerator GetEnumerator ()
		{
			// Yields key/value pairs; adding rows while enumerating throws
			// InvalidOperationException.
			return tableDic.GetEnumerator ();
		}
	}
}
