namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///曜日屋关卡数据表 エクセル名：LEVEL_DAILY マスターデータ
		///</summary>
		public class TXTleveldaily : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. cond_weekday, type and enter_need_item_num are
            /// sbyte, capped at 127. limit, player_level_limit and cost are short. Each wave slot
            /// has an int id and a string random_enemy_wave entry. The ints start at 0 and the
            /// strings at null until assigned.
            /// </summary>
            public TXTleveldaily()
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
			///开放的星期
			///</summary>
			public sbyte cond_weekday { get; set; }
			///<summary>
			///gemID
			///</summary>
			public short limit { get; set; }
			///<summary>
			///INSTANCE类型
			///</summary>
			public sbyte type { get; set; }
			///<summary>
			///组ID
			///</summary>
			public int group { get; set; }
			///<summary>
			///ticket要求ID
			///</summary>
			public int enter_need_item_id { get; set; }
			///<summary>
			///ticket消耗数量
			///</summary>
			public sbyte enter_need_item_num { get; set; }
			///<summary>
			///时限
			///</summary>
			public int enter_time_limit { get; set; }
			///<summary>
			///关卡说明
			///</summary>
			public string description { get; set; }
			///<summary>
			///建议等级
			///</summary>
			public int difficulty { get; set; }
			///<summary>
			///等级下限
			///</summary>
			public short player_level_limit { get; set; }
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
			///<summary>
			///随机敌方波1ID
			///</summary>
			public string random_enemy_wave_1 { get; set; }
			///<summary>
			///随机敌方波2ID
			///</summary>
			public string random_enemy_wave_2 { get; set; }
			///<summary>
			///随机敌方波3ID
			///</summary>
			public string random_enemy_wave_3 { get; set; }
			///<summary>
			///随机敌方波4ID
			///</summary>
			public string random_enemy_wave_4 { get; set; }
			///<summary>
			///随机敌方波5ID
			///</summary>
			public string random_enemy_wave_5 { get; set; }
			///<summary>
			///随机敌方波6ID
			///</summary>
			public string random_enemy_wave_6 { get; set; }
			///<summary>
			///随机敌方波7ID
			///</summary>
			public string random_enemy_wave_7 { get; set; }
			///<summary>
			///随机敌方波8ID
			///</summary>
			public string random_enemy_wave_8 { get; set; }
			///<summary>
			///随机敌方波9ID
			///</summary>
			public string random_enemy_wave_9 { get; set; }
			///<summary>
			///随机敌方波10ID
			///</summary>
			public string random_enemy_wave_10 { get; set; }

        }
    }
}
