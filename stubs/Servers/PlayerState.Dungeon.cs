// Stand-in for the game server's dungeon runs: the player's run (PDungeonFight: the team and its HP, the floor, the
// room reached and its state, the enemies, the chest) kept as the requests tell it; the rooms, enemies, chests, trevi
// boons and drops come from the shipped dungeon tables (dungeonlevel, dungeonlevel_event, dungeoncharalibraries,
// dungeoncharaequip, dungeonequiplibraries, dungeonleaderpriority, drop_lib, dungeontrevi), drawn with the run's
// seed in the order the client draws the enemies it shows.
using System;
using System.Collections.Generic;
using System.Linq;
using com.tellaren.legend.net.protocol;
using g.utils;

namespace Servers
{
	internal sealed partial class PlayerState
	{
		/// <summary>The run a battle started on (null when the battle is not a dungeon's), and its room.</summary>
		internal PDungeonFight DungeonBattle;
		internal string DungeonFloor;

		/// <summary>A dungeon battle checked: the team keeps the HP the battle left (a defeat leaves it fallen); each trevi
		/// boon uses one round (at 0 it is gone); a won room is cleared, its chest (if the room has one) opens with the drop
		/// library's prize, and the event floor's room drops its items (the least of each range).</summary>
		internal void DungeonBattleChecked(bool victory, com.battle.check.POrdersPacker packer)
		{
			PDungeonFight run = DungeonBattle;
			if (run == null)
			{
				return;
			}
			DungeonBattle = null;
			foreach (PDungeonCharacter c in run.dungeonCharacterList.Values())
			{
				com.battle.check.PDungeonCharacter after = packer == null || packer.dungeonCharacters == null ? null : packer.dungeonCharacters.Values().FirstOrDefault(a => a.id == c.id);
				if (after != null)
				{
					c.hpPct = (int)after.hpPct;
					c.mpPct = (int)after.mpPct;
				}
				else if (!victory)
				{
					c.hpPct = 0;
				}
			}
			foreach (KeyValuePair<int, PDungeonBuf> buf in run.dungeonBufList.ToList())
			{
				buf.Value.bufRound--;
				if (buf.Value.bufRound <= 0)
				{
					run.dungeonBufList.Remove(buf.Key);
				}
			}
			if (!victory)
			{
				return;
			}
			run.dungeonLevelState = 1;
			Dictionary<string, string> room = Room(DungeonFloor, run.dungeonLv, run.dungeonLevelId);
			int chest = int.Parse(room["chest_libraries"]);
			if (chest != 0)
			{
				run.chestIsOpen = true;
				run.dungeonChestContent = Drop(chest);
			}
			// The Dungeon building's room: the score, the dungeon coins and the item the formation screen shows as its reward.
			if (run == Player.playerFight.dungeon)
			{
				Player.dungeonScore += Int(room, "base_points");
				run.dungeonCoin += Formula("reward_dungeonshop_coin", Int(room, "type"));
				string[] drop = room["base_drop"].Split(':');
				GiveItem(int.Parse(drop[0]), int.Parse(drop[1]));
			}
			foreach (string drop in new[] { "base_drop1", "base_drop2" })
			{
				if (room.ContainsKey(drop) && room[drop] != "0")
				{
					GiveItem(int.Parse(room[drop]), int.Parse(room[drop + "_min"]));
				}
			}
		}

		/// <summary>A room's row of the run's floor.</summary>
		internal Dictionary<string, string> Room(string table, int lv, int id)
		{
			return Tables.Rows(table).Find(r => r["dungeon_lv"] == lv.ToString() && r["id"] == id.ToString());
		}

		/// <summary>A new run: the team at full HP on the first floor's first room, a new seed, no enemies drawn yet.</summary>
		internal void StartRun(PDungeonFight run, string table, IEnumerable<PDungeonCharacter> team, int seed)
		{
			Dictionary<string, string> first = Tables.Rows(table)[0];
			run.dungeonCharacterList = new g.utils.HashSet<PDungeonCharacter>();
			foreach (PDungeonCharacter sent in team)
			{
				PDungeonCharacter c = new PDungeonCharacter();
				c.id = sent.id;
				c.hpPct = 10000;
				c.mpPct = 0;
				run.dungeonCharacterList.Add(c);
			}
			run.dungeonLv = sbyte.Parse(first["dungeon_lv"]);
			run.dungeonLevelId = int.Parse(first["id"]);
			run.dungeonLevelState = 0;
			run.dungeonRandseed = seed;
			run.dungeonEnemyList = new List<PDungeonEnemy>();
			run.dungeonBufList = new Dictionary<int, PDungeonBuf>();
			run.chestIsOpen = false;
			run.dungeonChestContent = new PChest();
			run.dungeonOver = false;
			run.dungeonLastTime = DateTime.UtcNow;
			PCharacter shown = Character(team.First().id);
			run.dungeonShowCharacterID = (short)(shown != null ? shown.characterId : 0);
		}

