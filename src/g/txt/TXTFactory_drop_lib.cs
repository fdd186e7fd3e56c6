namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///掉落库词库表 エクセル名：DROP_LIB マスターデータ
		///</summary>
		public class TXTdrop_lib : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. lib is one string holding the whole library, so
            /// it must be parsed, and it is null until assigned.
            /// </summary>
            public TXTdrop_lib()
            {
            }
           
			///<summary>
			///id
			///</summary>
			public int id { get; set; }
			///<summary>
			///掉落库
			///</summary>
			public string lib { get; set; }

        }
    }
}
