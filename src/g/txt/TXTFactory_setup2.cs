namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///查找表2 エクセル名：SETUP2 マスターデータ
		///</summary>
		public class TXTsetup2 : GTXT
        {
            /// <summary>
            /// Declares no columns, so this row carries only what GTXT provides.
            /// </summary>
            public TXTsetup2()
            {
            }
           

        }
    }
}
