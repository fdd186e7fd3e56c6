namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///CHARACTER AWAKEN表 エクセル名：CHARACTER_AWAKEN マスターデータ
		///</summary>
		public class TXTcharacter_awaken : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. Every cost group runs from index 0 to 5, one
            /// slot per stat, so the same index in attr, gold, item_num and stone_num refers to the
            /// same stat. awaken_level is an sbyte, attr and item_num are short, and gold and
            /// stone_num are int.
            /// </summary>
            public TXTcharacter_awaken()
            {
            }
           
			///<summary>
			///觉醒表-等级
			///</summary>
			public sbyte awaken_level { get; set; }
			///<summary>
			///生命值 升級上限 值
			///</summary>
			public short awaken_attr_0 { get; set; }
			///<summary>
			///力量 升級上限 值
			///</summary>
			public short awaken_attr_1 { get; set; }
			///<summary>
			///防御 升級上限 值
			///</summary>
			public short awaken_attr_2 { get; set; }
			///<summary>
			///知力 升級上限 值
			///</summary>
			public short awaken_attr_3 { get; set; }
			///<summary>
			///魔抗 升級上限 值
			///</summary>
			public short awaken_attr_4 { get; set; }
			///<summary>
			///速度 升級上限 值
			///</summary>
			public short awaken_attr_5 { get; set; }
			///<summary>
			///生命值 升級上限 kakusei - 1
			///</summary>
			public int awaken_gold_0 { get; set; }
			///<summary>
			///力量 升級上限 kakusei - 1
			///</summary>
			public int awaken_gold_1 { get; set; }
			///<summary>
			///防御 升級上限 kakusei - 1
			///</summary>
			public int awaken_gold_2 { get; set; }
			///<summary>
			///知力 升級上限 kakusei - 1
			///</summary>
			public int awaken_gold_3 { get; set; }
			///<summary>
			///魔抗 升級上限 kakusei - 1
			///</summary>
			public int awaken_gold_4 { get; set; }
			///<summary>
			///速度 升級上限 kakusei - 1
			///</summary>
			public int awaken_gold_5 { get; set; }
			///<summary>
			///生命值 升級上限 kakusei - 1
			///</summary>
			public short awaken_item_num_0 { get; set; }
			///<summary>
			///力量 升級上限 kakusei - 1
			///</summary>
			public short awaken_item_num_1 { get; set; }
			///<summary>
			///防御 升級上限 kakusei - 1
			///</summary>
			public short awaken_item_num_2 { get; set; }
			///<summary>
			///知力 升級上限 kakusei - 1
			///</summary>
			public short awaken_item_num_3 { get; set; }
			///<summary>
			///魔抗 升級上限 kakusei - 1
			///</summary>
			public short awaken_item_num_4 { get; set; }
			///<summary>
			///速度 升級上限 kakusei - 1
			///</summary>
			public short awaken_item_num_5 { get; set; }
			///<summary>
			///生命值 升級上限 kakusei - 1 
			///</summary>
			public int awaken_stone_num_0 { get; set; }
			///<summary>
			///力量 升級上限 kakusei - 1 
			///</summary>
			public int awaken_stone_num_1 { get; set; }
			///<summary>
			///防御 升級上限 kakusei - 1 
			///</summary>
			public int awaken_stone_num_2 { get; set; }
			///<summary>
			///知力 升級上限 kakusei - 1 
			///</summary>
			public int awaken_stone_num_3 { get; set; }
			///<summary>
			///魔抗 升級上限 kakusei - 1 
			///</summary>
			public int awaken_stone_num_4 { get; set; }
			///<summary>
			///速度 升級上限 kakusei - 1 
			///</summary>
			public int awaken_stone_num_5 { get; set; }

        }
    }
}
