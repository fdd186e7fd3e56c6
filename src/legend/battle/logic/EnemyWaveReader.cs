/*
 * Keeps enemy wave rows in one shared instance, indexed by wave id. TxtComplete fills the table
 * and GetTable reads it.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class EnemyWaveReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTenemywave> tableDic = new Dictionary<int, TXTFactory.TXTenemywave>();

        public EnemyWaveReader()
        {

        }

        protected static EnemyWaveReader instance = new EnemyWaveReader();
        public static EnemyWaveReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableElement = (TXTFactory.TXTenemywave)o;
                // A repeated wave id makes Add throw.
                tableDic.Add(tableElement.id, tableElement);
            }
        }

        public TXTFactory.TXTenemywave GetTable(int enemyWaveID)
        {
            // Throws KeyNotFoundException for a wave id that was never loaded.
            return tableDic[enemyWaveID];
        }
    }
}
