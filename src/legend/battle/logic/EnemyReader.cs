/*
 * Keeps enemy rows in one shared instance, indexed by id. TxtComplete fills the table and GetTable
 * reads it strictly.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class EnemyReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTenemy> tableDic = new Dictionary<int, TXTFactory.TXTenemy>();

        public EnemyReader()
        {

        }

        protected static EnemyReader instance = new EnemyReader();
        public static EnemyReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableElement = (TXTFactory.TXTenemy)o;
                // Add throws if two rows share an id.
                tableDic.Add(tableElement.id, tableElement);
            }
        }

        public TXTFactory.TXTenemy GetTable(int enemyID)
        {
            // An unknown id throws KeyNotFoundException.
            return tableDic[enemyID];
        }

        public TXTFactory.TXTenemy GetFirstTable()
        {
            // Returns the first entry in enumeration order; the null after the loop covers an
            // empty table.
            foreach (var pair in tableDic)
            {
                return pair.Value;
            }
            return null;
        }
    }
}
