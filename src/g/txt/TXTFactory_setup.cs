namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///查找表 エクセル名：SETUP マスターデータ
		///</summary>
		public class TXTsetup : GTXT
        {
            /// <summary>
            /// Declares no columns, so this row carries only what GTXT provides.
            /// </summary>
            public TXTsetup()
            {
            }
           

        }
    }
}
