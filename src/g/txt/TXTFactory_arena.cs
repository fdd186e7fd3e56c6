namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///竞技场配置 エクセル名：ARENA マスターデータ
		///</summary>
		public class TXTarena : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing, so rank, id, portrait, lv and the six enemy
            /// slots start at 0 and name starts at null. rank, portrait and lv are short, so they
            /// hold at most 32767.
            /// </summary>
            public TXTarena()
            {
            }
           
			///<summary>
			///rank
			///</summary>
			public short rank { get; set; }
			///<summary>
			///id
			///</summary>
			public int id { get; set; }
			///<summary>
			///name
			///</summary>
			public string name { get; set; }
			///<summary>
			///portrait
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
