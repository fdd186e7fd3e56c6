namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///地牢积分补正（战斗） エクセル名：DUNGEON_POINTS_RATE マスターデータ
		///</summary>
		public class TXTdungeonpointsrate : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. type is an sbyte, rate and param start at 0,
            /// and description starts at null.
            /// </summary>
            public TXTdungeonpointsrate()
            {
            }
           
			///<summary>
			///类型
			///</summary>
			public sbyte type { get; set; }
			///<summary>
			///说明
			///</summary>
			public string description { get; set; }
			///<summary>
			///参数
			///</summary>
			public int param { get; set; }
			///<summary>
			///补正搅拌
			///</summary>
			public int rate { get; set; }

        }
    }
}
