/*
 * Turns each library row's equip_weight text into a list of id and weight pairs and a total
 * weight, both filed under the row's libraries_id. random draws a number up to that total and
 * walks the list with a running sum to pick an equipment id in proportion to its weight.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using g.utils;
    using TXTFactory = global::g.txt.TXTFactory;

    public class DungeonequiplibrariesReader : GTXTStorage
    {
        /// <summary>
        /// Total weight per library id, equal to the sum of that library's pair weights.
        /// </summary>
        private readonly Dictionary<int, int> all_weight = new Dictionary<int, int>();
        private readonly Dictionary<int, List<FIdNum>> all = new Dictionary<int, List<FIdNum>>();
        
        protected static DungeonequiplibrariesReader instance = new DungeonequiplibrariesReader();
        public static DungeonequiplibrariesReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableDungeonequiplibraries = (TXTFactory.TXTdungeonequiplibraries)o;

                // Expects text of the form id:weight;id:weight. A piece that fails int.Parse,
                // including an empty segment, throws.
                var weights = tableDungeonequiplibraries.equip_weight.Split(';');
                List<FIdNum> list = new List<FIdNum>();
                var weight = 0;
                foreach (var strS in weights)
                {
                    var weightArr = strS.Split(':');
                    var idNum = new FIdNum(int.Parse(weightArr[0]), int.Parse(weightArr[1]));
                    list.Add(idNum);
                    weight += idNum.getNum();
                }
                all.Add(tableDungeonequiplibraries.libraries_id,list);
                all_weight.Add(tableDungeonequiplibraries.libraries_id,weight);
            }
        }

        public int random(int id,GRandom rand)
        {
            var weight = 0;
            
            all_weight.TryGetValue(id,out weight);
            
            var list = new List<FIdNum>();
            
            // TryGetValue overwrites list with null when the id is unknown, so the id must have
            // been loaded.
            all.TryGetValue(id, out list);
            
            // Inclusive draw from 0 to the total weight.
            var randResult = randomNext(rand, 0, weight);
            
            var sum = 0;
                
            foreach (var fid in list)
            {
                // Each range includes its upper edge and the earlier entry wins ties. Example:
                // pairs 101:3 and 102:7 with total 10. Draws 0 to 3 give 101 and draws 4 to 10
                // give 102.
                if (randResult >= sum && randResult <= fid.getNum()+sum)
                {
                    return fid.getId();
                }
                sum += fid.getNum();
            }
            // Returned only when no range matched the draw.
            return 0;
        }
        
        private int randomNext(GRandom random, int min, int max)
        {
            return random.nextInt(max + 1 - min) + min;
        }
    }
}
