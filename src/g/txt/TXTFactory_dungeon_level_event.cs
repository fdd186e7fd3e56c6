namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///地牢层配置（活动） エクセル名：DUNGEON_LEVEL_EVENT マスターデータ
		///</summary>
		public class TXTdungeonlevel_event : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. Unlike the plain floor row, this one has a
            /// single next_id. It replaces the string base_drop with two int items, each carrying
            /// its own min and max. dungeon_lv, type and the awakening bounds are sbyte, limited to
            /// -128 to 127. Everything starts at 0.
            /// </summary>
            public TXTdungeonlevel_event()
            {
            }
           
			///<summary>
			///层数
			///</summary>
			public sbyte dungeon_lv { get; set; }
			///<summary>
			///ID
			///</summary>
			public int id { get; set; }
			///<summary>
			///nextID
			///</summary>
			public int next_id { get; set; }
			///<summary>
			///类型
			///</summary>
			public sbyte type { get; set; }
			///<summary>
			///位置1战斗敌方词库
			///</summary>
			public int pos1_libraries { get; set; }
			///<summary>
			///位置2战斗敌方词库
			///</summary>
			public int pos2_libraries { get; set; }
			///<summary>
			///位置3战斗敌方词库
			///</summary>
			public int pos3_libraries { get; set; }
			///<summary>
			///位置4战斗敌方词库
			///</summary>
			public int pos4_libraries { get; set; }
			///<summary>
			///位置5战斗敌方词库
			///</summary>
			public int pos5_libraries { get; set; }
			///<summary>
			///位置6战斗敌方词库
			///</summary>
			public int pos6_libraries { get; set; }
			///<summary>
			///战斗敌方等级下限
			///</summary>
			public short chara_lv_min { get; set; }
			///<summary>
			///战斗敌方等级上限
			///</summary>
			public short chara_lv_max { get; set; }
			///<summary>
			///战斗敌方觉醒度下限
			///</summary>
			public sbyte chara_kakusei_min { get; set; }
			///<summary>
			///战斗敌方觉醒度上限
			///</summary>
			public sbyte chara_kakusei_max { get; set; }
			///<summary>
			///战斗敌方HP浮动
			///</summary>
			public int hp_rate { get; set; }
			///<summary>
			///战斗敌方ATK,DEF浮动
			///</summary>
			public int atkdef_rate { get; set; }
			///<summary>
			///基础物品1
			///</summary>
			public int base_drop1 { get; set; }
			///<summary>
			///基础物品1掉落下限
			///</summary>
			public int base_drop1_min { get; set; }
			///<summary>
			///基础物品1掉落上限
			///</summary>
			public int base_drop1_max { get; set; }
			///<summary>
			///基础物品2
			///</summary>
			public int base_drop2 { get; set; }
			///<summary>
			///基础物品2掉落下限
			///</summary>
			public int base_drop2_min { get; set; }
			///<summary>
			///基础物品2掉落上限
			///</summary>
			public int base_drop2_max { get; set; }
			///<summary>
			///宝箱物品词库
			///</summary>
			public int chest_libraries { get; set; }

        }
    }
}
