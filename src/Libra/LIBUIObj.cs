/*
 * Adds a focus flag and a pop-up flag to LIBObj. The UI controller flips focus through
 * NotifyToGetFocus and NotifyToLoseFocus, and subclasses override GetPop to be treated as pop-ups.
 */
using UnityEngine;

namespace Libra
{
    public abstract class LIBUIObj : LIBObj
    {
        protected LIBUIObj() { }

        private bool m_IsGetFocus;

        public bool IsGetFocus()
        {
            return m_IsGetFocus;
        }

        public bool IsPop()
        {
            return GetPop();
        }

        internal void NotifyToGetFocus()
        {
            m_IsGetFocus = true;
            OnGetFocus();
        }

        internal void NotifyToLoseFocus()
        {
            m_IsGetFocus = false;
            OnLoseFocus();
        }

        protected virtual void OnGetFocus() { }
        protected virtual void OnLoseFocus() { }

        protected virtual bool GetPop()
        {
            return false;
        }
    }
}
