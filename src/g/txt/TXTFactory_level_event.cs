namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///進展關卡数据表 エクセル名：LEVEL_EVENT マスターデータ
		///</summary>
		public class TXTlevelevent : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. cond_event is a string, while period is an int.
            /// limit and cost are short, and the ten wave ids start at 0.
            /// </summary>
            public TXTlevelevent()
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
			///组ID
			///</summary>
			public int group { get; set; }
			///<summary>
			///进展指定事项
			///</summary>
			public string cond_event { get; set; }
			///<summary>
			///时限
			///</summary>
			public int period { get; set; }
			///<summary>
			///gemID
			///</summary>
			public short limit { get; set; }
			///<summary>
			///关卡说明
			///</summary>
			public string description { get; set; }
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
