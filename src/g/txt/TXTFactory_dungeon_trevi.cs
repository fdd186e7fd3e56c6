namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///魔法词库 エクセル名：DUNGEON_TREVI マスターデータ
		///</summary>
		public class TXTdungeontrevi : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. value and duration are short, while the prices
            /// and weights are int. Separate event columns sit beside price and weight, and all of
            /// them start at 0.
            /// </summary>
            public TXTdungeontrevi()
            {
            }
           
			///<summary>
			///ID
			///</summary>
			public int id { get; set; }
			///<summary>
			///类型
			///</summary>
			public sbyte type { get; set; }
			///<summary>
			///说明
			///</summary>
			public string description { get; set; }
			///<summary>
			///效果值
			///</summary>
			public short value { get; set; }
			///<summary>
			///持续回合
			///</summary>
			public short duration { get; set; }
			///<summary>
			///基础价格
			///</summary>
			public int price { get; set; }
			///<summary>
			///活动时特价
			///</summary>
			public int price_event { get; set; }
			///<summary>
			///基础权重
			///</summary>
			public int weight { get; set; }
			///<summary>
			///活动时基础权重
			///</summary>
			public int weight_event { get; set; }

        }
    }
}
