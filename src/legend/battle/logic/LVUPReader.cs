/*
 * Holds level-up rows keyed by lv, and CalLvUp uses them to spend added experience across levels,
 * reading the experience column chosen by expType.
 */
using System.Collections.Generic;
using UnityEngine;
using g.txt;

namespace legend.battle.logic
{
	/// <summary>
	/// 升级表
	/// </summary>
	public class LVUPReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTlvup> tableDic = new Dictionary<int, TXTFactory.TXTlvup>();

		public LVUPReader()
		{
		}
		
		protected static LVUPReader instance = new LVUPReader();
		
		public static LVUPReader GetInstance()
		{
			return instance;
		}
		
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT storage in dataList)
			{
				TXTFactory.TXTlvup table = (TXTFactory.TXTlvup)storage;
				tableDic.Add(table.lv, table);
			}
		}
		
		public TXTFactory.TXTlvup GetTable(int lv)
		{
			return tableDic[lv];
		}

		/// <summary>
		/// Returns {level, exp}. Take lv 1, max 3, exp 20 and add 100, with exp_0 of 50 at lv 1 and
		/// 80 at lv 2. Lv 1 needs 30, which leaves 70 at lv 2 with exp 0. Since 70 &lt; 80, the
		/// result is {2, 70}.
		/// </summary>
		public int[] CalLvUp(int currentLv, int maxLv, int currentExp, int expAdd, int expType)
		{
			int[] newLvExp = new int[2];

			while (expAdd > 0 && currentLv < maxLv)
			{
				// Every level from currentLv to maxLv-1 that is reached needs a row, or this
				// throws KeyNotFoundException.
				TXTFactory.TXTlvup txtLvUp = tableDic[currentLv];
				int needExp = 0;
				// An expType outside 0..5 leaves needExp at 0, so each pass levels up.
				switch (expType)
				{
					case 0:
						needExp = txtLvUp.exp_0;
						break;
					case 1:
						needExp = txtLvUp.exp_1;
						break;
					case 2:
						needExp = txtLvUp.exp_2;
						break;
					case 3:
						needExp = txtLvUp.exp_3;
						break;
					case 4:
						needExp = txtLvUp.exp_4;
						break;
					case 5:
						needExp = txtLvUp.exp_5;
						break;
				}

				int needAdd = needExp - currentExp;

				if (expAdd >= needAdd)
				{
					expAdd -= needAdd;
					currentLv++;
					currentExp = 0;
					// A level starting at or above maxLv never enters the loop, so equality suffices
					// here.
					if (currentLv == maxLv)
					{
						break;
					}
				}
				else
				{
					currentExp = (currentExp + expAdd);
					break;
				}
			}

			newLvExp[0] = currentLv;
			newLvExp[1] = currentExp;

			return newLvExp;
		}
	}
}
