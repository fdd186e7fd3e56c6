/*
 * Keeps event manager rows in one shared instance, indexed by event_type. TxtComplete fills the
 * table and GetTable reads it.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class EventManagerReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTeventmanager> tableDic = new Dictionary<int, TXTFactory.TXTeventmanager>();

        protected static EventManagerReader instance = new EventManagerReader();
        public static EventManagerReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableEventManager = (TXTFactory.TXTeventmanager)o;
                // Each event type may appear only once, since Add throws on a duplicate.
                tableDic.Add(tableEventManager.event_type, tableEventManager);
            }
        }

        public TXTFactory.TXTeventmanager GetTable(int eventType)
        {
            // An unknown event type returns null rather than throwing.
            if (tableDic.ContainsKey(eventType))
            {
                return tableDic[eventType];
            }
            return null;
        }
    }
}
