/*
 * Static message bus: listeners register per message id, and Call passes a message to every
 * listener of its id in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace Libra
{
    public class LocalEventMsgManager
    {
        private static Dictionary<int, List<Action<ILocalEventMsg>>> k_MsgListnerDic = new Dictionary<int, List<Action<ILocalEventMsg>>>();

        public static void RegisterListener(int msgId, Action<ILocalEventMsg> callback)
        {
            if (!k_MsgListnerDic.ContainsKey(msgId))
            {
                k_MsgListnerDic.Add(msgId, new List<Action<ILocalEventMsg>>());
            }
            // A callback already in the list is not added again; delegates compare equal when they
            // wrap the same method and target.
            if (!k_MsgListnerDic[msgId].Contains(callback))
            {
                k_MsgListnerDic[msgId].Add(callback);
            }
        }

        public static void CancelListener(int msgId, Action<ILocalEventMsg> callback)
        {
            if (k_MsgListnerDic.ContainsKey(msgId))
            {
                if (k_MsgListnerDic[msgId].Contains(callback))
                {
                    k_MsgListnerDic[msgId].Remove(callback);
                }
                // Ids left with no listeners are dropped from the dictionary.
                if (k_MsgListnerDic[msgId].Count == 0)
                {
                    k_MsgListnerDic.Remove(msgId);
                }
            }
        }

        public static void Call(ILocalEventMsg msg)
        {
            if (k_MsgListnerDic.ContainsKey(msg.GetMsgId()))
            {
                var list = k_MsgListnerDic[msg.GetMsgId()];
                // The list is enumerated directly, so listeners of this id must not register or
                // cancel during the call.
                foreach (var item in list)
                {
                    item(msg);
                }
            }
        }
    }
}
