/*
 * Loads TXTsecondary_attribute rows into a singleton dictionary keyed by secondary_attribute_id
 * and looks them up by that id.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
	public class SecondaryAttributeReader : GTXTStorage 
	{
		protected Dictionary<int, TXTFactory.TXTsecondary_attribute> tableDic = new Dictionary<int, TXTFactory.TXTsecondary_attribute>();

		protected static SecondaryAttributeReader instance = new SecondaryAttributeReader();
		public static SecondaryAttributeReader GetInstance()
		{
			return instance;
		}
		
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT data in dataList)
			{
				TXTFactory.TXTsecondary_attribute table = (TXTFactory.TXTsecondary_attribute)data;
				// Add throws if two rows share secondary_attribute_id.
				tableDic.Add(table.secondary_attribute_id, table);
			}
		}

		/// <summary>
		/// Returns null rather than throwing for an unknown id.
		/// </summary>
		public TXTFactory.TXTsecondary_attribute GetTable(int id)
		{
			if (tableDic.ContainsKey(id))
			{
				return tableDic[id];
			}
			return null;
		}
	}
}
