/*
 * Computes regenerating counters from a stored value, the time of its last recovery and a
 * per-point interval in seconds, capping gains at an upper limit. GetEnergy applies this to the
 * player's energy using formula values. It stores the countdown to the next point in static fields
 * that the two getters read, so GetEnergy must be called before them.
 */
using System;
using Object = System.Object;
using g;
using g.formula;
using Legend;
using UnityEngine;

public class EnergyManager
{
	private static int nextResumeNeedMinutes = 0;
	private static int nextResumeNeedSeconds = 0;

	public EnergyManager()
	{
	}
	
	public static int GetEnergy()
	{
		long nowStamp = TimeUtil.DateTimeToStamp(TimeUtil.GetNetworkTime());
		
		TimeSpan time = GameData.GetInstance().Player.playerFight.energyTime - new DateTime(1970, 1, 1, 0, 0, 0, 0);
		
		long historyStamp = Convert.ToInt64(time.TotalMilliseconds);
		
		// Here a is the milliseconds into the current interval and addAbility is the number of
		// whole intervals elapsed. With a 600 s interval and 1,385,000 ms elapsed, addAbility is 2
		// and a is 185,000.
		int a = (int)(nowStamp - historyStamp) % (1000 * (int)GFormula.runFormula(ConstantData.Frm_EnergyRe));
		int addAbility = (int)((nowStamp - historyStamp) / 1000 / (int)GFormula.runFormula(ConstantData.Frm_EnergyRe));
		
		if (GameData.GetInstance().Player.playerFight.energy + addAbility >= 
			(int)GFormula.runFormula(ConstantData.Frm_Energy, GameData.GetInstance().playerLv))
		{
			nextResumeNeedMinutes = 0;
			nextResumeNeedSeconds = 0;
			// A stored value already above the cap is kept as it is rather than cut down.
			if (GameData.GetInstance().Player.playerFight.energy >= 
			    (int)GFormula.runFormula(ConstantData.Frm_Energy, GameData.GetInstance().playerLv))
			{
				return GameData.GetInstance().Player.playerFight.energy;
			}
			
			return (int)GFormula.runFormula(ConstantData.Frm_Energy, 
				GameData.GetInstance().playerLv);
		}
		
		// With a = 185,000 this gives 10 - 3 - 1 = 6 minutes and 60 - 5 - 1 = 54 seconds.
		nextResumeNeedMinutes = (10 - a / 1000 / 60 - 1);
		nextResumeNeedSeconds = (60 - a / 1000 % 60 - 1);
		
		return GameData.GetInstance().Player.playerFight.energy + addAbility;
	}
	
	public static int GetNextResumeNeedMinute()
	{
		return nextResumeNeedMinutes;
	}
	
	public static int GetNextResumeNeedSecond()
	{
		return nextResumeNeedSeconds;
	}
	
	public static int RecoverUniversally(int currentValue, DateTime lastRecoverTime,
	                                     int recoverUnit, int upperLimit, out DateTime nextRecoverTime)
	{
		long nowStamp = TimeUtil.DateTimeToStamp(TimeUtil.GetNetworkTime());
		TimeSpan time = lastRecoverTime - new DateTime(1970, 1, 1, 0, 0, 0, 0);
		long historyStamp = Convert.ToInt64(time.TotalMilliseconds);
		
		int a = (int)(nowStamp - historyStamp) % (1000 * recoverUnit);
		int addAbility = (int)((nowStamp - historyStamp) / 1000 / recoverUnit);
		
		if (currentValue + addAbility >= upperLimit)
		{
			nextRecoverTime = TimeUtil.GetNetworkTime();
			if (currentValue >= upperLimit)
			{
				return currentValue;
			}
			
			return upperLimit;
		}
		
		// The next recovery is now plus the rest of the current interval. With recoverUnit 300 and
		// a = 100,000, that is now plus 200,000 ms. At the cap it is set to now.
		nextRecoverTime = TimeUtil.GetNetworkTime().AddMilliseconds(1000 * recoverUnit - a );
		return currentValue + addAbility;
	}
}
