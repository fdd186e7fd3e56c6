/*
 * Runs LIBObj instances in three lists: objects waiting to start, live objects and objects waiting
 * to be removed. ActiveObj and CancelObj only queue requests. Update, called once per frame, first
 * creates queued objects, then destroys cancelled ones, then updates every live object. It calls
 * the virtual hooks along the way so subclasses can track each change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Libra
{
    public class LIBObjController
    {
        private List<LIBObj> m_ObjList = new List<LIBObj>();
        private List<LIBObj> m_ActivedObjList = new List<LIBObj>();
        private List<LIBObj> m_CanceledObjList = new List<LIBObj>();

        public LIBObjController() { }

        public bool IsObjActive(LIBObj obj)
        {
            return m_ObjList.Contains(obj);
        }

        public void ActiveObj(LIBObj obj)
        {
            if (obj != null && !m_ActivedObjList.Contains(obj))
            {
                m_ActivedObjList.Add(obj);
            }
        }

        public void CancelObj(LIBObj obj)
        {
            // Cancels are accepted only for live objects, so cancelling an object whose activation
            // is still queued has no effect.
            if (obj != null && !m_CanceledObjList.Contains(obj) && m_ObjList.Contains(obj))
            {
                m_CanceledObjList.Add(obj);
            }
        }

        public void Update()
        {
            LIBObj obj;
            while (m_ActivedObjList.Count > 0)
            {
                obj = m_ActivedObjList[0];
                // An object that is already live is not created twice; it only triggers
                // OnRepeatActiveObj.
                if (!m_ObjList.Contains(obj))
                {
                    // Wiring onProcessFinish to CancelObj lets the object's Finish queue its own
                    // removal.
                    obj.onProcessFinish = CancelObj;
                    try { obj.NotifyToCreate(); }
                    catch (Exception e) { Debug.LogError(e); }
                    finally
                    {
                        // The object joins the live list even when creation throws, so a failed
                        // OnCreate still gets updates and can be cancelled.
                        m_ObjList.Add(obj);
                        m_ActivedObjList.Remove(obj);
                        OnActiveObj(obj);
                    }
                }
                else
                {
                    m_ActivedObjList.Remove(obj);
                    OnRepeatActiveObj(obj);
                }
            }
            if (m_ActivedObjList.Count > 0)
            {
                m_ActivedObjList.Clear();
            }
            while (m_CanceledObjList.Count > 0)
            {
                obj = m_CanceledObjList[0];
                if (m_ObjList.Contains(obj))
                {
                    try
                    {
                        OnCancelObj(obj);
                        obj.NotifyToDestroy();
                    }
                    catch (Exception e) { Debug.LogError(e); }
                    finally
                    {
                        m_ObjList.Remove(obj);
                        m_CanceledObjList.Remove(obj);
                    }
                }
            }
            if (m_CanceledObjList.Count > 0)
            {
                m_CanceledObjList.Clear();
            }
            // Finish during an update only adds to the cancel queue, so the live list is not
            // changed while it is walked here; removal happens on the next Update.
            foreach (var item in m_ObjList)
            {
                item.NotifyToUpdate();
            }
        }

        public int GetObjCount()
        {
            return m_ObjList.Count;
        }

        public void ClearAllObjs()
        {
            foreach (var item in m_ObjList)
            {
                CancelObj(item);
            }
        }

        protected virtual void OnActiveObj(LIBObj obj) { }
        protected virtual void OnRepeatActiveObj(LIBObj obj) { }
        protected virtual void OnCancelObj(LIBObj obj) { }
    }
}
