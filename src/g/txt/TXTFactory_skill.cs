namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///技能词库 エクセル名：SKILL マスターデータ
		///</summary>
		public class TXTskill : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. Three buff groups each repeat id, target,
            /// condition and turns. per and range are strings, while the two tags are sbyte.
            /// </summary>
            public TXTskill()
            {
            }
           
			///<summary>
			///技能id
			///</summary>
			public int id { get; set; }
			///<summary>
			///技能等级
			///</summary>
			public int lv { get; set; }
			///<summary>
			///显示名
			///</summary>
			public string name { get; set; }
			///<summary>
			///说明文
			///</summary>
			public string description { get; set; }
			///<summary>
			///菜单时的说明文
			///</summary>
			public string description2 { get; set; }
			///<summary>
			///使用「击中」的话就写的技能图标
			///</summary>
			public short icon { get; set; }
			///<summary>
			///消耗MP（DISPLAY_1为5时是技能发动回合数，0时候封印技能）
			///</summary>
			public int mp { get; set; }
			///<summary>
			///击中时(1：单体 2：全体	3：十字 4：需要キャラ相对位置指定)
			///</summary>
			public int type { get; set; }
			///<summary>
			///AI识别tag列
			///</summary>
			public int ai_tag { get; set; }
			///<summary>
			///技能指令时（/SE1/SE2/SE3/ALL/BACK1~ALL/FRONT1~ALL/BACK1~2：后面1~2行，FRONT1~3：前面1~3行）
			///</summary>
			public string range { get; set; }
			///<summary>
			///属性类型（0:无，1:火，2:雷，4:风，8:光，16:闇、32:无属性、）
			///</summary>
			public int attrribute { get; set; }
			///<summary>
			///伤害系数（扩大10倍）
			///</summary>
			public int damage { get; set; }
			///<summary>
			///击中数
			///</summary>
			public int skill_max { get; set; }
			///<summary>
			///不同击中数中的攻击比率
			///</summary>
			public string per { get; set; }
			///<summary>
			///命中影响值
			///</summary>
			public int accuracy_1 { get; set; }
			///<summary>
			///暴击影响值
			///</summary>
			public int critical { get; set; }
			///<summary>
			///攻击次数
			///</summary>
			public int times_1 { get; set; }
			///<summary>
			///动画指定值
			///</summary>
			public int move { get; set; }
			///<summary>
			///效果分类
			///</summary>
			public int display_1 { get; set; }
			///<summary>
			///预设生命值变动参数
			///</summary>
			public int health { get; set; }
			///<summary>
			///生命值计算用系数
			///</summary>
			public int health_factor { get; set; }
			///<summary>
			///附加效果 持续效果ID
			///</summary>
			public int buff_1 { get; set; }
			///<summary>
			///持续效果 对象
			///</summary>
			public int buff_1_target { get; set; }
			///<summary>
			///持续效果 条件
			///</summary>
			public int buff_1_condition { get; set; }
			///<summary>
			///持续效果 持续回合
			///</summary>
			public int buff_1_turns { get; set; }
			///<summary>
			///附加效果 持续效果ID
			///</summary>
			public int buff_2 { get; set; }
			///<summary>
			///持续效果 对象
			///</summary>
			public int buff_2_target { get; set; }
			///<summary>
			///持续效果 条件
			///</summary>
			public int buff_2_condition { get; set; }
			///<summary>
			///持续效果 持续回合
			///</summary>
			public int buff_2_turns { get; set; }
			///<summary>
			///附加效果 持续效果ID
			///</summary>
			public int buff_3 { get; set; }
			///<summary>
			///持续效果 对象
			///</summary>
			public int buff_3_target { get; set; }
			///<summary>
			///持续效果 条件
			///</summary>
			public int buff_3_condition { get; set; }
			///<summary>
			///持续效果 持续回合
			///</summary>
			public int buff_3_turns { get; set; }
			///<summary>
			///tag_attack
			///</summary>
			public sbyte tag_attack { get; set; }
			///<summary>
			///tag_health
			///</summary>
			public sbyte tag_health { get; set; }

        }
    }
}
