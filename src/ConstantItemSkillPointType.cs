/*
 * Five item skill point kinds with explicit values 1 to 5.
 */
using UnityEngine;

public enum ConstantItemSkillPointType
{
	Physical = 1,
	Magic = 2,
	Health = 3,
	Buff = 4,
	Universal = 5
}
