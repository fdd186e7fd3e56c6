namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///战斗敌方伴随词库 エクセル名：DUNGEON_CHARACTER_LIBRARIES マスターデータ
		///</summary>
		public class TXTdungeoncharalibraries : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. chara_weight is a single string holding
            /// character weights, so it must be parsed. It stays null when unset.
            /// </summary>
            public TXTdungeoncharalibraries()
            {
            }
           
			///<summary>
			///词库id
			///</summary>
			public int libraries_id { get; set; }
			///<summary>
			///战斗敌方CharacterID概率权重
			///</summary>
			public string chara_weight { get; set; }

        }
    }
}
