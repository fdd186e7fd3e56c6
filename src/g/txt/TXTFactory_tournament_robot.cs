namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///机器人 エクセル名：TOURNAMENT_ROBOT マスターデータ
		///</summary>
		public class TXTtournament_robot : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing, so every field starts at its type default: id,
            /// score and each enemy slot read 0 and name reads null until assigned. The six enemy
            /// columns are separate properties, not an array, so a seventh slot needs a new
            /// property.
            /// </summary>
            public TXTtournament_robot()
            {
            }
           
			///<summary>
			///ID
			///</summary>
			public int id { get; set; }
			///<summary>
			///积分
			///</summary>
			public int score { get; set; }
			///<summary>
			///名称
			///</summary>
			public string name { get; set; }
			///<summary>
			///CharacterID
			///</summary>
			public short portrait { get; set; }
			///<summary>
			///lv
			///</summary>
			public short lv { get; set; }
			///<summary>
			///战伴ID1
			///</summary>
			public int enemy_1 { get; set; }
			///<summary>
			///战伴ID2
			///</summary>
			public int enemy_2 { get; set; }
			///<summary>
			///战伴ID3
			///</summary>
			public int enemy_3 { get; set; }
			///<summary>
			///战伴ID4
			///</summary>
			public int enemy_4 { get; set; }
			///<summary>
			///战伴ID5
			///</summary>
			public int enemy_5 { get; set; }
			///<summary>
			///战伴ID6
			///</summary>
			public int enemy_6 { get; set; }

        }
    }
}
