/*
 * Object that receives a TimerUpdate call with no arguments.
 */
using UnityEngine;


namespace SimpleFramework.Manager
{
    public interface ITimerBehaviour
    {
        void TimerUpdate();
    }
}
