// Stand-in for the game server's request handlers: one reply per request code of the client (slot 0 = 0, then
// the slots its *Response class reads), filled from the one player in memory. Only state the request itself
// carries is stored (name, formation, tutorial flags, volunteer, push setting, lock, read mail, first hero).
using System;
using System.Collections.Generic;
using System.Linq;
using g.net;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal delegate object[] Handler(GameServer server, GSocketResponse req);

	internal static partial class Replies
	{
		internal static readonly Dictionary<short, Handler> Table = new Dictionary<short, Handler>();

		private static void On(Handler h, params short[] codes)
		{
			foreach (short c in codes)
			{
				Table[c] = h;
			}
		}

		private static object[] S(params object[] slots)
		{
			return slots;
		}

		static Replies()
		{
			Handler none = (sv, r) => S();
			Handler player = (sv, r) => S(sv.State.Player);
			Handler playerDl = (sv, r) => S(sv.State.Player, Dl(sv));
			Handler playerGifts = (sv, r) => S(sv.State.Player, Gifts());
			Handler battle = (sv, r) => Battle(sv, r);
			Handler summon = (sv, r) => S(sv.State.Player, new int[0], new int[0], new int[0], new int[0], 0, new int[0], new int[0]);
			Handler formationPlayer = (sv, r) => S(sv.State.Formation(sv.State.Player.playerFight.lastBattleFormationId), sv.State.Player);

			On((sv, r) => S(sv.State.Player, sv.ServerInfo()), 1012);
			On((sv, r) => { sv.State.Player.name = ((PUploadParams1)r.Get(0)).name; return S(sv.State.Player); }, 1002);
			// A tutorial step done: the player's change only (the client may hold a tutorial's stand-in player then).
			On((sv, r) => { sv.State.Player.tutorial = (sbyte[])r.GetObject(0); return S(new PPlayer { tutorial = sv.State.Player.tutorial }); }, 1088);
			On((sv, r) => { sv.State.Reset(); return S(); }, 1110);
			On((sv, r) => { sv.State.Player.pushSetting = r.GetInt(0); return S(sv.State.Player); }, 1116);
			On((sv, r) => { sv.State.Player.playerFight.volunteerId = r.GetInt(0); return S(sv.State.Player.playerFight); }, 1115);
			On((sv, r) => S(SaveFormation(sv.State, (PBattleFormation)r.Get(0)), sv.State.Player), 1011);
			On((sv, r) => { PCharacter c = sv.State.Character(((PCharacter)r.Get(0)).id); if (c != null) c.locked = ((PCharacter)r.Get(0)).locked; return S(sv.State.Player); }, 1022);
			On((sv, r) => FirstCharacter(sv.State, (PUploadParams1)r.Get(0)), 1038);
			On((sv, r) => ReadMail(sv.State, r.GetInt(0)), 1005);
			On((sv, r) => { PDownloadParams d = Dl(sv); d.mails = new List<PMail>(sv.State.Mails); return S(d); }, 1003);

			On(player, 1013, 1016, 1019, 1020, 1091, 2001);
			On((sv, r) => S(LimitPackage(sv)), 1092);
			On((sv, r) => S(Dl(sv)), 1109, 1065, 1006);
			On((sv, r) => S(Helpers(sv)), 1015);
			On((sv, r) => S(sv.State.Player, string.Empty), 1111);
			On((sv, r) => S(new string[0]), 2111);
			On((sv, r) => S(0), 3111);

			On(summon, 1008, 1009);
			On(player, 1010, 1026, 1025, 1027, 1028, 1039, 1040, 1024, 1075);
			On(playerDl, 1021, 1095);
			On((sv, r) => { PCharacter c = sv.State.Character(((PCharacter)r.Get(1)).id); return S(c, c); }, 1018);
			On(playerGifts, 1058);
			On((sv, r) => SignIn(sv.State), 1030);
			On((sv, r) => S(Actor(sv, null)), 1089, 1076);

			On(battle, 1014, 1031, 1032, 1033, 1048, 1093, 1097, 1037, 1119);
			On(none, 1017, 1004, 1007, 1080, 1081, 1082, 1045, 1102);
			On(player, 1035, 1124, 1083, 1085, 1070, 1094, 1096);
			On((sv, r) => S(false), 1084);

			On(player, 1036, 1118, 1049, 1050, 1052, 1055, 1056, 1066, 1067, 1068, 1125, 1126, 1127, 1128, 1120);
			On((sv, r) => S(false, sv.State.Player), 1051, 1063, 1133);
			On(formationPlayer, 1104, 1129);

			On((sv, r) => S(Arena(), sv.State.Player), 1041);
			On((sv, r) => S(false, Actor(sv, null), sv.State.Player), 1042);
			On(player, 1043, 1062, 1086, 1087, 1101, 1130);
			On((sv, r) => S(Arena()), 1044);
			On(none, 1046);
			On((sv, r) => S(Actor(sv, (PBattleFormation)r.Get(0)), sv.State.Player, 0, 0), 1100);
			On((sv, r) => S(0), 1103);
			On(none, 1105);
			On((sv, r) => S(Tournament(), 0), 1106);

			On((sv, r) => S(sv.State.Player, DateTime.UtcNow.AddDays(1)), 1059);
			On(player, 1060, 1061, 1098, 1117, 1122, 1121, 1123, 1134);
			On((sv, r) => Gacha.List(r.GetString(0)), 1107);
			On((sv, r) => Gacha.Buy(sv, r.GetInt(1), r.GetInt(2)), 1108);
			On((sv, r) => S(new int[0], new int[0], 0), 1135);
			On(none, 1138);
			On((sv, r) => S(0, 0), 1139);

			On((sv, r) => SevenDays(sv.State), 1071);
			On(player, 1029, 1047, 1064, 1113, 1099, 1112, 1131, 1132, 1078);
			On((sv, r) => S(0, 0), 1077);
			On((sv, r) => S(Friend(sv, r.GetString(0))), 1079);
			On((sv, r) => S(ItemOrEmpty(sv, r.GetInt(0))), 1090);
			// Each group of jobs registers its own handlers last (Replies.<Group>.cs), replacing the plain ones above.
			RegisterPve();
			RegisterDungeon();
			RegisterCharacters();
			RegisterPvp();
			RegisterShops();
			RegisterRewards();
			RegisterPlayer();
			RegisterTools();
		}

		static partial void RegisterPve();
		static partial void RegisterDungeon();
		static partial void RegisterCharacters();
		static partial void RegisterPvp();
		static partial void RegisterShops();
		static partial void RegisterRewards();
		static partial void RegisterPlayer();
		static partial void RegisterTools();

		internal static PDownloadParams Dl(GameServer sv)
		{
			PDownloadParams d = new PDownloadParams();
			d.characters = new List<PCharacter>();
			d.droplist = new List<PChest>();
			d.mails = new List<PMail>();
			d.friends = new List<PFriend>();
			d.items = new List<PItem>();
			d.count = 0;
			d.result = 0;
			d.value = 0;
			d.randseed = sv.NextSeed();
			d.formationSeed = sv.NextSeed();
			d.stringValue = "[]";
			d.timeValue = DateTime.UtcNow;
			return d;
		}

		/// <summary>The helper list (1015): this machine has one player, so one stranger (its id the player's reversed) of the
		/// player's level lends the first hero of the character table the player does not own; the name joins the first
		/// word of each part of the name dictionary, as the client's random names join them.</summary>
		private static PDownloadParams Helpers(GameServer sv)
		{
			PlayerState st = sv.State;
			PDownloadParams d = Dl(sv);
			int heroId = st.Tables.Ids("character").Find(id => !st.Player.character.Exists(c => c.characterId == id));
			sbyte[] pid = (sbyte[])st.Player.pid.Clone();
			Array.Reverse(pid);
			PCharacter helper = PlayerState.NewCharacter(1, heroId, pid);
			helper.lv = st.Player.lv;
			helper.playerLv = st.Player.lv;
			helper.playerName = string.Concat(st.Tables.Rows("name_dictionary").GroupBy(row => row["type"]).Select(words => words.First()["word"]));
			helper.isFriend = 0;
			helper.lastLoginTime = DateTime.UtcNow;
			d.characters.Add(helper);
			return d;
		}

		internal static PGifts Gifts()
		{
			PGifts g = new PGifts();
			g.goldCoin = 0;
			g.gameCoin = 0;
			g.energy = 0;
			g.arenaScore = 0;
			g.giftId = 0;
			g.itemsAndCharacters = new List<PIdNum>();
			return g;
		}

		/// <summary>Battle start: the player, the seeds and drops (none), and a battle id the client reports back over HTTP.</summary>
		private static object[] Battle(GameServer sv, GSocketResponse r)
		{
			PlayerState st = sv.State;
			PUploadParams1 up = r.Get(0) as PUploadParams1;
			st.LastLevelId = up != null ? up.templateId : 0;
			st.BattleCount++;
			return S(st.Player, Dl(sv), "battle" + st.BattleCount);
		}

		private static PBattleFormation SaveFormation(PlayerState st, PBattleFormation sent)
		{
			PBattleFormation bf = st.Formation(sent.id);
			if (bf == null)
			{
				st.Player.playerFight.battleFormation.Add(sent);
				return sent;
			}
			bf.Replace2(sent);
			st.Player.playerFight.lastBattleFormationId = bf.id;
			return bf;
		}

		/// <summary>The first hero: the slot the player picked (the client's own rule: index * 4 + 2); the player has entered.</summary>
		/// <summary>The first hero: the position-th of the heroes the client offers (GameData.GetInitCharacters: 4, 8, 12, 16) joins the account and leads team 1.</summary>
		private static object[] FirstCharacter(PlayerState st, PUploadParams1 up)
		{
			int characterId = (up.position + 1) * 4;
			PCharacter hero = PlayerState.NewCharacter(st.NextCharacterId(), characterId, st.Player.pid);
			st.Player.character.Add(hero);
			PBattleFormation team = st.Player.playerFight.battleFormation[0];
			team.leader = team.member0 = hero.id;
			st.Player.initCharacterId = (short)characterId;
			st.Player.lifetime = st.Player.lifetime | 1L;
			return S(st.Player);
		}

		/// <summary>The login reward: once a day, the next row of the 7days table (its gems and money), while rows remain.</summary>
		private static object[] SevenDays(PlayerState st)
		{
			PDaily d = st.Player.daily;
			List<Dictionary<string, string>> rows = st.Tables.Rows("7days");
			if (d.reward7Days < rows.Count && d.reward7DaysLastTime.Date != DateTime.UtcNow.Date)
			{
				Dictionary<string, string> row = rows[d.reward7Days];
				st.Player.gameCoin += int.Parse(st.Tables.Cell(row, "gem"));
				st.Player.goldCoin += int.Parse(st.Tables.Cell(row, "money"));
				d.reward7Days++;
				d.reward7DaysLastTime = DateTime.UtcNow;
			}
			return S(st.Player);
		}

		/// <summary>The daily sign-in: once a day, the next day's gift of the sign table (giftnum of it: gems, gold, energy, items).</summary>
		private static object[] SignIn(PlayerState st)
		{
			PDaily d = st.Player.daily;
			PGifts gift = Gifts();
			List<Dictionary<string, string>> signs = st.Tables.Rows("sign");
			if (d.lastTime.Date != DateTime.UtcNow.Date && signs.Count > 0)
			{
				Dictionary<string, string> sign = signs[d.days % signs.Count];
				gift.giftId = st.Int(sign, "giftid");
				OpenGift(st, gift, st.Row("gift", gift.giftId), st.Int(sign, "giftnum"));
				d.days++;
				d.lastTime = DateTime.UtcNow;
			}
			return S(st.Player, gift);
		}

		private static object[] ReadMail(PlayerState st, int mailId)
		{
			foreach (PMail m in st.Mails)
			{
				if (m.id == mailId)
				{
					m.status = 1;
					return S((sbyte)0, m, st.Player);
				}
			}
			return S((sbyte)0);
		}

		private static PLimitPackage LimitPackage(GameServer sv)
		{
			PLimitPackage lp = new PLimitPackage();
			List<int> ids = sv.State.Tables.Ids("iap_event");
			lp.iapID = ids.Count > 0 ? ids[0] : 0;
			lp.goods = new List<PIdNum>();
			lp.bought = false;
			return lp;
		}

		/// <summary>The other side shown for a query or a rival: this machine has one player, so it is that player's team.</summary>
		private static PActorContent Actor(GameServer sv, PBattleFormation formation)
		{
			PlayerState st = sv.State;
			PActorContent a = new PActorContent();
			a.type = 0;
			a.name = st.Player.name;
			a.pid = st.Player.pid;
			a.lv = st.Player.lv;
			a.portrait = st.Player.portrait;
			a.mail = new List<PMail>();
			a.characterList = new List<PCharacter>(st.Player.character);
			a.battleFormation = formation ?? st.Formation(st.Player.playerFight.lastBattleFormationId);
			a.itemsAndCharacters = new List<PIdNum>();
			a.pSixthCharacter = st.Player.character.Count > 0 ? st.Player.character[0] : new PCharacter();
			a.pArenaBattleReport = new PArenaBattleReport();
			return a;
		}

		private static PArena Arena()
		{
			PArena a = new PArena();
			a.myRanking = 0;
			a.arenaEnemies = new PArenaEnemy[0];
			a.ver = 0;
			return a;
		}

		private static PTournament Tournament()
		{
			PTournament t = new PTournament();
			t.score = 0;
			t.lastWeekScore = 0;
			t.day = 0;
			t.lastDayScore = 0;
			t.totalVictoryNum = 0;
			t.totalDefeatNum = 0;
			t.seasonVictoryNum = 0;
			t.seasonDefeatNum = 0;
			t.season = 1;
			t.weeklyWinStreak = 0;
			t.HighestRewardId = 0;
			return t;
		}

		private static PFriend Friend(GameServer sv, string name)
		{
			PFriend f = new PFriend();
			f.friendName = name;
			f.friendId = new sbyte[16];
			f.friendRelation = false;
			f.isSender = false;
			f.lastLoginTime = DateTime.UtcNow;
			return f;
		}

		private static PItem ItemOrEmpty(GameServer sv, int id)
		{
			foreach (PItem i in sv.State.Player.items)
			{
				if (i.id == id)
				{
					return i;
				}
			}
			return new PItem();
		}
	}
}
