namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///章节数据表 エクセル名：CHAPTER マスターデータ
		///</summary>
		public class TXTchapter : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. The fifteen level ids are separate int
            /// properties that start at 0. pic is a string that starts at null, and
            /// chara_bonus_icon is an int.
            /// </summary>
            public TXTchapter()
            {
            }
           
			///<summary>
			///章节的ID
			///</summary>
			public int id { get; set; }
			///<summary>
			///章节的名
			///</summary>
			public string name { get; set; }
			///<summary>
			///关卡难度1id
			///</summary>
			public int level_1 { get; set; }
			///<summary>
			///关卡难度2id
			///</summary>
			public int level_2 { get; set; }
			///<summary>
			///关卡难度3id
			///</summary>
			public int level_3 { get; set; }
			///<summary>
			///关卡难度4id
			///</summary>
			public int level_4 { get; set; }
			///<summary>
			///关卡难度5id
			///</summary>
			public int level_5 { get; set; }
			///<summary>
			///关卡难度6id
			///</summary>
			public int level_6 { get; set; }
			///<summary>
			///关卡难度7id
			///</summary>
			public int level_7 { get; set; }
			///<summary>
			///关卡难度8id
			///</summary>
			public int level_8 { get; set; }
			///<summary>
			///关卡难度9id
			///</summary>
			public int level_9 { get; set; }
			///<summary>
			///关卡难度10id
			///</summary>
			public int level_10 { get; set; }
			///<summary>
			///关卡难度11id
			///</summary>
			public int level_11 { get; set; }
			///<summary>
			///关卡难度12id
			///</summary>
			public int level_12 { get; set; }
			///<summary>
			///关卡难度13id
			///</summary>
			public int level_13 { get; set; }
			///<summary>
			///关卡难度14id
			///</summary>
			public int level_14 { get; set; }
			///<summary>
			///关卡难度15id
			///</summary>
			public int level_15 { get; set; }
			///<summary>
			///地图图片名
			///</summary>
			public string pic { get; set; }
			///<summary>
			///战斗奖励icon
			///</summary>
			public int chara_bonus_icon { get; set; }

        }
    }
}
