namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///地牢积分奖励（战斗） エクセル名：DUNGEON_POINTS_BATTLE マスターデータ
		///</summary>
		public class TXTdungeonpointsbattle : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. type is an sbyte, points and param start at 0,
            /// and description starts at null.
            /// </summary>
            public TXTdungeonpointsbattle()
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
			///基础积分
			///</summary>
			public int points { get; set; }

        }
    }
}
