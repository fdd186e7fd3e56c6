namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///战斗敌方伴随装备 エクセル名：DUNGEON_CHARACTER_EQUIP マスターデータ
		///</summary>
		public class TXTdungeoncharaequip : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. A row pairs an sbyte dungeon_lv with a
            /// chara_id, and the four slot libraries start at 0 until assigned.
            /// </summary>
            public TXTdungeoncharaequip()
            {
            }
           
			///<summary>
			///层数
			///</summary>
			public sbyte dungeon_lv { get; set; }
			///<summary>
			///战斗敌方CharacterID
			///</summary>
			public int chara_id { get; set; }
			///<summary>
			///slot1战斗敌方装备词库
			///</summary>
			public int slot1_libraries { get; set; }
			///<summary>
			///slot2战斗敌方装备词库
			///</summary>
			public int slot2_libraries { get; set; }
			///<summary>
			///slot3战斗敌方装备词库
			///</summary>
			public int slot3_libraries { get; set; }
			///<summary>
			///slot4战斗敌方装备词库
			///</summary>
			public int slot4_libraries { get; set; }

        }
    }
}
