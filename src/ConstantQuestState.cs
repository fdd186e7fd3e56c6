using UnityEngine;

/// <summary>
/// Implicit values run from Executing 0 to Lock 3; the default reads as Executing.
/// </summary>
public enum ConstantQuestState
{
	/** 任务执行中 */
	Executing = 0,
	/** 任务已完成，尚未发放奖励 */
	Finish,
	/** 任务已完成，已经发放奖励 */
	RewardGot,
	/** 任务目前未解锁*/
	Lock
}
