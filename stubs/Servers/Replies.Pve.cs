// Stand-in for the game server's PvE handlers: the sweep of a cleared level (1083) and the starts of the campaign,
// daily, key, event, main-character, infinity and fiend battles (their energy, exp, gold and drop settled when the
// battle server has checked a win), the key that opens a key level (1035), the infinity key bought (1085). A sweep
// of a level not cleared is refused (NotCleared), and so is a key or chest whose items the player lacks (NoItems) and a
// daily or event fight of a group whose tries today are used (NoTriesLeft).
using System;
using System.Collections.Generic;
using System.Linq;
using g.formula;
using g.net;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal static partial class Replies
	{
		private const int NotCleared = 92;
		private const int NoItems = 93;
		private const int NoTriesLeft = 96;

		static partial void RegisterPve()
		{
			On((sv, r) => Sweep(sv, r.GetInt(0), r.GetInt(1)), 1083);
			On((sv, r) => PveBattle(sv, r, "level"), 1014);
			On((sv, r) => PveBattle(sv, r, "leveldaily"), 1031);
			On((sv, r) => PveBattle(sv, r, "levelprop"), 1032);
			On((sv, r) => PveBattle(sv, r, "levelactivity"), 1033);
			On((sv, r) => PveBattle(sv, r, "levelinfinity"), 1048);
			On((sv, r) => PveBattle(sv, r, "levelsp"), 1093);
			On((sv, r) => PveBattle(sv, r, "levelfiend"), 1097);
			On((sv, r) => OpenDailyGroup(sv.State, r.GetInt(0)), 1124);
			On((sv, r) => OpenKeyLevel(sv.State, ((PUploadParams1)r.Get(0)).templateId), 1035);
			On((sv, r) => BuyInfinityKeys(sv.State), 1085);
			On((sv, r) => FiendChest(sv, r.GetInt(0)), 1098);
		}

		/// <summary>Sweep (1083): each run of a level the player has cleared is won at once, its gains pushed as a battle
		/// result (8, the list the sweep screen shows); the reply carries the player after the runs.</summary>
		private static object[] Sweep(GameServer sv, int levelId, int times)
		{
			PlayerState st = sv.State;
			PLevelPass pass;
			if (st.Player.playerFight.levelsHistory.TryGetValue(levelId, out pass))
			{
				for (int i = 0; i < times; i++)
				{
					pass.quickClearNum = (sbyte)Math.Min(127, pass.quickClearNum + 1);
					sv.Push(8, st.Win(st.Row("level", levelId)), Dl(sv));
				}
				return S(st.Player);
			}
			return S(new Refusal(NotCleared));
		}

		/// <summary>A battle start: the level of that table (the fiend's from the player's fiend) is kept for the battle
		/// server's word, and so is the helper when a stranger lends it (the game then offers to befriend them).</summary>
		private static object[] PveBattle(GameServer sv, GSocketResponse r, string table)
		{
			PlayerState st = sv.State;
			PUploadParams1 up = r.Get(0) as PUploadParams1;
			bool tries = table == "leveldaily" || table == "levelactivity";
			if (tries && DailyTriesUsed(st, st.Row(table, up.templateId)) >= st.Number(st.Row(table, up.templateId), "limit"))
			{
				// The group's tries (its row's limit, the client's m_TxtSurplusNum) used up today: refused, nothing spent.
				return S(new Refusal(NoTriesLeft));
			}
			object[] reply = Battle(sv, r);
			st.PveLevel = st.Row(table, up != null ? up.templateId : st.Player.playerFight.fiendInfo.levelID);
			st.Stranger = null;
			if (up != null && up.targetIdBytes != null && up.targetIdBytes.Length > 0)
			{
				PCharacter helper = Helpers(sv).characters[0];
				if (up.targetIdBytes.SequenceEqual(helper.playerId))
				{
					st.Stranger = Friend(sv, helper.playerName);
					st.Stranger.friendId = helper.playerId;
				}
			}
			if (table != "level")
			{
				st.LastLevelId = 0;
			}
			if (tries)
			{
				// The client takes the reply's first level record for the daily group played (OnStartDailyLevel; an event
				// level's start, OnStartActivityLevel, takes the player's records).
				PLevel group = st.Level(st.Number(st.PveLevel, "group"));
				st.Player.levels.Remove(group);
				st.Player.levels.Insert(0, group);
				// A try of the group's daily limit used: the client counts the record's point until its endTime, the day's end.
				group.point = (short)(DailyTriesUsed(st, st.PveLevel) + 1);
				group.endTime = DayEnd();
			}
			if (table == "levelinfinity")
			{
				// A try of the day's infinity keys used; the floor's enemies at full strength (1000) less the shipped
				// formula's easing after lost tries.
				st.Player.playerFight.infinityCount++;
				((PDownloadParams)reply[1]).count = 1000 - (int)GFormula.runFormula("infinity_diff_decrease", st.Player.playerFight.infinityLastLoseCount);
			}
			return reply;
		}

		/// <summary>The tries of a daily or event level's group used today (its record's point, counted until its endTime).</summary>
		private static int DailyTriesUsed(PlayerState st, Dictionary<string, string> row)
		{
			PLevel group = st.Level(st.Number(row, "group"));
			return group.endTime == DayEnd() ? group.point : 0;
		}

		private static long DayEnd()
		{
			return new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeMilliseconds();
		}
	
		/// <summary>A daily group of another weekday opened early (1124): its key items (enter_need_item_id, _num) are used
		/// up and the group stays open enter_time_limit seconds; refused without the keys.</summary>
		private static object[] OpenDailyGroup(PlayerState st, int levelId)
		{
			Dictionary<string, string> row = st.Row("leveldaily", levelId);
			if (row != null && st.Use(st.Number(row, "enter_need_item_id"), st.Number(row, "enter_need_item_num"), 0, 0))
			{
				st.Level(st.Number(row, "group")).unlimitEndTime = DateTime.UtcNow.AddSeconds(st.Number(row, "enter_time_limit"));
				return S(st.Player);
			}
			return S(new Refusal(NoItems));
		}

		/// <summary>A key level opened (1035): its key items (cond_prop, _num) are used up and the level stays open period
		/// seconds from now; refused without the keys.</summary>
		private static object[] OpenKeyLevel(PlayerState st, int levelId)
		{
			Dictionary<string, string> row = st.Row("levelprop", levelId);
			if (row != null && st.Use(st.Number(row, "cond_prop"), st.Number(row, "cond_prop_num"), 0, 0))
			{
				st.Level(levelId).endTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				return S(st.Player);
			}
			return S(new Refusal(NoItems));
		}

		/// <summary>Infinity keys bought (1085): at the shipped formulas' gem price (infinity_buy_price of the day's
		/// purchases so far), infinity_buy_num more tries; refused past infinity_max_buy_times or without the gems.</summary>
		private static object[] BuyInfinityKeys(PlayerState st)
		{
			PPlayerFight f = st.Player.playerFight;
			int bought = f.infinityLastBuyTime.Date == DateTime.UtcNow.Date ? f.infinityBuyCount : 0;
			int price = (int)GFormula.runFormula("infinity_buy_price", bought);
			if (bought < GFormula.runIntFormula("infinity_max_buy_times") && st.Player.gameCoin >= price)
			{
				st.Player.gameCoin -= price;
				f.infinityBuyCount = (sbyte)(bought + 1);
				f.infinityLastBuyTime = DateTime.UtcNow;
				f.infinityCount = (sbyte)(f.infinityCount - GFormula.runIntFormula("infinity_buy_num"));
			}
			return S(st.Player);
		}

		/// <summary>A fiend chest bought (1098): the row's items paid, one equipment of its equip_group (id:weight;...)
		/// drawn by weight; refused without the items.</summary>
		private static object[] FiendChest(GameServer sv, int id)
		{
			PlayerState st = sv.State;
			Dictionary<string, string> row = st.Row("fiendmarket", id);
			if (row != null && st.Use(st.Number(row, "need_item_1"), st.Number(row, "need_item_1_num"), st.Number(row, "need_item_2"), st.Number(row, "need_item_2_num")))
			{
				string[] group = st.Tables.Cell(row, "equip_group").Split(';');
				int roll = new Random(sv.NextSeed()).Next(group.Sum(g => int.Parse(g.Split(':')[1])));
				foreach (string g in group)
				{
					roll -= int.Parse(g.Split(':')[1]);
					if (roll < 0)
					{
						st.Player.items.Add(st.NewStack(int.Parse(g.Split(':')[0])));
						break;
					}
				}
				return S(st.Player);
			}
			return S(new Refusal(NoItems));
		}
	}
}
