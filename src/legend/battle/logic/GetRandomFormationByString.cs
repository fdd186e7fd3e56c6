/*
 * Picks one id at random from a weighted list string. Each "id:weight" entry gets a run of
 * consecutive numbers as wide as its weight. One number is drawn from the caller's GRandom between
 * 1 and the summed total, and the id whose run holds that number is returned. The two methods
 * differ only in the entry separator and in how GetRandEnemy handles null or blank input.
 */
using System;
using UnityEngine;

namespace legend.battle.logic
{
    public class GetRandomFormationByString
    {
        /// <summary>
        /// One parsed entry: its id and the inclusive range startNum..endNum that it owns on the
        /// cumulative weight scale.
        /// </summary>
        struct IdWeight
        {
            public int id;
            public int startNum;
            public int endNum;
        }
        
        public GetRandomFormationByString()
        {
            
        }

        /// <summary>
        /// Entries are separated by commas. Example "3:20,5:30": id 3 owns 1..20 and id 5 owns
        /// 21..50, for a total of 50, so a draw of 27 returns 5. If no range holds the draw, the
        /// result stays 0.
        /// </summary>
        public int GetRandWave(string str,g.utils.GRandom fRandom)
        {
            int iTotal = 0;
            int result = 0;
            string[] idWeightStr = str.Split(',');
            IdWeight[] tmpList = new IdWeight[idWeightStr.Length];
            for(int i=0;i<idWeightStr.Length;i++)
            {
                string[] tmpStr = idWeightStr[i].Split(':');
                tmpList[i] = new IdWeight();
                tmpList[i].id = int.Parse(tmpStr[0]);
                tmpList[i].startNum = iTotal + 1;
                tmpList[i].endNum = iTotal + int.Parse(tmpStr[1]);
                iTotal = tmpList[i].endNum;
            }

            int i32Rand = fRandom.nextInt(1, iTotal);
            for (int i = 0; i < tmpList.Length; i++)
            {
                if (i32Rand <= tmpList[i].endNum && i32Rand >= tmpList[i].startNum)
                {
                    result = tmpList[i].id;
                    break;
                }
            }
            
            return result;
        }

        //随机敌人
        public int GetRandEnemy(string str, g.utils.GRandom fRandom)
        {
            // Works like GetRandWave but splits entries on ';'. Null, empty or whitespace-only
            // input returns -1 before any parsing.
            if (str != null)
            {
                if (string.Empty.Equals(str.Trim()))
                {
                    return -1;
                }
                int iTotal = 0;
                int result = 0;
                string[] idWeightStr = str.Split(';');
                IdWeight[] tmpList = new IdWeight[idWeightStr.Length];
                for (int i = 0; i < idWeightStr.Length; i++)
                {
                    string[] tmpStr = idWeightStr[i].Split(':');
                    tmpList[i] = new IdWeight();
                    tmpList[i].id = int.Parse(tmpStr[0]);
                    tmpList[i].startNum = iTotal + 1;
                    tmpList[i].endNum = iTotal + int.Parse(tmpStr[1]);
                    iTotal = tmpList[i].endNum;
                }

                int i32Rand = fRandom.nextInt(1, iTotal);
                for (int i = 0; i < tmpList.Length; i++)
                {
                    if (i32Rand <= tmpList[i].endNum && i32Rand >= tmpList[i].startNum)
                    {
                        result = tmpList[i].id;
                        break;
                    }
                }


                return result;
            }
            else
            {
                return -1;
            }

        }

    }
}
