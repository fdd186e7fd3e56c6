namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///STAGE数据表 エクセル名：STAGE マスターデータ
		///</summary>
		public class TXTstage : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. The fifteen chapter ids are separate int
            /// properties that start at 0, so a stage with fewer chapters leaves the rest at 0
            /// unless set. Adding a sixteenth chapter means adding a property.
            /// </summary>
            public TXTstage()
            {
            }
           
			///<summary>
			///STAGE的ID
			///</summary>
			public int id { get; set; }
			///<summary>
			///STAGE的名
			///</summary>
			public string name { get; set; }
			///<summary>
			///章节1的ID
			///</summary>
			public int chapter_1 { get; set; }
			///<summary>
			///章节2的ID
			///</summary>
			public int chapter_2 { get; set; }
			///<summary>
			///章节3的ID
			///</summary>
			public int chapter_3 { get; set; }
			///<summary>
			///章节4的ID
			///</summary>
			public int chapter_4 { get; set; }
			///<summary>
			///章节5的ID
			///</summary>
			public int chapter_5 { get; set; }
			///<summary>
			///章节6的ID
			///</summary>
			public int chapter_6 { get; set; }
			///<summary>
			///章节7的ID
			///</summary>
			public int chapter_7 { get; set; }
			///<summary>
			///章节8的ID
			///</summary>
			public int chapter_8 { get; set; }
			///<summary>
			///章节9的ID
			///</summary>
			public int chapter_9 { get; set; }
			///<summary>
			///章节10的ID
			///</summary>
			public int chapter_10 { get; set; }
			///<summary>
			///章节11的ID
			///</summary>
			public int chapter_11 { get; set; }
			///<summary>
			///章节12的ID
			///</summary>
			public int chapter_12 { get; set; }
			///<summary>
			///章节13的ID
			///</summary>
			public int chapter_13 { get; set; }
			///<summary>
			///章节14的ID
			///</summary>
			public int chapter_14 { get; set; }
			///<summary>
			///章节15的ID
			///</summary>
			public int chapter_15 { get; set; }

        }
    }
}
