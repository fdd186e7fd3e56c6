/*
 * Provides countdown timers driven by one shared TimerManager component: CreateTimer lazily builds
 * a GameObject carrying the manager and registers every TimerProccess it returns with that
 * manager. A caller chains SetCountdown, SetCallback and SetLoop, then calls StartTimer, which
 * queues the timer and stamps its start time. The manager then calls Update on the timer each
 * frame. Update fires the callback once the remaining time reaches zero, then either restarts the
 * countdown or asks the manager to drop the timer.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Libra.Unity
{
    public class Timer
    {
        private static GameObject k_TimerPrefab;
        private static TimerManager k_TimerManager;

        public static ITimerHandler CreateTimer()
        {
            // The manager is created once and reused by all timers; Unity's null comparison also
            // recreates it if its GameObject has been destroyed.
            if (k_TimerManager == null)
            {
                GameObject go = new GameObject("Timer");
                k_TimerManager = go.AddComponent<TimerManager>();
            }

            TimerProccess timerHandler = new TimerProccess();
            timerHandler.SetManager(k_TimerManager);
            return timerHandler;
        }

        public interface ITimerHandler
        {
            ITimerHandler SetCountdown(float seconds);
            ITimerHandler SetCallback(UnityAction callback);
            ITimerHandler SetLoop(bool loop, bool runAtStart);
            void StartTimer();
            void DestroyTimer();
            float GetRemainingTime();
            void Update();
        }

        class TimerProccess : ITimerHandler
        {
            private float m_Countdown;
            private UnityAction m_Callback;
            private float m_StartTime;
            private bool m_IsLoop;
            private bool m_IsRunAtStart;
            private TimerManager m_TimerManager;


            internal void SetManager(TimerManager timerManager)
            {
                m_TimerManager = timerManager;
            }

            public void Update()
            {
                // Remaining time is clamped at 0, so this exact comparison holds as soon as the
                // countdown has elapsed; a zero or negative countdown fires on the first update.
                if (GetRemainingTime() == 0)
                {
                    if (m_Callback != null)
                    {
                        m_Callback();
                    }

                    if (m_IsLoop)
                    {
                        // Restarting from the current time makes a looping timer fire about once
                        // per countdown, measured from the frame it last fired.
                        m_StartTime = Time.time;
                    }
                    else
                    {
                        // DestroyTimer only queues the removal, so the manager's timer list is not
                        // changed while the manager is enumerating it.
                        DestroyTimer();
                    }
                }

            }

            public ITimerHandler SetCountdown(float seconds)
            {
                m_Countdown = seconds;
                return this;
            }
            public ITimerHandler SetCallback(UnityAction callback)
            {
                m_Callback = callback;
                return this;
            }
            public ITimerHandler SetLoop(bool loop, bool runAtStart)
            {
                m_IsLoop = loop;
                m_IsRunAtStart = runAtStart;
                return this;
            }
            public float GetRemainingTime()
            {
                return Mathf.Max(0, m_Countdown - (Time.time - m_StartTime));
            }
            public void StartTimer()
            {
                m_TimerManager.AddTimer(this);
                if (m_IsLoop && m_IsRunAtStart)
                {
                    // A start time far in the past makes the remaining time 0, so the callback
                    // fires on the first manager update and the loop then restarts from that
                    // frame.
                    m_StartTime = -100000000000;
                }
                else
                {
                    m_StartTime = Time.time;
                }
            }
            public void DestroyTimer()
            {
                m_TimerManager.RemoveTimer(this);
            }
        }
    }
}
