namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///敌方数据表 エクセル名：ENEMY マスターデータ
		///</summary>
		public class TXTenemy : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. Every stat, every equipment slot and all three
            /// drop libraries are int and start at 0. pskill is a string that starts at null, so
            /// code reading passives must handle an unassigned value.
            /// </summary>
            public TXTenemy()
            {
            }
           
			///<summary>
			///敌方id
			///</summary>
			public int id { get; set; }
			///<summary>
			///等级id
			///</summary>
			public int no { get; set; }
			///<summary>
			///敌方等级
			///</summary>
			public int lv { get; set; }
			///<summary>
			///最大生命值 系数
			///</summary>
			public int hp { get; set; }
			///<summary>
			///最大力量 系数
			///</summary>
			public int str { get; set; }
			///<summary>
			///最大知力 系数
			///</summary>
			public int inte { get; set; }
			///<summary>
			///最大防御 系数
			///</summary>
			public int def { get; set; }
			///<summary>
			///最大魔抗 系数
			///</summary>
			public int res { get; set; }
			///<summary>
			///速度 补正系数
			///</summary>
			public int spd { get; set; }
			///<summary>
			///装备头盔id
			///</summary>
			public int helmet { get; set; }
			///<summary>
			///装备武器id
			///</summary>
			public int weapon { get; set; }
			///<summary>
			///装备铠甲id
			///</summary>
			public int armor { get; set; }
			///<summary>
			///装备配饰id
			///</summary>
			public int accessory { get; set; }
			///<summary>
			///固定掉落获得物品
			///</summary>
			public int drop_lib1 { get; set; }
			///<summary>
			///敌方道具掉落料理词库
			///</summary>
			public int drop_lib2 { get; set; }
			///<summary>
			///敌方道具掉落材料词库
			///</summary>
			public int drop_lib3 { get; set; }
			///<summary>
			///被动技能
			///</summary>
			public string pskill { get; set; }
			///<summary>
			///暴击系数
			///</summary>
			public int crit_rate { get; set; }
			///<summary>
			///命中系数
			///</summary>
			public int hit_rate { get; set; }
			///<summary>
			///闪避系数
			///</summary>
			public int dodge_rate { get; set; }

        }
    }
}
