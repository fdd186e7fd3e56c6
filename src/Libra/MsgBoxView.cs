using System.Collections.Generic;

namespace Libra
{
    /// <summary>
    /// Base for how a message box is drawn: it keeps every message pushed so far and tells the
    /// subclass about each change.
    /// </summary>
    public abstract class MsgBoxView
    {
        protected MsgBoxView() { }

        List<string> m_MsgList = new List<string>();

        internal void NotifyToCreate()
        {
            OnLaunch();
        }

        internal void NotifyToPushMsgs(string[] msgs)
        {
            var list = new List<string>();
            foreach (var item in msgs)
            {
                list.Add(item);
                m_MsgList.Add(item);
            }
            // OnPushMsgs gets only this batch, while OnUpdateMsgs gets the internal list holding
            // every message, the same list that Clear empties.
            OnPushMsgs(list);
            OnUpdateMsgs(m_MsgList);
        }

        internal void NotifyToClearMsgs()
        {
            m_MsgList.Clear();
            // Clearing still calls OnUpdateMsgs, with an empty list.
            OnUpdateMsgs(m_MsgList);
        }

        internal void NotifyToDestroy()
        {
            OnClose();
        }

        protected abstract void OnLaunch();
        protected abstract void OnPushMsgs(List<string> msgList);
        protected abstract void OnUpdateMsgs(List<string> msgList);
        protected abstract void OnClose();
    }
}
