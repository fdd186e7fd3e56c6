/*
 * Extends the object controller with focus handling for UI objects. Ordinary UIs sit in a stack
 * where only the last one added or re-launched has focus. Pop-ups are kept in a separate list and
 * gain focus on creation without taking it from the stack. The hooks run from Update, so focus
 * changes happen when queued requests are processed, not when they are made.
 */
using System.Collections.Generic;

namespace Libra
{
    public class LIBUIObjController : LIBObjController
    {
        private List<LIBUIObj> m_UIList = new List<LIBUIObj>();
        private List<LIBUIObj> m_PopUIList = new List<LIBUIObj>();

        public LIBUIObjController() { }

        /// <summary>
        /// Only the top ordinary UI is cancelled; pop-ups are not touched.
        /// </summary>
        public void CancelTopUI()
        {
            if (m_UIList.Count > 0)
            {
                CancelObj(m_UIList[m_UIList.Count - 1]);
            }
        }

        public void ClearAllUIs()
        {
            foreach (var item in m_UIList)
            {
                CancelObj(item);
            }
            foreach (var item in m_PopUIList)
            {
                CancelObj(item);
            }
        }

        protected override void OnActiveObj(LIBObj obj)
        {
            base.OnActiveObj(obj);
            var ui = obj as LIBUIObj;
            if (ui != null)
            {
                ui.NotifyToGetFocus();
                if (ui.IsPop())
                {
                    m_PopUIList.Add(ui);
                }
                else
                {
                    // The new UI is not in the list yet, so only the previously focused UIs lose
                    // focus.
                    foreach (var item in m_UIList)
                    {
                        if (item.IsGetFocus())
                        {
                            item.NotifyToLoseFocus();
                        }
                    }
                    m_UIList.Add(ui);
                }
            }
        }

        protected override void OnRepeatActiveObj(LIBObj obj)
        {
            base.OnRepeatActiveObj(obj);
            var ui = obj as LIBUIObj;
            // Re-launching an unfocused UI moves it to the top of the stack and gives it focus
            // back.
            if (ui != null && !ui.IsGetFocus())
            {
                if (m_UIList.Contains(ui))
                {
                    m_UIList.Remove(ui);
                }
                ui.NotifyToGetFocus();
                foreach (var item in m_UIList)
                {
                    if (item.IsGetFocus())
                    {
                        item.NotifyToLoseFocus();
                    }
                }
                m_UIList.Add(ui);
            }
        }

        protected override void OnCancelObj(LIBObj obj)
        {
            base.OnCancelObj(obj);
            var ui = obj as LIBUIObj;
            if (ui != null)
            {
                if (ui.IsPop())
                {
                    m_PopUIList.Remove(ui);
                    ui.NotifyToLoseFocus();
                }
                else
                {
                    m_UIList.Remove(ui);
                    if (ui.IsGetFocus())
                    {
                        ui.NotifyToLoseFocus();
                    }
                    // After a screen is removed, the UI now on top gets focus back, so closing the
                    // top screen refocuses the one beneath it.
                    if (m_UIList.Count > 0)
                    {
                        ui = m_UIList[m_UIList.Count - 1];
                        if (!ui.IsGetFocus())
                        {
                            ui.NotifyToGetFocus();
                        }
                    }
                }
            }
        }
    }
}