		/// <summary>A room's enemies: each position's library gives a character, its level and awakening in the room's
		/// ranges and its gear from the floor's equipment libraries; one of those the leader table ranks highest leads.</summary>
		internal List<PDungeonEnemy> Enemies(Dictionary<string, string> room, int seed)
		{
			List<PDungeonEnemy> enemies = new List<PDungeonEnemy>();
			GRandom rand = new GRandom(seed);
			for (int i = 0; i < 6; i++)
			{
				int lib = int.Parse(room["pos" + (i + 1) + "_libraries"]);
				if (lib == 0)
				{
					continue;
				}
				PDungeonEnemy e = new PDungeonEnemy();
				e.id = Pick("dungeoncharalibraries", "chara_weight", lib, rand);
				e.lv = (short)Between(rand, room["chara_lv_min"], room["chara_lv_max"]);
				e.plusLv = (sbyte)Between(rand, room["chara_kakusei_min"], room["chara_kakusei_max"]);
				e.position = (sbyte)i;
				Dictionary<string, string> gear = Tables.Rows("dungeoncharaequip").Find(r => r["dungeon_lv"] == room["dungeon_lv"] && r["chara_id"] == e.id.ToString());
				for (int slot = 1; gear != null && slot <= 4; slot++)
				{
					int equipLib = int.Parse(gear["slot" + slot + "_libraries"]);
					if (equipLib != 0)
					{
						int equip = Pick("dungeonequiplibraries", "equip_weight", equipLib, rand);
						if (slot == 1) e.equipment1 = equip;
						if (slot == 2) e.equipment2 = equip;
						if (slot == 3) e.equipment3 = equip;
						if (slot == 4) e.equipment4 = equip;
					}
				}
				e.leader = false;
				e.hpPct = 10000;
				e.mpPct = 10000;
				enemies.Add(e);
			}
			Dictionary<int, int> priority = Tables.Rows("dungeonleaderpriority").ToDictionary(r => int.Parse(r["chara_id"]), r => int.Parse(r["priority"]));
			int top = enemies.Where(e => priority.ContainsKey(e.id)).Select(e => priority[e.id]).DefaultIfEmpty(0).Max();
			List<PDungeonEnemy> leaders = enemies.Where(e => priority.ContainsKey(e.id) && priority[e.id] >= Math.Max(top, 0)).ToList();
			if (leaders.Count > 0)
			{
				leaders[rand.nextInt(leaders.Count)].leader = true;
			}
			return enemies;
		}

		/// <summary>A library's pick by weight ("id:weight;..."): a draw in 0..total falls in the first range holding it.</summary>
		private int Pick(string table, string column, int lib, GRandom rand)
		{
			Dictionary<string, string> row = Tables.Rows(table).Find(r => r["#0"] == lib.ToString());
			List<int[]> weights = row[column].Split(';').Select(p => p.Split(':')).Where(p => p.Length > 1).Select(p => new[] { int.Parse(p[0]), int.Parse(p[1]) }).ToList();
			int draw = rand.nextInt(weights.Sum(w => w[1]) + 1);
			int sum = 0;
			foreach (int[] w in weights)
			{
				if (draw >= sum && draw <= w[1] + sum)
				{
					return w[0];
				}
				sum += w[1];
			}
			return 0;
		}

		private static int Between(GRandom rand, string min, string max)
		{
			return rand.nextInt(int.Parse(max) + 1 - int.Parse(min)) + int.Parse(min);
		}

		/// <summary>A drop library's first entry (drop_lib "type:id:num").</summary>
		internal PChest Drop(int lib)
		{
			PChest chest = new PChest();
			Dictionary<string, string> row = Tables.Rows("drop_lib").Find(r => r["#0"] == lib.ToString());
			if (row != null)
			{
				string[] entry = row["lib"].Split(';')[0].Split(':');
				chest.type = sbyte.Parse(entry[0]);
				chest.id = int.Parse(entry[1]);
				chest.num = short.Parse(entry[2]);
			}
			return chest;
		}

	}
}
