/*
 * Six position values, from All (0) to SelfOneRow (5).
 */
using UnityEngine;

public enum POSITION
{
	All = 0,
	Self = 1,
	Target = 2,
	EnemyOneRow = 3,
	EnemyOneCol = 4,
	SelfOneRow = 5
}
