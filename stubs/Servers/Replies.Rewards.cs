// Stand-in for the game server's reward, mail and friend handlers: quests, start tasks, level and spend/purchase
// milestones claimed once each when the player's state has reached them, with the gains of their table rows; the
// mail it keeps (a gift mail's contents go to the player, then push 3); summons counted for the quests; the friend
// the one other player can be (a search for another name refused); the notices of Notices.json.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal static partial class Replies
	{
		/// <summary>The result code refusing a friend search for a name no player has (its language row says so).</summary>
		private const int NoSuchPlayer = 79;
		/// <summary>The result codes refusing a start task's claim before it is finished, or before its day.</summary>
		private const int TaskNotFinished = 97;
		private const int TaskNotOpen = 98;

		static partial void RegisterRewards()
		{
			Handler buy = Table[1108];
			On((sv, r) => { object[] slots = buy(sv, r); sv.State.CountTask(PlayerState.SummonTask, ((int[])slots[1]).Length); return slots; }, 1108);
			On((sv, r) => { PDailyTask t = sv.State.Player.dailyTasks.Find(x => x.did == ((PUploadParams1)r.Get(0)).targetId && x.state == 1);
				return S(ClaimQuest(sv.State, "daily_task", t == null ? 0 : t.did, t != null, () => { t.state = 2; t.completedTime = DateTime.UtcNow; })); }, 1064);
			On((sv, r) => { PWeeklyTask t = sv.State.Player.weeklyTasks.Find(x => x.did == r.GetInt(0) && x.state == 1);
				return S(ClaimQuest(sv.State, "weekly_task", t == null ? 0 : t.did, t != null, () => { t.state = 2; t.completedTime = DateTime.UtcNow; })); }, 1112);
			On((sv, r) => { PAchievement a = sv.State.Player.achievements.Find(x => x.aid == ((PUploadParams1)r.Get(0)).targetId && x.state == 1);
				return S(ClaimQuest(sv.State, "achievement", a == null ? 0 : a.aid, a != null, () => { a.state = 2; a.completedTime = DateTime.UtcNow; })); }, 1047);
			On((sv, r) => ClaimStartTask(sv.State, r.GetInt(0)), 1099);
			On((sv, r) => S(ClaimGrowth(sv.State, ((PUploadParams1)r.Get(0)).targetId)), 1070);
			On((sv, r) => S(ClaimMilestone(sv.State, "cumulativecost", "cost_gem", sv.State.Player.consumeGem, sv.State.Player.cumulativecostReward, r.GetInt(0))), 1131);
			On((sv, r) => S(ClaimMilestone(sv.State, "cumulativepurchase", "need_gem_pay", sv.State.Player.chargeMoney, sv.State.Player.cumulativepurchaseReward, r.GetInt(0))), 1132);
			On((sv, r) => AgreeMail(sv, r.GetInt(0)), 1005);
			On((sv, r) => S(Notices(sv, "announcements")), 1065);
			On((sv, r) => S(Notices(sv, "banners")), 1109);
			On((sv, r) => { PDownloadParams d = Dl(sv); d.friends = new List<PFriend>(sv.State.Friends); return S(d); }, 1006);
			On((sv, r) => r.GetString(0) == Helpers(sv).characters[0].playerName ? S(Stranger(sv, false, false)) : S(new Refusal(NoSuchPlayer)), 1079);
			On((sv, r) => { SetFriend(sv.State, Stranger(sv, false, true)); return S(); }, 1004);
			On((sv, r) => { SetFriend(sv.State, Stranger(sv, true, false)); return S(); }, 1080);
			On((sv, r) => { sv.State.Friends.RemoveAll(f => !f.friendRelation && !f.isSender); return S(); }, 1081);
			On((sv, r) => { SetFriend(sv.State, null); return S(); }, 1007);
			// A friend's hero looked at (1089): the stranger's, whose team is the hero it lends.
			On((sv, r) => { PActorContent a = Actor(sv, null); a.characterList = Helpers(sv).characters; return S(a); }, 1089);
		}

		/// <summary>The announcements or the banners of Notices.json, as the JSON text the client parses, with their refresh time.</summary>
		private static PDownloadParams Notices(GameServer sv, string list)
		{
			JsonData notices;
			using (Stream s = typeof(Replies).Assembly.GetManifestResourceStream("StandInNotices.json"))
			using (StreamReader r = new StreamReader(s))
			{
				notices = JsonMapper.ToObject(r.ReadToEnd());
			}
			PDownloadParams d = Dl(sv);
			d.stringValue = JsonMapper.ToJson(notices[list]);
			d.value = (int)notices["refresh"];
			return d;
		}

		/// <summary>The stranger's entry in the player's friends (null: none), as a request, its answer or a deletion leaves it.</summary>
		private static void SetFriend(PlayerState st, PFriend f)
		{
			st.Friends.Clear();
			if (f != null)
			{
				st.Friends.Add(f);
			}
		}

		/// <summary>The one other player (the helper list's stranger) as a friend entry, its avatar the hero it lends: a
		/// request the player sent (isSender), one the player received, or a friend (relation).</summary>
		private static PFriend Stranger(GameServer sv, bool relation, bool isSender)
		{
			PCharacter hero = Helpers(sv).characters[0];
			PFriend f = new PFriend();
			f.friendId = hero.playerId;
			f.friendName = hero.playerName;
			f.friendRelation = relation;
			f.isSender = isSender;
			f.friendPortrait = (short)hero.characterId;
			f.friendLv = (short)hero.playerLv;
			f.lastLoginTime = hero.lastLoginTime;
			f.characterLv = (short)hero.lv;
			f.characterUniqueId = hero.id;
			f.infinityLevelId = 0;
			return f;
		}

		/// <summary>What the server tells the player on its own, with the state change it reports: the stranger accepts the
		/// player's request (11), asks to befriend the player (4) or deletes the player (5), is recommended as a friend (2000); a rolling message (2, its
		/// text); a new album entry (12, the player's newest hero).</summary>
		internal static object[] Pushed(GameServer sv, short code, string text)
		{
			PlayerState st = sv.State;
			switch (code)
			{
			case 11:
				SetFriend(st, Stranger(sv, true, false));
				return S();
			case 4:
				SetFriend(st, Stranger(sv, false, false));
				return S();
			case 5:
				SetFriend(st, null);
				return S();
			case 2:
				return S(text);
			case 2000:
				return S(Stranger(sv, false, false));
			case 12:
				return S(st.Player.character[st.Player.character.Count - 1].characterId);
			}
			return S();
		}

		/// <summary>A finished quest (state 1) claimed: marked taken, its table row's gains go to the player.</summary>
		private static PPlayer ClaimQuest(PlayerState st, string table, int id, bool finished, Action taken)
		{
			if (finished)
			{
				taken();
				st.Give(st.Row(table, id), "gem", "money", "energy", "play_exp", "item1", "item_num1", "item2", "item_num2", "item3", "item_num3");
			}
			return st.Player;
		}

		/// <summary>A start task of the days so far whose count reached its target: its bit (1 &lt;&lt; day) is set and the
		/// overall task (a negative day), whose target is every other task, counts the claim. Refused on a later day, short
		/// of the target, or claimed before.</summary>
		private static object[] ClaimStartTask(PlayerState st, int id)
		{
			Dictionary<string, string> row = st.Row("start_task", id);
			int day = row == null ? 0 : int.Parse(row["day"]);
			if (row == null || day > st.StartTaskDay())
			{
				return S(new Refusal(TaskNotOpen));
			}
			List<Dictionary<string, string>> rows = st.Tables.Rows("start_task");
			PStartTask s = st.StartTask(int.Parse(row["type"]));
			int bit = day < 0 ? 1 : 1 << day;
			if (s.value < (day < 0 ? rows.Count - 1 : int.Parse(row["target_value"])))
			{
				return S(new Refusal(TaskNotFinished));
			}
			if ((s.reward & bit) != 0)
			{
				return S(new Refusal(RewardClaimed));
			}
			s.reward |= bit;
			if (day >= 0)
			{
				st.StartTask(int.Parse(rows.Find(r => int.Parse(r["day"]) < 0)["type"])).value++;
			}
			st.Give(row, "gem", null, null, null, "item1", "item_num1");
			return S(st.Player);
		}

		private static PPlayer ClaimGrowth(PlayerState st, int level)
		{
			Dictionary<string, string> row = st.Row("growth", level);
			bool got = false;
			foreach (PGrowth g in st.Player.growths.Values())
			{
				got |= g.level == level;
			}
			if (row != null && st.Player.PPromotion.buyGrowth && st.Player.lv >= level && !got)
			{
				PGrowth g = new PGrowth();
				g.level = level;
				st.Player.growths.Add(g);
				st.Give(row, "gem", "money", null, null, "item1", "item_num1", "item2", "item_num2", "item3", "item_num3");
			}
			return st.Player;
		}

		/// <summary>A spend or purchase milestone the player's total has reached, once: its gold, gems (free and paid) and items.</summary>
		private static PPlayer ClaimMilestone(PlayerState st, string table, string need, int total, List<int> claimed, int id)
		{
			Dictionary<string, string> row = st.Row(table, id);
			if (row != null && total >= int.Parse(row[need]) && !claimed.Contains(id))
			{
				claimed.Add(id);
				st.Player.gameCoinPay += int.Parse(row["reward_gem_pay"]);
				st.Give(row, "reward_gem", "reward_gold", null, null, "reward_item_1", "reward_item_1_num", "reward_item_2", "reward_item_2_num",
					"reward_item_3", "reward_item_3_num", "reward_item_4", "reward_item_4_num", "reward_item_5", "reward_item_5_num");
			}
			return st.Player;
		}

		/// <summary>A mail read or its gifts taken (1005): the first time, its gold, gems and items go to the player, whose
		/// new state the server pushes (3), as the client merges the player of a system mail's reply only for type 3.</summary>
		private static object[] AgreeMail(GameServer sv, int mailId)
		{
			PlayerState st = sv.State;
			PMail m = st.Mails.Find(x => x.id == mailId);
			if (m == null)
			{
				return S((sbyte)0);
			}
			if (m.status == 0)
			{
				m.status = 1;
				foreach (PMailWarehouse w in m.mailWarehouses)
				{
					st.Player.goldCoin += w.type == ConstantMailWarehouseType.Gold ? w.targetNum : 0;
					st.Player.gameCoin += w.type == ConstantMailWarehouseType.Gem ? w.targetNum : 0;
					if (w.type == ConstantMailWarehouseType.Item)
					{
						st.GiveItem(w.targetId, w.targetNum);
					}
				}
				if (m.mailWarehouses.Count > 0)
				{
					sv.Push(3, st.Player);
				}
			}
			return S((sbyte)0, m, st.Player);
		}
	}
}
