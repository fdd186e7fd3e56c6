/*
 * Keeps the agreement rows passed to TxtComplete in one shared instance, keyed by short id, and
 * lets callers walk them with foreach through GetEnumerator.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class AgreementReader : GTXTStorage
    {
        protected Dictionary<short, TXTagreement> tableDic = new Dictionary<short, TXTagreement>();

        protected static AgreementReader instance = new AgreementReader();
        public static AgreementReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTagreement tmp = txt as TXTagreement;
                // Add throws on a repeated id, so a duplicate row or a second load of the same
                // rows fails here.
                tableDic.Add(tmp.id, tmp);
            }
        }

        /// <summary>
        /// A public GetEnumerator lets foreach run directly over the reader, yielding id and row
        /// pairs.
        /// </summary>
        public Dictionary<short, TXTagreement>.Enumerator GetEnumerator()
        {
            return tableDic.GetEnumerator();
        }

    }
}
