/*
 * Loads TXTplayerexp rows keyed by level and uses them to turn an experience gain into a new level
 * and leftover experience.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    public class PlayerExpReader : GTXTStorage 
    {
        protected Dictionary<int, TXTFactory.TXTplayerexp> tableDic = new Dictionary<int, TXTFactory.TXTplayerexp>();

        protected static PlayerExpReader instance = new PlayerExpReader();
        public static PlayerExpReader GetInstance()
        {
            return instance;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTplayerexp table = (TXTFactory.TXTplayerexp)data;
                tableDic.Add(table.lv, table);
            }
        }

        public TXTFactory.TXTplayerexp GetTable(int lv)
        {
            return tableDic[lv];
        }

        /// <summary>
        /// Take level 1 holding 50 of 100 exp, level 2 needing 200, 5 rows, and a gain of 300. 50
        /// closes level 1 and 200 closes level 2, which leaves [3, 50]. A gain of 0 or less returns
        /// the inputs unchanged.
        /// </summary>
        public int[] CalLvUp(int currentLv, int currentExp,int expAdd)
        {           
            // The number of entries serves as the level cap.
            int maxLv = tableDic.Count;
            int[] result = new int[2];
            while (expAdd>0)
            {
                // Each row's exp is what leaving that level costs, so needExp is what is still
                // missing at this level. A level with no row throws KeyNotFoundException.
                int totalExp = tableDic[currentLv].exp;
                int needExp = totalExp - currentExp;
                if (expAdd >= needExp)
                {
                    expAdd -= needExp;
                    currentLv++;
                    currentExp = 0;
                    if (currentLv>=maxLv)
                    {
                        // At the cap any leftover gain is dropped and experience stays 0.
                        currentLv = maxLv;
                        break;
                    }
                }
                else
                {
                    currentExp += expAdd;
                    break;
                }
            }

            result[0] = currentLv;
            result[1] = currentExp;
            return result;
        }
    }
}
