namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///CHARACTER ID表 エクセル名：CHARACTER マスターデータ
		///</summary>
		public class TXTcharacter : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. show_icon, type, rare, exp_type and awaken_type
            /// are sbyte, capped at 127, while maxlv, spd, group and the two races are short.
            /// ismaterial is a bool that starts at false. Each skill_N id sits beside its own
            /// description string. All numbers start at 0 and all strings at null.
            /// </summary>
            public TXTcharacter()
            {
            }
           
			///<summary>
			///数据库ID
			///</summary>
			public int id { get; set; }
			///<summary>
			///名称
			///</summary>
			public string name { get; set; }
			///<summary>
			///脚步声记号
			///</summary>
			public string footstep { get; set; }
			///<summary>
			///类型图标（与道具共用，根据TYPE或者类型名字区分）
			///</summary>
			public int icon { get; set; }
			///<summary>
			///是否显示头像 0：不显示 1：显示
			///</summary>
			public sbyte show_icon { get; set; }
			///<summary>
			///属性
			///</summary>
			public string element { get; set; }
			///<summary>
			///属性（显示）
			///</summary>
			public string element_txt { get; set; }
			///<summary>
			///种族1
			///</summary>
			public short race1 { get; set; }
			///<summary>
			///种族2
			///</summary>
			public short race2 { get; set; }
			///<summary>
			///可进化素材化的可能性与否（策划用，程序并无任何作用）
			///</summary>
			public bool ismaterial { get; set; }
			///<summary>
			///台词
			///</summary>
			public string comment { get; set; }
			///<summary>
			///类型
			///</summary>
			public sbyte type { get; set; }
			///<summary>
			///稀有度
			///</summary>
			public sbyte rare { get; set; }
			///<summary>
			///AI ID
			///</summary>
			public int ai_id { get; set; }
			///<summary>
			///最大等级
			///</summary>
			public short maxlv { get; set; }
			///<summary>
			///经验值
			///</summary>
			public int exp { get; set; }
			///<summary>
			///经验值类型
			///</summary>
			public sbyte exp_type { get; set; }
			///<summary>
			///觉醒类型
			///</summary>
			public sbyte awaken_type { get; set; }
			///<summary>
			///分解获得道具ID
			///</summary>
			public int resolve_item_id { get; set; }
			///<summary>
			///分解获得道具数量
			///</summary>
			public int resolve_item_num { get; set; }
			///<summary>
			///最大生命值
			///</summary>
			public int hp_max { get; set; }
			///<summary>
			///最大力量
			///</summary>
			public int str_max { get; set; }
			///<summary>
			///最大防御
			///</summary>
			public int def_max { get; set; }
			///<summary>
			///最大知力
			///</summary>
			public int int_max { get; set; }
			///<summary>
			///最大魔抗
			///</summary>
			public int res_max { get; set; }
			///<summary>
			///技能A
			///</summary>
			public int skill_1 { get; set; }
			///<summary>
			///技能A说明
			///</summary>
			public string skill_1_description { get; set; }
			///<summary>
			///技能B
			///</summary>
			public int skill_2 { get; set; }
			///<summary>
			///技能B说明
			///</summary>
			public string skill_2_description { get; set; }
			///<summary>
			///技能C
			///</summary>
			public int skill_3 { get; set; }
			///<summary>
			///技能C说明
			///</summary>
			public string skill_3_description { get; set; }
			///<summary>
			///MP回复
			///</summary>
			public int skill_4 { get; set; }
			///<summary>
			///技能4(mpcost回复)说明
			///</summary>
			public string skill_4_description { get; set; }
			///<summary>
			///专精1（被动技能）
			///</summary>
			public int p_skill_1 { get; set; }
			///<summary>
			///专精2（被动技能）
			///</summary>
			public int p_skill_2 { get; set; }
			///<summary>
			///专精3（被动技能）
			///</summary>
			public int p_skill_3 { get; set; }
			///<summary>
			///HP
			///</summary>
			public int hp { get; set; }
			///<summary>
			///生命值 成长
			///</summary>
			public int hp_grow { get; set; }
			///<summary>
			///MP
			///</summary>
			public int mp { get; set; }
			///<summary>
			///力量
			///</summary>
			public int str { get; set; }
			///<summary>
			///力量 成长
			///</summary>
			public int str_grow { get; set; }
			///<summary>
			///防御
			///</summary>
			public int def { get; set; }
			///<summary>
			///防御 成长
			///</summary>
			public int def_grow { get; set; }
			///<summary>
			///知力
			///</summary>
			public int inte { get; set; }
			///<summary>
			///知力 成长
			///</summary>
			public int inte_grow { get; set; }
			///<summary>
			///魔抗
			///</summary>
			public int res { get; set; }
			///<summary>
			///魔抗 成长
			///</summary>
			public int res_grow { get; set; }
			///<summary>
			///SPD
			///</summary>
			public short spd { get; set; }
			///<summary>
			///动画类型
			///</summary>
			public short group { get; set; }
			///<summary>
			///显示的英雄化角色
			///</summary>
			public int show_id { get; set; }

        }
    }
}
