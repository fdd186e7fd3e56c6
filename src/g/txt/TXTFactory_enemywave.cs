namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///敌方波数据表 エクセル名：ENEMYWAVE マスターデータ
		///</summary>
		public class TXTenemywave : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. Each slot has both a fixed int enemy id and a
            /// string random_enemy entry. The ints start at 0 and the strings at null, so a slot
            /// can carry either kind of value.
            /// </summary>
            public TXTenemywave()
            {
            }
           
			///<summary>
			///敌方波id
			///</summary>
			public int id { get; set; }
			///<summary>
			///敌方id1
			///</summary>
			public int enemy_1 { get; set; }
			///<summary>
			///敌方id2
			///</summary>
			public int enemy_2 { get; set; }
			///<summary>
			///敌方id3
			///</summary>
			public int enemy_3 { get; set; }
			///<summary>
			///敌方id4
			///</summary>
			public int enemy_4 { get; set; }
			///<summary>
			///敌方id5
			///</summary>
			public int enemy_5 { get; set; }
			///<summary>
			///敌方id6
			///</summary>
			public int enemy_6 { get; set; }
			///<summary>
			///随机敌方id1
			///</summary>
			public string random_enemy_1 { get; set; }
			///<summary>
			///随机敌方id2
			///</summary>
			public string random_enemy_2 { get; set; }
			///<summary>
			///随机敌方id3
			///</summary>
			public string random_enemy_3 { get; set; }
			///<summary>
			///随机敌方id4
			///</summary>
			public string random_enemy_4 { get; set; }
			///<summary>
			///随机敌方id5
			///</summary>
			public string random_enemy_5 { get; set; }
			///<summary>
			///随机敌方id6
			///</summary>
			public string random_enemy_6 { get; set; }

        }
    }
}
