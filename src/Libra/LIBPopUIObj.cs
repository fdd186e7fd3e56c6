/*
 * UI object that queues its own activation with Launch and its removal with Close. It reports
 * itself as a pop-up, so the controller keeps it off the stack of ordinary screens.
 */
using UnityEngine;

namespace Libra
{
    public abstract class LIBPopUIObj : LIBUIObj
    {
        private LIBUIObjController m_LIBUIObjController;

        public LIBPopUIObj(LIBUIObjController controller)
        {
            this.m_LIBUIObjController = controller;
        }

        public void Launch()
        {
            m_LIBUIObjController.ActiveObj(this);
        }

        public void Close()
        {
            Finish();
        }

        protected override bool GetPop()
        {
            return true;
        }
    }
}
