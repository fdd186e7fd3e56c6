/*
 * Plain data holder for battle setup. It carries random seeds, attacker and arena-enemy formations
 * and characters, dungeon enemies, characters and buffs, and level, difficulty and challenge
 * values. It has no behaviour, only defaults: WeakenCoefficient 1000, Diffculty, LevelID and
 * dungeonLv 1, and SixManIndex -1.
 */
using UnityEngine;
using System.Collections.Generic;
using g.txt;
using g.utils;
using com.tellaren.legend.net.protocol;
namespace legend.battle.logic
{
	public class BattleManagerData
	{
		public int RandomSeed;
		/// <summary>
		/// 该成员用来标示进入战斗前进行的队形变化的种子,在attackerformationlist中
		/// </summary>
		public int FormationRandomSeed;
		public PBattleFormation AttackerFormationList = new PBattleFormation();
		public List<PCharacter> AttackerCharacterList = new List<PCharacter>();
		public int ArenaNPCID;
		public int BattleType;
		public PCharacter SixManCharacter;

		public int selfLeaderID;
		public int enemyLeaderID;

		public bool isArenaRep;

		public List<PCharacter> ArenaEnemyCharacters = new List<PCharacter>();
		
		//竞技场战斗队形数据
		public PBattleFormation ArenaEnemyFormation = new PBattleFormation();
		
		public List<PDungeonEnemy> DungeonEnemies = new List<PDungeonEnemy>();
		public g.utils.HashSet<PDungeonCharacter> DungeonCharacters = new g.utils.HashSet<PDungeonCharacter>();
		
		public Dictionary<int, PDungeonBuf> dungeonBuff = new Dictionary<int, PDungeonBuf>();
		
		public int WeakenCoefficient = 1000;
		
		public int Diffculty = 1;
		public int LevelID = 1;
		/// <summary>
		/// Unlike the other list fields, this one starts as null.
		/// </summary>
		public List<int> challengeRandomValue;
		public int  challengeStandardBattlePoint;
		
		public int SixManIndex=-1;
		
		public int dungeonLv = 1;
		
		public int fiendHp;
		public int fiendMp;

	}
}
