/*
 * Declares an empty nested row type for the DUNGEON_CHEST_LIBRARIES master data, deriving from
 * GTXT.
 */
namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///宝箱物品词库 エクセル名：DUNGEON_CHEST_LIBRARIES マスターデータ
		///</summary>
		public class TXTdungeonchestlibraries : GTXT
        {
            /// <summary>
            /// The constructor does nothing, and this type adds no members of its own beyond what
            /// it inherits from GTXT.
            /// </summary>
            public TXTdungeonchestlibraries()
            {
            }
           

        }
    }
}
