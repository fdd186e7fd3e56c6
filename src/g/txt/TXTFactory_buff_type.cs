namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///持续效果类型表 エクセル名：BUFF_TYPE マスターデータ
		///</summary>
		public partial class TXTbuff_type : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. Each row links one buff_effect and two
            /// additional effect ids, buff_id_1 and buff_id_2, all of which start at 0.
            /// </summary>
            public TXTbuff_type()
            {
            }
           
			///<summary>
			///ID
			///</summary>
			public int id { get; set; }
			///<summary>
			///效果
			///</summary>
			public string effect { get; set; }
			///<summary>
			///说明
			///</summary>
			public string description { get; set; }
			///<summary>
			///战斗用效果ID
			///</summary>
			public int buff_effect { get; set; }
			///<summary>
			///附加效果群1效果ID
			///</summary>
			public int buff_id_1 { get; set; }
			///<summary>
			///附加效果群2效果ID
			///</summary>
			public int buff_id_2 { get; set; }

        }
    }
}
