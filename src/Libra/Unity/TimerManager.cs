/*
 * Owns every running timer and updates each one once per frame. AddTimer and RemoveTimer only
 * queue changes. Update applies removals, then additions, then calls Update on each listed timer,
 * so timers that start or stop from a callback never alter m_TimerList while it is being
 * enumerated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Libra.Unity
{
    class TimerManager : MonoBehaviour
    {
        public List<Timer.ITimerHandler> m_AddList = new List<Timer.ITimerHandler>(); 
        public List<Timer.ITimerHandler> m_RemoveList =  new List<Timer.ITimerHandler>();
        public List<Timer.ITimerHandler> m_TimerList =new List<Timer.ITimerHandler>(); 

        public void AddTimer(Timer.ITimerHandler timerHandler)
        {
            m_AddList.Add(timerHandler);
        }
        public void RemoveTimer(Timer.ITimerHandler timerHandler)
        {
            // Dropping any pending add means a timer started and destroyed in the same frame never
            // runs. Because removals are applied before additions, destroying and then restarting
            // a timer in one frame keeps it.
            m_AddList.RemoveAll(h => Equals(h, timerHandler));
            m_RemoveList.Add(timerHandler);
        }
        void Awake()
        {
            // Keeps the manager, and with it every timer, alive across scene loads.
            DontDestroyOnLoad(gameObject);
        }

        void Update()
        {
            // 移除计时器
            if (m_RemoveList.Count > 0)
            {
                foreach (Timer.ITimerHandler timerHandler in m_RemoveList)
                {
                    if (m_TimerList.Contains(timerHandler))
                    {
                        m_TimerList.Remove(timerHandler);
                    }
                }
                m_RemoveList.Clear();
            }

            // 添加计时器
            if (m_AddList.Count > 0)
            {
                foreach (Timer.ITimerHandler timerHandler in m_AddList)
                {
                    // The Contains check stops a timer started twice from being updated twice per
                    // frame.
                    if (!m_TimerList.Contains(timerHandler))
                    {
                        m_TimerList.Add(timerHandler);
                    }
                }
                m_AddList.Clear();
            }

            // 触发计时器
            foreach (Timer.ITimerHandler timerHandler in m_TimerList)
            {
                timerHandler.Update();
            }
        }
    }
}
