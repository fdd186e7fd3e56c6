/*
 * Builds an empty protocol object from a one-byte class id for ids 1 through 8. Any other id
 * returns null, so callers must check the result.
 */
using System;
using g.net;

namespace com.battle.check{
	public class GProtocolFactory
	{
		public GProtocolFactory ()
		{
		}
		
		public static GProtocolClass newInstance(Byte cid)
		{
			GProtocolClass grid=null;
			switch(cid){
			case 1:
				grid = new POrderNum();
				break;
			case 2:
				grid = new POrdersList();
				break;
			case 3:
				grid = new PBattleInitInfo();
				break;
			case 4:
				grid = new POverInfo();
				break;
			case 5:
				grid = new FBattle();
				break;
			case 6:
				grid = new POrdersListGather();
				break;
			case 7:
				grid = new POrdersPacker();
				break;
			case 8:
				grid = new PDungeonCharacter();
				break;
			}
			return grid;
		}
        /// <summary>
        /// Static millisecond offset that PWeeklyTask adds to decoded times. It is 0 until set.
        /// </summary>
        public static int OffsetMillisecond { get; set; }
	}
}
