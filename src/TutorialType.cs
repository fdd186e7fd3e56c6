/*
 * Tutorial ids with explicit values; declaration order does not follow value order, for example
 * Equipment (22) comes before SecondBattle (20).
 */
using UnityEngine;

public enum TutorialType
{
	None = 0,
	DemoBattle = 1,
	StoryTutorial2HuangGong = 2,
	StoryTutorial3JiaoXueGuan = 3,
	DrawCard = 4,
	SetFormation = 5,
	FirstBattle = 6,
	CharacterEDU1 = 7,
	StoryTutorialEnd = 8,
	Equipment = 22,
	SecondBattle = 20,
	Blacksmith = 21,

	Infinity = 9,
	Arena = 10,

	Dungon = 11,
	EnterDungon = 23,
	FirstDungonBattle = 24,
	FirstDungonBattleWin = 12,
	FirstDungonSpring = 13,
	FirstDungonFinish = 14,
	ThirdBattle = 15,
	CharacterEDU2 = 16,
}
