namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///持续效果表 エクセル名：BUFF マスターデータ
		///</summary>
		public class TXTbuff : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. buff and description are strings that start at
            /// null. turns_dec is an sbyte, while every other value is an int that starts at 0.
            /// </summary>
            public TXTbuff()
            {
            }
           
			///<summary>
			///ID
			///</summary>
			public int id { get; set; }
			///<summary>
			///效果
			///</summary>
			public string buff { get; set; }
			///<summary>
			///效果类型
			///</summary>
			public int buff_type { get; set; }
			///<summary>
			///效果范围数值
			///</summary>
			public int range_value { get; set; }
			///<summary>
			///效果参数%数值
			///</summary>
			public int per_value { get; set; }
			///<summary>
			///效果参数X数值
			///</summary>
			public int x_value { get; set; }
			///<summary>
			///说明
			///</summary>
			public string description { get; set; }
			///<summary>
			///搅拌端参数上升系数
			///</summary>
			public int upgrade_row { get; set; }
			///<summary>
			///增加率
			///</summary>
			public int increase { get; set; }
			///<summary>
			///加速度
			///</summary>
			public int upgrade_value { get; set; }
			///<summary>
			///きゅ回合经过
			///</summary>
			public sbyte turns_dec { get; set; }

        }
    }
}
