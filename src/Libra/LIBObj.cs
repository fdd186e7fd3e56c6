/*
 * Lifecycle base for objects run by LIBObjController. The controller calls NotifyToCreate once,
 * NotifyToUpdate every frame and NotifyToDestroy after the object is cancelled. Finish asks the
 * controller, through onProcessFinish, to cancel the object.
 */
namespace Libra
{
    using System;
    public abstract class LIBObj
    {
        private bool m_IsCreate;
        private bool m_NeedToDestroy;

        public Action onObjCreate = () => { };
        public Action onObjDestroy = () => { };
        internal Action<LIBObj> onProcessFinish = (a) => { };

        protected LIBObj() { }

        public bool IsCreate()
        {
            return m_IsCreate;
        }

        internal void NotifyToCreate()
        {
            m_NeedToDestroy = false;
            OnCreate();
            onObjCreate();
            m_IsCreate = true;
        }

        internal void NotifyToUpdate()
        {
            if (m_NeedToDestroy)
            {
                Finish();
            }
            else
            {
                OnUpdate();
            }
        }

        internal void NotifyToDestroy()
        {
            OnDestroy();
            onObjDestroy();
            m_IsCreate = false;
            // Resetting the hooks keeps old listeners from firing again if the object is created a
            // second time.
            onObjDestroy = () => { };
            onObjCreate = () => { };
        }

        protected virtual void OnCreate() { }
        protected virtual void OnUpdate() { }
        protected virtual void OnDestroy() { }

        /// <summary>
        /// m_IsCreate is set only after OnCreate returns, so Finish called inside OnCreate just
        /// sets m_NeedToDestroy. The first NotifyToUpdate then calls Finish again, and this time it
        /// reaches the controller.
        /// </summary>
        protected virtual void Finish()
        {
            if (m_IsCreate)
            {
                onProcessFinish(this);
            }
            else
            {
                m_NeedToDestroy = true;
            }
        }
    }
}
