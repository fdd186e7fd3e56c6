/*
 * Arena challenge states, numbered 0 to 4 in declaration order.
 */
using UnityEngine;

public enum ChallengeArenaStatus
{
	NextBattleEnable = 0,
	InBattle,
	Beat,
	Failed,
	RewardGotten
};
