/*
 * Seven dungeon runner states numbered 0 to 6 in declaration order.
 */
using UnityEngine;

public enum DungeonRunnerState
{
    WaitingforNextChoice = 0,
    Running,
    PrepareIntoBattle,
    RunningToEnd,
    SpiritUp,
    StartReset,
    WaitToEnd
}
