namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///战斗敌方装备词库 エクセル名：DUNGEON_EQUIP_LIBRARIES マスターデータ
		///</summary>
		public class TXTdungeonequiplibraries : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. equip_weight is a string that must be parsed,
            /// and it is null when unset. libraries_id starts at 0.
            /// </summary>
            public TXTdungeonequiplibraries()
            {
            }
           
			///<summary>
			///词库id
			///</summary>
			public int libraries_id { get; set; }
			///<summary>
			///权重
			///</summary>
			public string equip_weight { get; set; }

        }
    }
}
