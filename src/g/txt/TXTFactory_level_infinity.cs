namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///无限关卡数据表 エクセル名：LEVEL_INFINITY マスターデータ
		///</summary>
		public class TXTlevelinfinity : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. type is an sbyte, and sequence and the four
            /// item counts are short, capped at 32767. The item ids, mithril and the ten wave ids
            /// are int and start at 0.
            /// </summary>
            public TXTlevelinfinity()
            {
            }
           
			///<summary>
			///关卡id
			///</summary>
			public int id { get; set; }
			///<summary>
			///关卡名
			///</summary>
			public string name { get; set; }
			///<summary>
			///关卡说明
			///</summary>
			public string description { get; set; }
			///<summary>
			///敌方前段、敌方后段标记。(1：自由玩法。 2：道具玩法)
			///</summary>
			public sbyte type { get; set; }
			///<summary>
			///関連表(level_infinity_item)の続く limit の値
			///</summary>
			public short sequence { get; set; }
			///<summary>
			///建议等级
			///</summary>
			public int difficulty { get; set; }
			///<summary>
			///消耗的stamina
			///</summary>
			public short cost { get; set; }
			///<summary>
			///玩家的RP
			///</summary>
			public int exp { get; set; }
			///<summary>
			///战伴的RP
			///</summary>
			public int play_exp { get; set; }
			///<summary>
			///获得的钱币数
			///</summary>
			public int money { get; set; }
			///<summary>
			///获得的Mithril数
			///</summary>
			public int mithril { get; set; }
			///<summary>
			///item1 道具占位
			///</summary>
			public int item1 { get; set; }
			///<summary>
			///item_num1 道具数量
			///</summary>
			public short item_num1 { get; set; }
			///<summary>
			///item2 道具占位
			///</summary>
			public int item2 { get; set; }
			///<summary>
			///item_num2 道具数量
			///</summary>
			public short item_num2 { get; set; }
			///<summary>
			///item3 道具占位
			///</summary>
			public int item3 { get; set; }
			///<summary>
			///item_num3 道具数量
			///</summary>
			public short item_num3 { get; set; }
			///<summary>
			///item4 道具占位
			///</summary>
			public int item4 { get; set; }
			///<summary>
			///item_num4 道具数量
			///</summary>
			public short item_num4 { get; set; }
			///<summary>
			///敌方波1ID
			///</summary>
			public int enemy_wave_1 { get; set; }
			///<summary>
			///敌方波2ID
			///</summary>
			public int enemy_wave_2 { get; set; }
			///<summary>
			///敌方波3ID
			///</summary>
			public int enemy_wave_3 { get; set; }
			///<summary>
			///敌方波4ID
			///</summary>
			public int enemy_wave_4 { get; set; }
			///<summary>
			///敌方波5ID
			///</summary>
			public int enemy_wave_5 { get; set; }
			///<summary>
			///敌方波6ID
			///</summary>
			public int enemy_wave_6 { get; set; }
			///<summary>
			///敌方波7ID
			///</summary>
			public int enemy_wave_7 { get; set; }
			///<summary>
			///敌方波8ID
			///</summary>
			public int enemy_wave_8 { get; set; }
			///<summary>
			///敌方波9ID
			///</summary>
			public int enemy_wave_9 { get; set; }
			///<summary>
			///敌方波10ID
			///</summary>
			public int enemy_wave_10 { get; set; }

        }
    }
}
