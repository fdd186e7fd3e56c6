/*
 * Loads leader-priority rows indexed by character id and uses them to flag one enemy of a group as
 * leader. selectLeader makes two passes over the same list. The first finds the highest priority
 * among enemies that have a row. The second collects every enemy reaching that priority, and one
 * of them is then chosen with the supplied GRandom.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using com.tellaren.legend.net.protocol;
    using g.txt;
    using g.utils;
    using TXTFactory = global::g.txt.TXTFactory;

    public class DungeonLeaderPriorityReader : GTXTStorage
    {
        private Dictionary<int, TXTFactory.TXTdungeonleaderpriority> tableDic = new Dictionary<int, TXTFactory.TXTdungeonleaderpriority>();

        protected static DungeonLeaderPriorityReader instance = new DungeonLeaderPriorityReader();
        public static DungeonLeaderPriorityReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableElement = (TXTFactory.TXTdungeonleaderpriority)o;
                tableDic.Add(tableElement.chara_id, tableElement);
            }
        }

        /// <summary>
        /// Enemies with no row never qualify, and if none qualifies no flag is set. Leader flags
        /// already set are left as they are. Example: priorities 2, 5 and 5 give maxPriority 5 and
        /// two candidates, and a random index is drawn over those two.
        /// </summary>
        public void selectLeader(List<PDungeonEnemy> enemies, GRandom rand)
        {
            // Starts at 0. When no row beats 0, rows with priority 0 still qualify in the second
            // pass, while negative priorities never do.
            var maxPriority = 0;
            foreach (var enemy in enemies)
            {
                TXTFactory.TXTdungeonleaderpriority tableDungeonleaderpriority;
                tableDic.TryGetValue(enemy.id, out tableDungeonleaderpriority);
                if (tableDungeonleaderpriority != null && tableDungeonleaderpriority.priority > maxPriority)
                {
                    maxPriority = tableDungeonleaderpriority.priority;
                }
            }

            var selectEnemies = new List<PDungeonEnemy>();
            foreach (var enemy in enemies)
            {
                TXTFactory.TXTdungeonleaderpriority tableDungeonleaderpriority;
                tableDic.TryGetValue(enemy.id, out tableDungeonleaderpriority);
                if (tableDungeonleaderpriority != null && tableDungeonleaderpriority.priority >= maxPriority)
                {
                    selectEnemies.Add(enemy);
                }
            }

            if (selectEnemies.Count > 0)
            {
                var random = randomNext(rand, 0, selectEnemies.Count - 1);
                selectEnemies[random].leader = true;
            }
        }
        
        private int randomNext(GRandom random, int min, int max)
        {
            // Passes the inclusive span size max + 1 - min to nextInt and shifts the result by
            // min. For min 0 and max 2 it calls nextInt(3).
            return random.nextInt(max + 1 - min) + min;
        }
    }
}
