namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///商店 エクセル名：DUNGEON_SHOP_EVENT マスターデータ
		///</summary>
		public class TXTdungeonshop_event : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. stock and price are short, so each holds at
            /// most 32767. item_type is an sbyte.
            /// </summary>
            public TXTdungeonshop_event()
            {
            }
           
			///<summary>
			///ID
			///</summary>
			public int id { get; set; }
			///<summary>
			///物品类型
			///</summary>
			public sbyte item_type { get; set; }
			///<summary>
			///物品ID
			///</summary>
			public int item_id { get; set; }
			///<summary>
			///库存
			///</summary>
			public short stock { get; set; }
			///<summary>
			///活动时特价
			///</summary>
			public short price { get; set; }

        }
    }
}
