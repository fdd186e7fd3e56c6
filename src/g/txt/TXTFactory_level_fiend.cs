namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///芬里厄袭来关卡数据表 エクセル名：LEVEL_FIEND マスターデータ
		///</summary>
		public class TXTlevelfiend : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. cost, play_exp, money, all ten waves and the
            /// four drop columns are strings, so each must be parsed before use and starts at null.
            /// Only id, type, difficulty and exp are numeric.
            /// </summary>
            public TXTlevelfiend()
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
			///关卡分类
			///</summary>
			public sbyte type { get; set; }
			///<summary>
			///建议等级
			///</summary>
			public int difficulty { get; set; }
			///<summary>
			///消耗的stamina
			///</summary>
			public string cost { get; set; }
			///<summary>
			///玩家的RP
			///</summary>
			public int exp { get; set; }
			///<summary>
			///战伴的RP
			///</summary>
			public string play_exp { get; set; }
			///<summary>
			///获得的钱币数
			///</summary>
			public string money { get; set; }
			///<summary>
			///敌方波1ID
			///</summary>
			public string enemy_wave_1 { get; set; }
			///<summary>
			///敌方波2ID
			///</summary>
			public string enemy_wave_2 { get; set; }
			///<summary>
			///敌方波3ID
			///</summary>
			public string enemy_wave_3 { get; set; }
			///<summary>
			///敌方波4ID
			///</summary>
			public string enemy_wave_4 { get; set; }
			///<summary>
			///敌方波5ID
			///</summary>
			public string enemy_wave_5 { get; set; }
			///<summary>
			///敌方波6ID
			///</summary>
			public string enemy_wave_6 { get; set; }
			///<summary>
			///敌方波7ID
			///</summary>
			public string enemy_wave_7 { get; set; }
			///<summary>
			///敌方波8ID
			///</summary>
			public string enemy_wave_8 { get; set; }
			///<summary>
			///敌方波9ID
			///</summary>
			public string enemy_wave_9 { get; set; }
			///<summary>
			///敌方波10ID
			///</summary>
			public string enemy_wave_10 { get; set; }
			///<summary>
			///drop1掉落权重（-1:1人，0.5:2人，0.2:5人）
			///</summary>
			public string drop_icon1 { get; set; }
			///<summary>
			///drop2掉落权重（-1:1人，0.5:2人，0.2:5人。不使用时为0）
			///</summary>
			public string drop_icon2 { get; set; }
			///<summary>
			///drop3掉落权重（-1:1人，0.5:2人，0.2:5人。不使用时为0）
			///</summary>
			public string drop_icon3 { get; set; }
			///<summary>
			///drop4掉落权重（-1:1人，0.5:2人，0.2:5人。不使用时为0）
			///</summary>
			public string drop_icon4 { get; set; }
			///<summary>
			///地图图片名
			///</summary>
			public string stage_pic { get; set; }

        }
    }
}
