/*
 * Pop-up message box that buffers pushed messages until it is created, then launches its
 * MsgBoxView and hands the buffer over. Once created, pushes go straight to the view.
 */
using System.Collections.Generic;

namespace Libra
{
    public class MsgBoxBuilder : LIBPopUIObj
    {
        public MsgBoxBuilder(LIBUIObjController controller) : base(controller) { }

        private MsgBoxView m_MsgBoxView;
        private List<string> m_MsgCacheList = new List<string>();

        public MsgBoxBuilder Push(params string[] msgs)
        {
            if (IsCreate())
            {
                m_MsgBoxView.NotifyToPushMsgs(msgs);
            }
            else
            {
                foreach (var item in msgs)
                {
                    m_MsgCacheList.Add(item);
                }
            }
            return this;
        }

        /// <summary>
        /// Before creation, Clear does nothing, so messages already buffered are still shown on
        /// launch.
        /// </summary>
        public MsgBoxBuilder Clear()
        {
            if (IsCreate())
            {
                m_MsgBoxView.NotifyToClearMsgs();
            }
            return this;
        }

        public MsgBoxBuilder SetView(MsgBoxView view)
        {
            m_MsgBoxView = view;
            return this;
        }

        /// <summary>
        /// SetView must have been called before the controller creates this object, since the view
        /// is used here without a null check.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            m_MsgBoxView.NotifyToCreate();
            m_MsgBoxView.NotifyToPushMsgs(m_MsgCacheList.ToArray());
            m_MsgCacheList.Clear();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            m_MsgBoxView.NotifyToClearMsgs();
            m_MsgBoxView.NotifyToDestroy();
        }
    }
}
