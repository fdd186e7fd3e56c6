namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///关卡数据表 エクセル名：LEVEL マスターデータ
		///</summary>
		public class TXTlevel : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. hard_mark, story_mark and both daily count
            /// columns are sbyte, so they cap at 127. quick_clear_consume and the three mission
            /// values are strings, not numbers. The ten wave ids and four drop icons start at 0,
            /// and the string columns start at null until assigned.
            /// </summary>
            public TXTlevel()
            {
            }
           
			///<summary>
			///关卡id
			///</summary>
			public int id { get; set; }
			///<summary>
			///前置关卡id
			///</summary>
			public int pre_id { get; set; }
			///<summary>
			///困难关卡显示标记（1 困难关卡）
			///</summary>
			public sbyte hard_mark { get; set; }
			///<summary>
			///剧情显示（STORY）标记（10010000 1个玩家经验）
			///</summary>
			public sbyte story_mark { get; set; }
			///<summary>
			///关卡名
			///</summary>
			public string name { get; set; }
			///<summary>
			///建议等级
			///</summary>
			public int difficulty { get; set; }
			///<summary>
			///掉落id
			///</summary>
			public int cost { get; set; }
			///<summary>
			///关卡每日最大挑战次数
			///</summary>
			public sbyte clear_times_per_day { get; set; }
			///<summary>
			///关卡每日最大扫荡次数
			///</summary>
			public sbyte quick_clear_times_per_day { get; set; }
			///<summary>
			///扫荡消耗
			///</summary>
			public string quick_clear_consume { get; set; }
			///<summary>
			///玩家经验奖励
			///</summary>
			public int exp { get; set; }
			///<summary>
			///伙伴经验奖励
			///</summary>
			public int play_exp { get; set; }
			///<summary>
			///钱币奖励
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
			///事件1图标
			///</summary>
			public int drop_icon1 { get; set; }
			///<summary>
			///事件2图标
			///</summary>
			public int drop_icon2 { get; set; }
			///<summary>
			///事件3图标
			///</summary>
			public int drop_icon3 { get; set; }
			///<summary>
			///事件4图标
			///</summary>
			public int drop_icon4 { get; set; }
			///<summary>
			///地图图片名
			///</summary>
			public string stage_pic { get; set; }
			///<summary>
			///任務1ID
			///</summary>
			public int mission1_id { get; set; }
			///<summary>
			///任務1值
			///</summary>
			public string mission1_value { get; set; }
			///<summary>
			///任務2ID
			///</summary>
			public int mission2_id { get; set; }
			///<summary>
			///任務2值
			///</summary>
			public string mission2_value { get; set; }
			///<summary>
			///任務3ID
			///</summary>
			public int mission3_id { get; set; }
			///<summary>
			///任務3值
			///</summary>
			public string mission3_value { get; set; }
			///<summary>
			///任務1报酬
			///</summary>
			public int mission1_award { get; set; }
			///<summary>
			///任務2报酬
			///</summary>
			public int mission2_award { get; set; }
			///<summary>
			///任務3报酬
			///</summary>
			public int mission3_award { get; set; }

        }
    }
}
