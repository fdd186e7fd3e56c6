/*
 * Builds a DirtyWordsFilter from the word column of TXTscreening rows and exposes it through a
 * singleton.
 */
using System.Collections.Generic;
using g.txt;
using g;
using Libra.Unity;

namespace legend.battle.logic
{
    /// <summary>
    /// 屏蔽字表读取类
    /// </summary>
    public class ScreeningReader : GTXTStorage 
    {
        /// <summary>
        /// Null until TxtComplete runs.
        /// </summary>
        private DirtyWordsFilter m_Filter;

        protected static ScreeningReader instance = new ScreeningReader();
        public static ScreeningReader GetInstance()
        {
            return instance;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            // Each call creates a fresh filter, so a later load replaces the earlier word set
            // instead of adding to it.
            m_Filter = new DirtyWordsFilter();
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTscreening table = (TXTFactory.TXTscreening)data;
                m_Filter.AddWord(table.word);
            }
        }

        public Libra.Unity.DirtyWordsFilter GetFilter()
        {
            return m_Filter;
        }
    }


}
