/*
 * LIBObj that holds one current LIBState, forwards its own frame updates to it, and deactivates it
 * on destroy.
 */
namespace Libra
{
    public class LIBStateObj : LIBObj
    {
        private LIBState m_State;

        public LIBStateObj() { }

        /// <summary>
        /// A null state is ignored. Otherwise the old state is deactivated before the new one is
        /// activated, and passing the current state again deactivates and then reactivates it.
        /// </summary>
        public void NextState(LIBState state)
        {
            if (state != null)
            {
                if (m_State != null && m_State.isActive)
                {
                    m_State.NotifyToInactive();
                }
                m_State = state;
                m_State.NotifyToActive(this);
            }
        }

        public LIBState GetState()
        {
            return m_State;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (m_State != null && m_State.isActive)
            {
                m_State.NotifyToUpdate();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (m_State != null)
            {
                if (m_State.isActive)
                {
                    m_State.NotifyToInactive();
                }
                m_State = null;
            }
        }
    }
}
