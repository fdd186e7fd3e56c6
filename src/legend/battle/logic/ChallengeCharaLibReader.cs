/*
 * Indexes challenge character rows on a shared instance by their character_id rather than a row
 * id, so lookups take a character id.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    // 挑战届角色库
    public class ChallengeCharaLibReader : GTXTStorage
    {
        protected Dictionary<int, TXTchallenge_charalib> tableDic = new Dictionary<int, TXTchallenge_charalib>();

        protected static ChallengeCharaLibReader instance = new ChallengeCharaLibReader();       // 静态变量instance
        public static ChallengeCharaLibReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTchallenge_charalib tmp = txt as TXTchallenge_charalib;
                // Two rows with the same character_id make Add throw.
                tableDic.Add((int)tmp.character_id, tmp);
            }
        }

        /// <summary>
        /// The key is a character_id, and one that is absent throws KeyNotFoundException.
        /// </summary>
        public TXTchallenge_charalib GetTable(int id)
        {
            return tableDic[id];
        }
    }
}
