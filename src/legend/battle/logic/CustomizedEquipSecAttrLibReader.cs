/*
 * Singleton that indexes customized-equipment secondary-attribute rows by item id once TxtComplete
 * receives the loaded list.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class CustomizedEquipSecAttrLibReader : GTXTStorage	 {
		protected Dictionary<int, TXTcustomized_equip_sec_attr_lib> tableDic = new Dictionary<int, TXTcustomized_equip_sec_attr_lib>();

		public CustomizedEquipSecAttrLibReader() : base()
		{
		}
		

		protected static CustomizedEquipSecAttrLibReader instance = new CustomizedEquipSecAttrLibReader(); 

		public static CustomizedEquipSecAttrLibReader GetInstance() {
			return instance;
		}

		public override void TxtComplete(List<GTXT> dataList)
		{
			for (int i = 0; i < dataList.Count; i++)
			{
				GTXT gtxt =  dataList[i];
				TXTcustomized_equip_sec_attr_lib table = gtxt as TXTcustomized_equip_sec_attr_lib;
				// Keyed by item_id rather than by a row id, so two rows with the same item_id make
				// Add throw.
				tableDic.Add(table.item_id, table);
			}
		}

		public TXTcustomized_equip_sec_attr_lib GetTable(int itemId) {
			// Throws KeyNotFoundException when no row has this item id.
			return tableDic[itemId];
		}
	}
}
