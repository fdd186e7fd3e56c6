/*
 * Indexes gift rows by gift_id and turns a row's item string into a list of PItem objects.
 */
using System;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.txt;
using LitJson;
using UnityEngine;

namespace legend.battle.logic
{
	/// <summary>
	/// 礼包码
	/// </summary>
	public class GiftReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTgift> tableDic = new Dictionary<int, TXTFactory.TXTgift>();

		public GiftReader()
		{
		}
		
		protected static GiftReader instance = new GiftReader();
		
		public static GiftReader GetInstance()
		{
			return instance;
		}
		
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT storage in dataList)
			{
				TXTFactory.TXTgift table = (TXTFactory.TXTgift)storage;
				tableDic.Add(table.gift_id, table);
			}
		}
		
		public TXTFactory.TXTgift GetTable(int id)
		{
			// An unknown id throws KeyNotFoundException.
			return tableDic[id];
		}

        /// <summary>
        /// Parses comma-separated id:count pairs; "101:2,205:1" yields item 101 with count 2 and
        /// item 205 with count 1. An empty part or a missing colon throws, and a count outside
        /// -128..127 throws OverflowException.
        /// </summary>
        public List<PItem> AnalyseItemStr(string itemStr)
        {
            List<PItem> pItems = new List<PItem>();
            string[] itemList = itemStr.Split(new char[] { ',' });
            foreach (string s in itemList)
            {
                string[] info = s.Split(new char[] { ':' });
                int id = int.Parse(info[0]);
                sbyte num = sbyte.Parse(info[1]);

                PItem pItem = new PItem();
                pItem.itemId = id;
                pItem.num = num;

                pItems.Add(pItem);
            }

            return pItems;
        }

        public List<PItem> AnalyseItemStr(TXTFactory.TXTgift txtGift)
        {
            // A null txtGift or a null items field throws NullReferenceException.
            return AnalyseItemStr(txtGift.items);
        }
	}
}
