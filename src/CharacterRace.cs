/*
 * Six character races with explicit values 1 through 6.
 */
using UnityEngine;

public enum CharacterRace
{
	Human = 1,
	Demons = 2,
	Elf = 3,
	Deity = 4,
	MythicalAnimals = 5,
	Dragon = 6
}
