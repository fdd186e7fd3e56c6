namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///技术设置-地牢队长优先度 エクセル名：DUNGEON_LEADER_PRIORITY マスターデータ
		///</summary>
		public class TXTdungeonleaderpriority : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. priority is an sbyte, so it ranges from -128 to
            /// 127 and starts at 0 like chara_id.
            /// </summary>
            public TXTdungeonleaderpriority()
            {
            }
           
			///<summary>
			///CharacterID
			///</summary>
			public int chara_id { get; set; }
			///<summary>
			///priority
			///</summary>
			public sbyte priority { get; set; }

        }
    }
}
