/*
 * Loads TXTsign rows into a singleton dictionary keyed by the login value and exposes enumeration
 * and the row count.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
	public class SignReader : GTXTStorage 
	{
		protected Dictionary<sbyte, TXTFactory.TXTsign> tableDic = new Dictionary<sbyte, TXTFactory.TXTsign>();

		protected static SignReader instance = new SignReader();
		public static SignReader GetInstance()
		{
			return instance;
		}
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT data in dataList)
			{
				TXTFactory.TXTsign table = (TXTFactory.TXTsign)data;
				// Each login value may appear once; a repeat makes Add throw.
				tableDic.Add(table.login, table);
			}
		}

        public Dictionary<sbyte, TXTFactory.TXTsign>.Enumerator GetEnumerator()
        {
            return tableDic.GetEnumerator();
        }

        /// <summary>
        /// The number of loaded rows, one per distinct login value.
        /// </summary>
        public int GetSignInTotal()
        {
            return tableDic.Count;
        }
	}
}
