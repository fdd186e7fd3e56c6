// Stand-in for the game server's account store, rewards part: the player's quests (the first of each line of the
// daily, weekly and achievement tables, the start tasks), the growth plan, the mail it hands out (one system mail a
// row of the gift table no item opens) and the friends it keeps, with what claiming them gives from the shipped tables.
using System;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal sealed partial class PlayerState
	{
		/// <summary>The quest types the stand-in counts: summons (each hero a 1108 draw brings), battles won (the
		/// battle server's word; a quest's condition1, when set, names the level) and gold exchanges (1091).</summary>
		internal const int SummonTask = 2;
		internal const int BattleTask = 1;
		internal const int GoldTask = 3;

		internal List<PFriend> Friends;

		/// <summary>A new account's quests (not started), growth plan, mail and friends (none).</summary>
		private void RewardsReset()
		{
			DateTime now = DateTime.UtcNow;
			foreach (Dictionary<string, string> row in Tables.Rows("daily_task").FindAll(r => r["sequence"] == "1"))
			{
				Player.dailyTasks.Add(new PDailyTask { did = int.Parse(row["#0"]), line = sbyte.Parse(row["line"]), count = 0, state = 0, completedTime = Epoch });
			}
			foreach (int id in Tables.Ids("weekly_task"))
			{
				Player.weeklyTasks.Add(new PWeeklyTask { did = id, count = 0, state = 0, completedTime = Epoch });
			}
			foreach (Dictionary<string, string> row in Tables.Rows("achievement"))
			{
				Player.achievements.Add(new PAchievement { aid = int.Parse(row["#0"]), line = sbyte.Parse(row["line"]), count = 0, state = 0, completedTime = Epoch });
			}
			Player.PPromotion.buyGrowth = true;
			// A gift an item opens (a usable item's value_a; a gacha ticket's names a gacha) is that item's, not a mail.
			List<string> opened = Tables.Rows("item").FindAll(i => i["use_effect"] != "0" && i["type"] != "20").ConvertAll(i => i["value_a"]);
			foreach (Dictionary<string, string> row in Tables.Rows("gift").FindAll(r => !opened.Contains(r["#0"])))
			{
				PMail m = new PMail();
				m.id = Mails.Count + 1;
				m.senderId = new sbyte[16];
				m.senderName = string.Empty;
				m.sendTime = now;
				m.type = 0;
				m.title = row["name"];
				m.text = row["description"];
				m.status = 0;
				m.relationId = 0;
				m.relationIndex = 0;
				m.giftsInfo = Replies.Gifts();
				m.mailWarehouses = new List<PMailWarehouse>();
				// Items first: the mailbox's kind filter reads a mail's first attachment.
				foreach (string idNum in row["items"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] pair = idNum.Split(':');
					AddWarehouse(m, ConstantMailWarehouseType.Item, int.Parse(pair[0]), int.Parse(pair[1]));
				}
				AddWarehouse(m, ConstantMailWarehouseType.Gem, 0, int.Parse(row["gem"]));
				AddWarehouse(m, ConstantMailWarehouseType.Gold, 0, int.Parse(row["gold"]));
				Mails.Add(m);
			}
			Friends = new List<PFriend>();
		}

		private static void AddWarehouse(PMail m, sbyte type, int targetId, int num)
		{
			if (num <= 0)
			{
				return;
			}
			PMailWarehouse w = new PMailWarehouse();
			w.id = m.mailWarehouses.Count + 1;
			w.type = type;
			w.targetId = targetId;
			w.targetNum = num;
			w.targetSecondary_id = new sbyte[0];
			w.targetSpecificSecondaryAttributeValue = 0;
			w.targetLocked = false;
			m.mailWarehouses.Add(w);
		}

		/// <summary>Progress on the quests of a type (daily, weekly, achievement, start task) whose condition1 is none or
		/// the level played: a quest reaching its table's target is finished (state 1), to be claimed; a start task's
		/// count is its type's.</summary>
		internal void CountTask(int type, int n, int levelId = 0)
		{
			Predicate<Dictionary<string, string>> counts = row => int.Parse(row["type"]) == type && (Int(row, "condition1") == 0 || Int(row, "condition1") == levelId);
			foreach (PDailyTask t in Player.dailyTasks)
			{
				Dictionary<string, string> row = Row("daily_task", t.did);
				if (counts(row) && t.state == 0)
				{
					t.count += n;
					t.state = t.count >= int.Parse(row["target_value"]) ? 1 : 0;
				}
			}
			foreach (PWeeklyTask t in Player.weeklyTasks)
			{
				Dictionary<string, string> row = Row("weekly_task", t.did);
				if (counts(row) && t.state == 0)
				{
					t.count += n;
					t.state = (sbyte)(t.count >= int.Parse(row["target_value"]) ? 1 : 0);
				}
			}
			foreach (PAchievement a in Player.achievements)
			{
				Dictionary<string, string> row = Row("achievement", a.aid);
				if (counts(row) && a.state == 0)
				{
					a.count += n;
					a.state = (sbyte)(a.count >= int.Parse(row["target_value"]) ? 1 : 0);
				}
			}
			if (Tables.Rows("start_task").Exists(counts))
			{
				StartTask(type).value += n;
			}
		}

		/// <summary>The player's start task record of a type (a new one at 0).</summary>
		internal PStartTask StartTask(int type)
		{
			PStartTask s = Player.startTasks.Find(x => x.type == type);
			if (s == null)
			{
				s = new PStartTask();
				s.type = (sbyte)type;
				s.value = 0;
				s.reward = 0;
				Player.startTasks.Add(s);
			}
			return s;
		}

		/// <summary>The start tasks' day as the client reckons it: whole days since the player registered, at most 6.</summary>
		internal int StartTaskDay()
		{
			return Math.Min((DateTime.UtcNow.Date - Player.registerTime.Date).Days, 6);
		}

		/// <summary>A reward row's gains: gems, gold, energy, player experience and up to three items (columns named
		/// as the table names them; a missing column gives nothing).</summary>
		internal void Give(Dictionary<string, string> row, string gem, string gold, string energy, string exp, params string[] items)
		{
			Player.gameCoin += Int(row, gem);
			Player.goldCoin += Int(row, gold);
			Player.playerFight.energy += Int(row, energy);
			Player.exp += Int(row, exp);
			for (int i = 0; i + 1 < items.Length; i += 2)
			{
				GiveItem(Int(row, items[i]), Int(row, items[i + 1]));
			}
		}

		internal void GiveItem(int itemId, int num)
		{
			if (itemId <= 0 || num == 0)
			{
				return;
			}
			PItem held = Player.items.Find(x => x.itemId == itemId);
			if (held != null && Tables.Ids("item").Contains(itemId))
			{
				held.num += (short)num;
				return;
			}
			int id = 0;
			foreach (PItem x in Player.items)
			{
				id = Math.Max(id, x.id);
			}
			Player.items.Add(NewItem(id + 1, itemId, (short)num));
		}

	}
}
