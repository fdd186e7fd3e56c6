/*
 * Stores tournament robot rows in one shared instance keyed by id, filled by TxtComplete and
 * looked up by id.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
    using g.txt;

    public class TournamentNPCReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTtournament_robot> tableDic = new Dictionary<int, TXTFactory.TXTtournament_robot>();

        protected static TournamentNPCReader instance = new TournamentNPCReader();

        public static TournamentNPCReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT gTxt in dataList)
            {
                TXTFactory.TXTtournament_robot txttips = gTxt as TXTFactory.TXTtournament_robot;
                // A repeated id makes Add throw, leaving later rows unadded.
                tableDic.Add(txttips.id, txttips);
            }
        }

        public TXTFactory.TXTtournament_robot GetTable(int id)
        {
            // Unlike the other readers' lookups, an unknown id throws KeyNotFoundException rather
            // than returning null.
            return tableDic[id];
        }
    }//end class
}
