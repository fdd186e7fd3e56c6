namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///被动情报表 エクセル名：PASSIVITY マスターデータ
		///</summary>
		public class TXTpassivity : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. x, y and z are generic int parameters, and
            /// rate, rate_hero, turns and timing are also int. All of them start at 0.
            /// </summary>
            public TXTpassivity()
            {
            }
           
			///<summary>
			///ID
			///</summary>
			public int id { get; set; }
			///<summary>
			///名称
			///</summary>
			public string name { get; set; }
			///<summary>
			///说明
			///</summary>
			public string description { get; set; }
			///<summary>
			///效果形式
			///</summary>
			public int buff_type { get; set; }
			///<summary>
			///x
			///</summary>
			public int x { get; set; }
			///<summary>
			///y
			///</summary>
			public int y { get; set; }
			///<summary>
			///z
			///</summary>
			public int z { get; set; }
			///<summary>
			///发动几率
			///</summary>
			public int rate { get; set; }
			///<summary>
			///玩家发动几率补正
			///</summary>
			public int rate_hero { get; set; }
			///<summary>
			///持续回合
			///</summary>
			public int turns { get; set; }
			///<summary>
			///发动タイミング
			///</summary>
			public int timing { get; set; }

        }
    }
}
