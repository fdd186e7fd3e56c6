/*
 * Resource kinds numbered upward from Gold (0), with None set apart as -1.
 */
using UnityEngine;

public enum ResourceType
{
	Gold = 0,
	Gem,
	Energy,
	AwakenStone,
    DungeonScore,
	ArenaScore,
	FriendshipPoint,
    DungeonEventCoin,
    CollectionCoin,
	None = -1
}
