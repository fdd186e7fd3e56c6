/*
 * Reads each library row's chara_weight text into a list of (id, weight) entries and picks a
 * character id from a library by a weighted random draw. TxtComplete fills two maps keyed by
 * libraries_id: the entry list and the summed weight. random draws a number through
 * DungeonEnemyUtil.random and walks the list while adding up the weights. FIdNum is the read-only
 * id/number pair used for the entries.
 */
using System;
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using g.utils;

namespace legend.battle.logic
{
    public class FIdNum
    {
        private int id;
        private int num;

        public FIdNum(int id, int num)
        {
            this.id = id;
            this.num = num;
        }

        public int getId() {
            return id;
        }

        public int getNum()
        {
            return num;
        }
    }
	public class DungeonCharaLibrariesReader : GTXTStorage	 {
		private readonly Dictionary<int, int> all_weight = new Dictionary<int, int>();
		private readonly Dictionary<int, List<FIdNum>> all = new Dictionary<int, List<FIdNum>>();
		protected Dictionary<int, TXTdungeoncharalibraries> tableDic = new Dictionary<int, TXTdungeoncharalibraries>();

		public DungeonCharaLibrariesReader() : base()
		{
		}
		

		protected static DungeonCharaLibrariesReader instance = new DungeonCharaLibrariesReader(); 

		public static DungeonCharaLibrariesReader GetInstance() {
			return instance;
		}

		public override void TxtComplete(List<GTXT> dataList)
		{
			for (int i = 0; i < dataList.Count; i++)
			{
				GTXT gtxt =  dataList[i];
				TXTdungeoncharalibraries table = gtxt as TXTdungeoncharalibraries;
				// The text has the form "id:weight;id:weight"; a segment with fewer than two
				// parts, such as an empty trailing one, is skipped, and a non-numeric part makes
				// int.Parse throw. Example: "5:10;7:30" gives entries (5,10) and (7,30) with a
				// total of 40.
				string[] idAndWeight = table.chara_weight.Split(';');
				List<FIdNum> weights = new List<FIdNum>();
				int chara_libraries_weight = 0;
				for (int i_idAndWeight = 0; i_idAndWeight < idAndWeight.Length; i_idAndWeight++)
				{
					string[] iw = idAndWeight[i_idAndWeight].Split(':');
					if(iw.Length < 2)
					{
						continue;
					}
					FIdNum fIdWeight = new FIdNum(int.Parse(iw[0]), int.Parse(iw[1]));
					weights.Add(fIdWeight);
					chara_libraries_weight += fIdWeight.getNum();
				}
				// A duplicate libraries_id makes Add throw.
				all.Add(table.libraries_id, weights);
				all_weight.Add(table.libraries_id, chara_libraries_weight);
			}
		}

		public int random(int id, GRandom rand) {
			int total = 0;
			// For an unknown id, TryGetValue leaves total at 0, and the call below sets w_list to
			// null.
			all_weight.TryGetValue(id, out total);

			List<FIdNum> w_list = new List<FIdNum>();
			all.TryGetValue(id, out w_list);

			// The draw happens before the null check, so it uses random state even when the id is
			// unknown.
			int random_num = DungeonEnemyUtil.random(rand, 0, total);

			if (w_list == null)
			{
				return 0;
			}

			int sum = 0;
			foreach (FIdNum id_weitht in w_list)
			{
				// Each entry covers [sum, sum + weight] with both ends included, so a boundary
				// value goes to the earlier entry. Example: with (5,10) and (7,30), a draw of 10
				// returns 5, while 11 and 40 both return 7.
				if (random_num >= sum && random_num <= id_weitht.getNum() + sum)
				{
					return id_weitht.getId();
				}
				sum += id_weitht.getNum();
			}
			// Reached when the draw is above the total weight or the list is empty, and returns
			// the same 0 as an unknown id.
			return 0;
		}
	}
}
