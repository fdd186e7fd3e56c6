namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///光之表关卡数据表 エクセル名：LEVEL_SP マスターデータ
		///</summary>
		public class TXTlevelsp : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. type is an sbyte. The four drop_icon columns
            /// are strings here rather than the ints used in the plain level row, so each must be
            /// parsed and starts at null.
            /// </summary>
            public TXTlevelsp()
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
			///建议等级
			///</summary>
			public int difficulty { get; set; }
			///<summary>
			///伙伴化方法
			///</summary>
			public sbyte type { get; set; }
			///<summary>
			///伙伴化条件1
			///</summary>
			public int type_config1 { get; set; }
			///<summary>
			///前置关卡ID
			///</summary>
			public int pre_id { get; set; }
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
			///drop1掉落id(战斗，ITEM，英雄化材料，伙伴化材料，仕事，INSTANCE,进化素材，转职素材，九玉玺原石，武器升阶材料，防具升阶材料，进入关卡的道具字段)
			///</summary>
			public string drop_icon1 { get; set; }
			///<summary>
			///drop2掉落id。不使用为-1。
			///</summary>
			public string drop_icon2 { get; set; }
			///<summary>
			///drop3掉落id。不使用为-1。
			///</summary>
			public string drop_icon3 { get; set; }
			///<summary>
			///drop4掉落id。不使用为-1。
			///</summary>
			public string drop_icon4 { get; set; }

        }
    }
}
