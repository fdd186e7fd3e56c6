/*
 * Computes how many tournament, arena and infinity attempts a player has left. The count comes
 * from a formula-driven maximum, the used count in GameData's playerFight, and the number of
 * recovery periods elapsed since the last recovery time. The three counters share the same
 * calculation and capping; only the formulas and fields differ. GetInfinityRecoveryTotalSeconds
 * reuses GetInfinityTimes to report the seconds until the next infinity recovery.
 */
using g.formula;
using System;
using UnityEngine;

public class TicketsRecover
{
    public TicketsRecover()
    {
    }
    public static int GetTournamentTimes()
    {
        int MaxTimes = (int)GFormula.runFormula(ConstantData.Frm_TournamentMaxTimes);
        int AlreadyUsedTimes = GameData.GetInstance().Player.playerFight.tournamentFightCount;
        int RecoverTimes = 0;
        // A last recovery time of zero ticks, the default DateTime, means nothing is recovering,
        // so no periods are added.
        if (GameData.GetInstance().Player.playerFight.tournamentLastRecoveryTime.Ticks != 0)
        {
            TimeSpan ss = TimeUtil.GetNetworkTime() - GameData.GetInstance().Player.playerFight.tournamentLastRecoveryTime;
            Debug.Log((int)ss.TotalSeconds);
            Debug.Log((int)GFormula.runFormula(ConstantData.Frm_TournamentRecoverTime));
            // Whole periods are counted with integer division: 7,250 elapsed seconds with a
            // 3,600-second period gives 2 recovered attempts.
            RecoverTimes = (int)(TimeUtil.GetNetworkTime() - GameData.GetInstance().Player.playerFight.tournamentLastRecoveryTime).TotalSeconds / (int)GFormula.runFormula(ConstantData.Frm_TournamentRecoverTime);
            Debug.Log("!=0");
        }
        else
        {
            RecoverTimes = 0;
        }
        Debug.Log("rTime" + RecoverTimes);

        // Example: max 5, used 3 and recovered 2 gives 4. With 4 recovered it would be 6, which
        // the cap below brings back to 5.
        int times = MaxTimes - AlreadyUsedTimes + RecoverTimes;
        Debug.Log("maxT:" + MaxTimes + " times:" + times);
        Debug.Log("AlreadyT:" + AlreadyUsedTimes);
        if (times > MaxTimes)
        {
            // The inner test is true only when the used count is negative; in that case the result
            // becomes max minus used, which is above max.
            if ((MaxTimes - AlreadyUsedTimes) > MaxTimes)
            {
                times = MaxTimes - AlreadyUsedTimes;
            }
            else
            {
                times = MaxTimes;
            }

        }
        Debug.Log("times:" + times);
        return times;
    }
    public static int GetArenaTimes()
    {
        int MaxTimes = (int)GFormula.runFormula(ConstantData.Frm_ArenaMaxTimes);
        // The arena used count is an sbyte, promoted to int in the arithmetic below.
        sbyte AlreadyUsedTimes = GameData.GetInstance().Player.playerFight.arenaFightCount;
        Debug.Log("alreadyUsedTimes:" + AlreadyUsedTimes);

        Debug.Log(TimeUtil.GetNetworkTime());
        Debug.Log(GameData.GetInstance().Player.playerFight.arenaLastRecoveryTime);
        DateTime d = GameData.GetInstance().Player.playerFight.arenaLastRecoveryTime;
        Debug.Log(d.Ticks);
        int RecoverTimes = 0;
        if (GameData.GetInstance().Player.playerFight.arenaLastRecoveryTime.Ticks != 0)
        {
            TimeSpan ss = TimeUtil.GetNetworkTime() - GameData.GetInstance().Player.playerFight.arenaLastRecoveryTime;
            Debug.Log((int)ss.TotalSeconds);
            Debug.Log((int)GFormula.runFormula(ConstantData.Frm_ArenaRecoverTime));
            RecoverTimes = (int)(TimeUtil.GetNetworkTime() - GameData.GetInstance().Player.playerFight.arenaLastRecoveryTime).TotalSeconds / (int)GFormula.runFormula(ConstantData.Frm_ArenaRecoverTime);
            Debug.Log("!=0");
        }
        else
        {
            RecoverTimes = 0;
        }
        Debug.Log("rTime" + RecoverTimes);

        int times = MaxTimes - AlreadyUsedTimes + RecoverTimes;
        Debug.Log("maxT:" + MaxTimes + " times:" + times);
        Debug.Log("AlreadyT:" + AlreadyUsedTimes);
        if (times > MaxTimes)
        {
            if ((MaxTimes - AlreadyUsedTimes) > MaxTimes)
            {
                times = MaxTimes - AlreadyUsedTimes;
            }
            else
            {
                times = MaxTimes;
            }

        }
        Debug.Log("times:" + times);
        return times;
    }
    /// <summary>
    /// Same calculation and capping for infinity attempts, without the logging.
    /// </summary>
    public static int GetInfinityTimes()
    {
        int MaxTimes = (int)GFormula.runFormula(ConstantData.Frm_InfinityMax);
        sbyte AlreadyUsedTimes = GameData.GetInstance().Player.playerFight.infinityCount;
        int RecoverTimes = 0;
        if (GameData.GetInstance().Player.playerFight.infinityLastRecoveryTime.Ticks != 0)
        {
            RecoverTimes = (int)(TimeUtil.GetNetworkTime() - GameData.GetInstance().Player.playerFight.infinityLastRecoveryTime).TotalSeconds / (int)GFormula.runFormula(ConstantData.Frm_InfinityRecoveryTime);
        }
        else
        {
            RecoverTimes = 0;
        }

        int times = MaxTimes - AlreadyUsedTimes + RecoverTimes;
        if (times > MaxTimes)
        {
            if ((MaxTimes - AlreadyUsedTimes) > MaxTimes)
            {
                times = MaxTimes - AlreadyUsedTimes;
            }
            else
            {
                times = MaxTimes;
            }

        }
        return times;
    }
    public static int GetInfinityRecoveryTotalSeconds()
    {

        int alreadyUsedSeconds = (int)(TimeUtil.GetNetworkTime() - GameData.GetInstance().Player.playerFight.infinityLastRecoveryTime).TotalSeconds;
        // Seconds left in the current period: with a 600-second period and 1,450 seconds elapsed,
        // 1450 % 600 is 250, so 350 remain.
        int lastRecoverTimeShortRestSecond = (int)GFormula.runFormula(ConstantData.Frm_InfinityRecoveryTime) - (alreadyUsedSeconds % (int)GFormula.runFormula(ConstantData.Frm_InfinityRecoveryTime));
        // When attempts are already at or above the maximum, no recovery is pending, so 0 is
        // returned.
        if (TicketsRecover.GetInfinityTimes() >= (int)GFormula.runFormula(ConstantData.Frm_InfinityMax))
        {
            return 0;
        }
        return lastRecoverTimeShortRestSecond;
    }
}
