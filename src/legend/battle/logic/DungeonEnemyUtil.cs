/*
 * Builds seeded random enemy lineups for dungeon battles, with one method for event dungeons and
 * one for regular ones. Each reads the level table for the player's current dungeon level and the
 * given id, then fills up to six positions by drawing a character from that position's library, a
 * level, a plus level and equipment, all from one GRandom. The leader is chosen last with the same
 * generator, so the lineup depends on the seed and on the exact order of draws; adding, removing
 * or reordering a draw changes the result for the same seed.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class DungeonEnemyUtil
	{
		public static List<com.tellaren.legend.net.protocol.PDungeonEnemy> RandomGenerateEnemiesInEvent(
				int randSeed, int dungeonID)
		{
			List<com.tellaren.legend.net.protocol.PDungeonEnemy> enemies =
					new List<com.tellaren.legend.net.protocol.PDungeonEnemy>();

			// The level comes from the player's event dungeon state, while only the id is passed
			// in.
			int dungeonLv = GameData.GetInstance().Player.playerFight
					.dungeonEvent.dungeonLv;
			int dungeonId = dungeonID;

			g.txt.TXTFactory.TXTdungeonlevel_event txt = legend.battle.logic.DungeonEventLevelReader.GetInstance()
					.GetTable(dungeonLv, dungeonId);
			g.utils.GRandom rand = new g.utils.GRandom(randSeed);

			com.tellaren.legend.net.protocol.PDungeonEnemy enemy = null;
			// Positions 0 to 5 map to pos1 to pos6; empty positions are skipped, so the list can
			// hold fewer than six enemies and a list index need not equal its enemy's position.
			for (int i = 0; i < 6; i++)
			{
				enemy = EnemyRandom(txt, GetposLibraries(txt, i), (sbyte)i, rand);
				if (enemy != null)
				{
					enemies.Add(enemy);
				}
			}

			// Leader selection runs after all positions and takes further draws from the same
			// generator.
			legend.battle.logic.DungeonLeaderPriorityReader.GetInstance().selectLeader(enemies, rand);
			return enemies;
		}

		public static List<com.tellaren.legend.net.protocol.PDungeonEnemy> RandomGenerateEnemies(int randSeed, int dungeonID)
		{
			List<com.tellaren.legend.net.protocol.PDungeonEnemy> enemies =
					new List<com.tellaren.legend.net.protocol.PDungeonEnemy>();

			// Same flow as the event version, but level and table come from the regular dungeon
			// state and DungeonLevelReader.
			int dungeonLv = GameData.GetInstance().Player.playerFight
					.dungeon.dungeonLv;
			int dungeonId = dungeonID;

			g.txt.TXTFactory.TXTdungeonlevel txt = legend.battle.logic.DungeonLevelReader.GetInstance()
					.GetTable(dungeonLv, dungeonId);
			g.utils.GRandom rand = new g.utils.GRandom(randSeed);
			com.tellaren.legend.net.protocol.PDungeonEnemy enemy = null;

			for (int i = 0; i < 6; i++)
			{
				enemy = EnemyRandom(txt, GetposLibraries(txt, i), (sbyte)i, rand);
				if (enemy != null)
				{
					enemies.Add(enemy);
				}
			}

			legend.battle.logic.DungeonLeaderPriorityReader.GetInstance().selectLeader(enemies, rand);
			return enemies;
		}

		public static com.tellaren.legend.net.protocol.PDungeonEnemy EnemyRandom(g.txt.TXTFactory.TXTdungeonlevel txt, int charLibId, sbyte position, g.utils.GRandom rand)
		{

			// A library id of 0 marks an empty slot; returning before any draw leaves the random
			// sequence untouched for later positions.
			if (charLibId == 0)
			{
				return null;
			}

			// Draws follow a fixed order: character, level, plus level, then equipment; level and
			// plus level use inclusive bounds through random.
			com.tellaren.legend.net.protocol.PDungeonEnemy dungeonEnemy = new com.tellaren.legend.net.protocol.PDungeonEnemy();
			//获取敌人
			int charId = legend.battle.logic.DungeonCharaLibrariesReader.GetInstance().random(charLibId, rand);

			//获取敌人等级
			int lv = random(rand, txt.chara_lv_min, txt.chara_lv_max);

			//获得附加等级
			int charp = random(rand, txt.chara_kakusei_min, txt.chara_kakusei_max);

			dungeonEnemy.id = charId;
			dungeonEnemy.lv = (short)lv;
			// lv is narrowed to short and plus level to sbyte; table values outside those ranges
			// would wrap in the cast.
			dungeonEnemy.plusLv = (sbyte)charp;
			dungeonEnemy.position = position;

			//随机装备
			randomEquip(txt.dungeon_lv, charId, rand, dungeonEnemy);

			dungeonEnemy.leader = false;
			dungeonEnemy.hpPct = ConstantData.Number_10000;
			dungeonEnemy.mpPct = ConstantData.Number_10000;
			return dungeonEnemy;
		}


		/// <summary>
		/// Mirrors the regular overload for the event table; both must draw in the same order to
		/// keep lineups consistent between dungeon types.
		/// </summary>
		public static com.tellaren.legend.net.protocol.PDungeonEnemy EnemyRandom(g.txt.TXTFactory.TXTdungeonlevel_event txt, int charLibId, sbyte position, g.utils.GRandom rand)
		{
			if (charLibId == 0)
			{
				return null;
			}

			com.tellaren.legend.net.protocol.PDungeonEnemy dungeonEnemy = new com.tellaren.legend.net.protocol.PDungeonEnemy();
			//获取敌人
			int charId = legend.battle.logic.DungeonCharaLibrariesReader.GetInstance().random(charLibId, rand);

			//获取敌人等级
			int lv = random(rand, txt.chara_lv_min, txt.chara_lv_max);

			//获得附加等级
			int charp = random(rand, txt.chara_kakusei_min, txt.chara_kakusei_max);

			dungeonEnemy.id = charId;
			dungeonEnemy.lv = (short)lv;
			dungeonEnemy.plusLv = (sbyte)charp;
			dungeonEnemy.position = position;

			//随机装备
			randomEquip(txt.dungeon_lv, charId, rand, dungeonEnemy);

			dungeonEnemy.leader = false;
			dungeonEnemy.hpPct = ConstantData.Number_10000;
			dungeonEnemy.mpPct = ConstantData.Number_10000;
			return dungeonEnemy;
		}

		private static void randomEquip(sbyte dungeonLv, int charId, g.utils.GRandom rand, com.tellaren.legend.net.protocol.PDungeonEnemy pDungeonEnemy)
		{

			// Equipment rows are keyed by the table's dungeon level and the character id; no row
			// means no equipment and no draws.
			g.txt.TXTFactory.TXTdungeoncharaequip txtdungeoncharaequip = legend.battle.logic.DungeonCharaEquipReader.GetInstance().GetTable(dungeonLv, charId);
			if (txtdungeoncharaequip != null)
			{
				// Slots are filled 1 to 4 in order, and a library of 0 skips its slot without a
				// draw.
				if (txtdungeoncharaequip.slot1_libraries != 0)
				{
					int equipId = legend.battle.logic.DungeonequiplibrariesReader.GetInstance().random(txtdungeoncharaequip.slot1_libraries, rand);
					pDungeonEnemy.equipment1 = equipId;
				}

				if (txtdungeoncharaequip.slot2_libraries != 0)
				{
					int equipId = legend.battle.logic.DungeonequiplibrariesReader.GetInstance().random(txtdungeoncharaequip.slot2_libraries, rand);
					pDungeonEnemy.equipment2 = equipId;
				}

				if (txtdungeoncharaequip.slot3_libraries != 0)
				{
					int equipId = legend.battle.logic.DungeonequiplibrariesReader.GetInstance().random(txtdungeoncharaequip.slot3_libraries, rand);
					pDungeonEnemy.equipment3 = equipId;
				}

				if (txtdungeoncharaequip.slot4_libraries != 0)
				{
					int equipId = legend.battle.logic.DungeonequiplibrariesReader.GetInstance().random(txtdungeoncharaequip.slot4_libraries, rand);
					pDungeonEnemy.equipment4 = equipId;
				}
			}

		}

		public static int GetposLibraries(g.txt.TXTFactory.TXTdungeonlevel txt, int position)
		{
			int pos = position;
			switch (pos)
			{
				case 0:
					return txt.pos1_libraries;
				case 1:
					return txt.pos2_libraries;
				case 2:
					return txt.pos3_libraries;
				case 3:
					return txt.pos4_libraries;
				case 4:
					return txt.pos5_libraries;
				case 5:
					return txt.pos6_libraries;
			}
			// Any position outside 0 to 5 falls back to pos1.
			return txt.pos1_libraries;
		}

		public static int GetposLibraries(g.txt.TXTFactory.TXTdungeonlevel_event txt, int position)
		{
			int pos = position;
			switch (pos)
			{
				case 0:
					return txt.pos1_libraries;
				case 1:
					return txt.pos2_libraries;
				case 2:
					return txt.pos3_libraries;
				case 3:
					return txt.pos4_libraries;
				case 4:
					return txt.pos5_libraries;
				case 5:
					return txt.pos6_libraries;
			}
			return txt.pos1_libraries;
		}

		public static int random(g.utils.GRandom random, int min, int max)
		{
			// range counts the integers from min to max inclusive, e.g. min 3, max 5 gives range
			// 3, and the draw is then offset by min.
			int range = max + 1 - min;
			int nextRand = random.nextInt(range);
			int result = nextRand + min;
			return result;
		}


	}
}
