/*
 * Base for one state of a LIBStateObj. The owner calls NotifyToActive when switching to it,
 * NotifyToUpdate each frame while it is active, and NotifyToInactive when leaving it. While
 * active, the state can reach its owner through stateObj.
 */
namespace Libra
{
    public abstract class LIBState
    {
        protected LIBState() { }

        private bool b_Active;
        private LIBStateObj m_StateObj;

        /// <summary>
        /// One shared EmptyState with no behaviour, usable as a do-nothing state.
        /// </summary>
        private static LIBState k_EmptyState = new EmptyState();
        public static LIBState Empty { get { return k_EmptyState; } }

        public bool isActive { get { return b_Active; } }
        protected LIBStateObj stateObj { get { return m_StateObj; } }

        public bool IsState(LIBState state)
        {
            // Uses Equals, which compares references unless a subclass overrides it.
            return state.Equals(this);
        }

        internal void NotifyToActive(LIBStateObj stateObj)
        {
            m_StateObj = stateObj;
            b_Active = true;
            OnActive();
        }

        internal void NotifyToUpdate()
        {
            OnUpdate();
        }

        internal void NotifyToInactive()
        {
            b_Active = false;
            OnInactive();
        }

        protected virtual void OnActive() { }
        protected virtual void OnUpdate() { }
        protected virtual void OnInactive() { }
        
        private class EmptyState : LIBState
        {
            public EmptyState() { }
        }
    }
}
