namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///地牢层配置 エクセル名：DUNGEON_LEVEL マスターデータ
		///</summary>
		public class TXTdungeonlevel : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. dungeon_lv, type and both awakening bounds are
            /// sbyte, so they hold only -128 to 127. The level bounds are short. base_drop is a
            /// string while chest_libraries is an int. There are two next ids and six position
            /// libraries, all starting at 0.
            /// </summary>
            public TXTdungeonlevel()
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
			///nextID1
			///</summary>
			public int next_id_1 { get; set; }
			///<summary>
			///nextID2
			///</summary>
			public int next_id_2 { get; set; }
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
			///基础地牢积分
			///</summary>
			public int base_points { get; set; }
			///<summary>
			///基础物品词库
			///</summary>
			public string base_drop { get; set; }
			///<summary>
			///宝箱物品词库
			///</summary>
			public int chest_libraries { get; set; }

        }
    }
}
