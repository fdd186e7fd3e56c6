/*
 * Stores tournament rows keyed by id in one shared instance, filled by TxtComplete and read by id
 * or through the whole dictionary.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
    using g.txt;

    public class TournamentReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTtournament> tableDic = new Dictionary<int, TXTFactory.TXTtournament>();

        protected static TournamentReader instance = new TournamentReader();

        public static TournamentReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Returns the live dictionary itself, so callers see later loads, and any changes they
        /// make affect every lookup.
        /// </summary>
        public Dictionary<int, TXTFactory.TXTtournament> TableDic
        {
	        get
	        {
	        	return tableDic;
	        }
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT gTxt in dataList)
            {
                TXTFactory.TXTtournament txttips = gTxt as TXTFactory.TXTtournament;
                tableDic.Add(txttips.id, txttips);
            }
        }

		/// <summary>
		/// Returns null for an unknown id instead of throwing.
		/// </summary>
		public TXTFactory.TXTtournament GetTable(int charID)
		{
			if( tableDic.ContainsKey( charID ) )
			{
				return tableDic[charID];
			}
			return null;
		}
    }//end class
}
