// Stand-in for the game server's tournament, arena, challenge arena and collection event handlers: one player's
// record, ranks of that one player, a tournament robot as the rival.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using com.tellaren.legend.net.protocol;
using legend.battle.logic;

namespace Servers
{
	internal static partial class Replies
	{
		private const int RewardClaimed = 94;

		static partial void RegisterPvp()
		{
			On((sv, r) => S(Record(sv.State), 1), 1106);
			On((sv, r) => Rival(sv, (PBattleFormation)r.Get(0)), 1100);
			On((sv, r) => BuyTournamentTimes(sv.State), 1101);
			On((sv, r) => S(1, Rank(sv.State)), 1103);
			On((sv, r) => S(Rank(sv.State)), 1105);
			On((sv, r) => CollectionAll(sv.State), 1135);
			On((sv, r) => S(1, CollectionPoints(sv.State), CollectionRank(sv.State)), 1139);
			On((sv, r) => CollectionMarket(sv.State), 1134);
			On((sv, r) => CollectionBuy(sv.State, r.GetInt(1), r.GetShort(0)), 1133);
			On((sv, r) => FirstReward(sv.State, r.GetInt(0)), 1130);
			On((sv, r) => RefreshArenaMarket(sv.State), 1087);
			On((sv, r) => ClaimCollection(sv.State, "collectionall", sv.State.Player.collectionAllReward, r.GetInt(0)), 1136);
			On((sv, r) => ClaimCollection(sv.State, "collectionpersonal", sv.State.Player.collectionPersonalReward, r.GetInt(0)), 1137);
			On((sv, r) => sv.State.Reports.Cast<object>().ToArray(), 1046);
			On((sv, r) => RegisterChallenge(sv, (PChallengeInfo)r.Get(0)), 1094);
			On((sv, r) => BeginChallenge(sv), 1095);
			On((sv, r) => ClaimChallenge(sv.State), 1096);
		}

		private static PTournament Record(PlayerState st)
		{
			if (st.TournamentRecord == null)
			{
				st.TournamentRecord = Tournament();
			}
			st.TournamentRecord.HighestRewardId = Math.Max(st.TournamentRecord.HighestRewardId, Tier(st, st.TournamentRecord.score, 1));
			return st.TournamentRecord;
		}

		/// <summary>The tournament tier a score and rank reach, as the client's GameData.GetTournamentTableId reads the table.</summary>
		private static int Tier(PlayerState st, int score, int rank)
		{
			int tier = 1;
			foreach (Dictionary<string, string> row in st.Tables.Rows("tournament"))
			{
				Func<string, int> cell = title => int.Parse(st.Tables.Cell(row, title));
				if (score < cell("score_min"))
				{
					continue;
				}
				if (cell("score_max") != 0 ? score <= cell("score_max") : cell("rank_min") == -1 || (rank >= cell("rank_min") && rank <= cell("rank_max")))
				{
					tier = cell("id");
				}
			}
			return tier;
		}

		/// <summary>A tier's first reward (1130), once, for a tier reached: its first_gem and first_arena_score.</summary>
		private static object[] FirstReward(PlayerState st, int tier)
		{
			foreach (Dictionary<string, string> row in st.Tables.Rows("tournament"))
			{
				if (row["#0"] == tier.ToString() && tier <= Record(st).HighestRewardId && (st.Player.tournamentRewardInfo >> (tier - 1) & 1) == 0)
				{
					st.Player.tournamentRewardInfo |= 1 << (tier - 1);
					st.Player.gameCoin += int.Parse(st.Tables.Cell(row, "first_gem"));
					st.Player.arenaScore += int.Parse(st.Tables.Cell(row, "first_arena_score"));
				}
			}
			return S(st.Player);
		}

		/// <summary>The arena shop's refresh (1087) at the price the client shows (arena_market_refresh_price of the day's next
		/// refresh) in arena points: its goods stocked again from its table (1086's market); refused, as the client refuses
		/// it, unless the points exceed the price.</summary>
		private static object[] RefreshArenaMarket(PlayerState st)
		{
			PPlayer p = st.Player;
			int price = st.Formula("arena_market_refresh_price", p.daily.arenaMarketRefreshCount + 1);
			if (p.arenaScore <= price)
			{
				return S(new Refusal(NotEnoughGems));
			}
			p.arenaScore -= price;
			p.daily.arenaMarketRefreshCount++;
			return S(ArenaMarket(st));
		}

		/// <summary>The rival (1100): a robot of the tournament_robot table (the one player this machine holds meets no other
		/// player), its id as an NPC's (two zero bytes, then the id) that the report's replay finds in the arena table; one
		/// battle of the day is used.</summary>
		private static object[] Rival(GameServer sv, PBattleFormation sent)
		{
			PPlayer p = sv.State.Player;
			p.playerFight.tournamentFightCount++;
			Dictionary<string, string> robot = sv.State.Tables.Rows("tournament_robot")[0];
			PActorContent rival = Actor(sv, new PBattleFormation());
			rival.npcid = sv.State.Int(robot, "id");
			rival.name = robot["name"];
			rival.lv = (short)sv.State.Int(robot, "lv");
			rival.pid = new sbyte[] { 0, 0, (sbyte)(rival.npcid >> 8), (sbyte)rival.npcid };
			rival.characterList = new List<PCharacter>();
			sv.State.TournamentRival = rival;
			sv.State.TournamentTeam = sent;
			return S(sv.State.TournamentRival, p, Record(sv.State).score, 1);
		}

		/// <summary>The battle check of a tournament battle (HTTP 2933, sent as the battle starts): the player's team against
		/// the rival with a new seed, played out here with the game's own battle logic; its result goes with the seed for the
		/// client to play it out (push 14), the record counts it (push 13) and keeps its report.</summary>
		internal static bool TournamentChecked(GameServer sv, ConcurrentQueue<Action> gameThread, int battleType, out string result)
		{
			PlayerState st = sv.State;
			st.TournamentSeed = sv.NextSeed();
			BattleManagerData data = new BattleManagerData();
			data.BattleType = battleType;
			data.AttackerFormationList = st.TournamentTeam;
			data.selfLeaderID = st.TournamentTeam.leader;
			data.AttackerCharacterList = st.Player.character;
			data.ArenaNPCID = st.TournamentRival.npcid;
			data.ArenaEnemyFormation = st.TournamentRival.battleFormation;
			data.ArenaEnemyCharacters = st.TournamentRival.characterList;
			data.RandomSeed = st.TournamentSeed;
			bool victory = BattleCheck.Fight(gameThread, data, out result);
			lock (st.Sync)
			{
				PTournament t = Record(st);
				if (victory)
				{
					t.totalVictoryNum++;
					t.seasonVictoryNum++;
					t.weeklyWinStreak++;
				}
				else
				{
					t.totalDefeatNum++;
					t.seasonDefeatNum++;
					t.weeklyWinStreak = 0;
				}
				Report(st, victory);
			}
			sv.Push(14, victory, st.TournamentSeed);
			sv.Push(13, st.Player);
			return victory;
		}

		/// <summary>A tournament battle fought: its report (the player attacked) and its replay, the two sides' verify data each
		/// behind its length (high * 128 + low) after the report format's version byte 0, as LogicArenaBattleReport reads it.</summary>
		private static void Report(PlayerState st, bool victory)
		{
			PActorContent rival = st.TournamentRival;
			PArenaBattleReport report = new PArenaBattleReport();
			report.battleId = "tournament" + (st.Reports.Count + 1);
			report.attacker = true;
			report.targetName = rival.name;
			report.targetRanking = 1;
			report.time = DateTime.UtcNow;
			report.result = victory;
			report.targetId = rival.pid;
			report.arenaPortrait = st.Player.arenaPortrait;
			report.rankingBefore = 1;
			report.rankingAfter = 1;
			report.targetBattlepoint = 0;
			report.targetLv = rival.lv;
			st.Reports.Add(report);
			List<byte> data = new List<byte> { 0 };
			foreach (PFightVerify side in new[] { Verify(st.Player.pid, st.TournamentTeam, st.Player.character, st.TournamentSeed), Verify(rival.pid, rival.battleFormation, rival.characterList, st.TournamentSeed) })
			{
				g.utils.GByteBuf buf = new g.utils.GByteBuf();
				side.write(buf);
				byte[] bytes = buf.GetCopy();
				data.Add((byte)(bytes.Length / 128));
				data.Add((byte)(bytes.Length % 128));
				data.AddRange(bytes);
			}
			st.Replays[report.battleId] = data.Select(b => (sbyte)b).ToArray();
		}

		private static PFightVerify Verify(sbyte[] target, PBattleFormation team, List<PCharacter> characters, int seed)
		{
			PFightVerify v = new PFightVerify();
			v.target = target;
			v.battleFormation = team;
			v.characters = characters;
			v.randseed = seed;
			return v;
		}

		/// <summary>The replay of a battle report (HTTP 2933 with its battle id), null for any other battle check.</summary>
		internal static sbyte[] Replay(GameServer sv, string battleId)
		{
			sbyte[] data;
			lock (sv.State.Sync)
			{
				return battleId != null && sv.State.Replays.TryGetValue(battleId, out data) ? data : null;
			}
		}

		/// <summary>The challenge arena's team registered (1094): the team the request carries, at its time; its battles are
		/// against challenge_charalib's characters at that table's strength: ability and base power 1000, the per-mille by
		/// which the client scales the table's row (CharacterAttribute).</summary>
		private static object[] RegisterChallenge(GameServer sv, PChallengeInfo sent)
		{
			PPlayer p = sv.State.Player;
			PChallengeInfo c = p.challengeInfo;
			c.characterPos1 = sent.characterPos1;
			c.characterPos2 = sent.characterPos2;
			c.characterPos3 = sent.characterPos3;
			c.characterPos4 = sent.characterPos4;
			c.characterPos5 = sent.characterPos5;
			c.characterPos6 = sent.characterPos6;
			c.refresh_time = sent.refresh_time;
			int[] enemies = sv.State.Tables.Ids("challenge_charalib").Concat(new int[6]).Take(6).ToArray();
			c.enemyPos1 = enemies[0];
			c.enemyPos2 = enemies[1];
			c.enemyPos3 = enemies[2];
			c.enemyPos4 = enemies[3];
			c.enemyPos5 = enemies[4];
			c.enemyPos6 = enemies[5];
			c.abilityPos1 = c.abilityPos2 = c.abilityPos3 = c.abilityPos4 = c.abilityPos5 = c.abilityPos6 = 1000;
			c.basePower = 1000;
			c.random_seed = sv.NextSeed();
			c.battle_order = 1;
			c.status = 0;
			c.rewardPool = "{}";
			return S(p);
		}

		/// <summary>A challenge battle begins (1095): the run is in battle until the battle check tells its result.</summary>
		private static object[] BeginChallenge(GameServer sv)
		{
			sv.State.Player.challengeInfo.status = 1;
			sv.State.LastLevelId = 0;
			return S(sv.State.Player, Dl(sv));
		}

		/// <summary>The battle check of a challenge battle (HTTP 2933, battle type 60): a win adds the battle's reward
		/// (challenge_config) to the pool and opens the next battle, or beats the run after the last; a loss fails it and
		/// uses one of the day's chances.</summary>
		internal static void ChallengeChecked(GameServer sv, bool victory)
		{
			lock (sv.State.Sync)
			{
				PPlayer p = sv.State.Player;
				PChallengeInfo c = p.challengeInfo;
				if (!victory)
				{
					c.status = 3;
					p.daily.challengeDefeatedNum++;
					p.daily.challengeDefeatedRefreshTime = DateTime.UtcNow;
					return;
				}
				List<Dictionary<string, string>> battles = sv.State.Tables.Rows("challenge_config");
				Dictionary<string, string> row = battles.Find(b => b["#0"] == c.battle_order.ToString());
				LitJson.JsonData pool = LitJson.JsonMapper.ToObject(c.rewardPool);
				string kind = new[] { null, "gem", null, "gold" }[int.Parse(row["reward_type"])];
				if (kind != null)
				{
					pool[kind] = (pool.Keys.Contains(kind) ? (int)pool[kind] : 0) + int.Parse(row["reward_num"]);
				}
				c.rewardPool = pool.ToJson();
				if (c.battle_order < battles.Count)
				{
					c.battle_order++;
					c.status = 0;
				}
				else
				{
					c.status = 2;
				}
			}
		}

		/// <summary>The challenge's rewards claimed (1096): the pool's gems and gold join the player.</summary>
		private static object[] ClaimChallenge(PlayerState st)
		{
			PChallengeInfo c = st.Player.challengeInfo;
			LitJson.JsonData pool = LitJson.JsonMapper.ToObject(string.IsNullOrEmpty(c.rewardPool) ? "{}" : c.rewardPool);
			st.Player.gameCoin += pool.Keys.Contains("gem") ? (int)pool["gem"] : 0;
			st.Player.goldCoin += pool.Keys.Contains("gold") ? (int)pool["gold"] : 0;
			c.rewardPool = "{}";
			c.status = 4;
			return S(st.Player);
		}

		/// <summary>More tournament battles (1101) at the price the client shows (tournament_buy_price of the purchase's number).</summary>
		private static object[] BuyTournamentTimes(PlayerState st)
		{
			PPlayerFight f = st.Player.playerFight;
			int price = st.Formula("tournament_buy_price", f.tournamentBuyCount + 1);
			st.Player.gameCoin -= price;
			f.tournamentBuyCount++;
			f.tournamentFightCount--;
			return S(st.Player);
		}

		/// <summary>The collection event's totals (1135): the event items gathered by all players are this one player's, who ranks first.</summary>
		private static object[] CollectionAll(PlayerState st)
		{
			int[] ids = st.Tables.Ids("collectionall").ToArray();
			int[] nums = new int[Math.Max(1, ids.Length)];
			nums[0] = CollectionPoints(st);
			return S(ids, nums, 1);
		}

		private static int CollectionPoints(PlayerState st)
		{
			return st.Player.collectionPersonal.Values.Sum();
		}

		/// <summary>A collection reward (1136 all players', 1137 the player's) whose need the event items gathered reach: its
		/// gold, gems and items, once; a second claim is refused.</summary>
		private static object[] ClaimCollection(PlayerState st, string table, List<int> claimed, int id)
		{
			if (claimed.Contains(id))
			{
				return S(new Refusal(RewardClaimed));
			}
			return S(ClaimMilestone(st, table, "need_item_num", CollectionPoints(st), claimed, id));
		}

		/// <summary>The collection rank (1139): the one player, first, with the event items gathered.</summary>
		private static PRank CollectionRank(PlayerState st)
		{
			PRank r = new PRank();
			r.rank = 1;
			r.name = st.Player.name;
			r.lv = st.Player.lv;
			r.portrait = st.Player.portrait;
			r.score = CollectionPoints(st);
			return r;
		}

		/// <summary>The collection shop (1134): one of each good of the collectionmarket table.</summary>
		private static object[] CollectionMarket(PlayerState st)
		{
			st.Player.playerShop.collectionMarkets = st.Tables.Ids("collectionmarket").Select((id, i) => new PShop { id = i, shopId = id, surplusNum = 1 }).ToList();
			return S(st.Player);
		}

		/// <summary>A collection good bought (1133: its place in the list, then its id): its need_item_num of event items for
		/// its item.</summary>
		private static object[] CollectionBuy(PlayerState st, int shopId, int position)
		{
			Dictionary<string, string> row = st.Row("collectionmarket", shopId);
			if (row != null && st.Use(st.Int(row, "need_item"), st.Int(row, "need_item_num"), 0, 0))
			{
				st.GiveItem(st.Int(row, "item_id"), 1);
				st.Player.playerShop.collectionMarkets[position].surplusNum--;
			}
			return S(false, st.Player);
		}

		/// <summary>The rank list: the one player this machine holds, first.</summary>
		private static PTournamentRank Rank(PlayerState st)
		{
			PTournamentRank r = new PTournamentRank();
			r.pid = st.Player.pid;
			r.name = st.Player.name;
			r.lv = st.Player.lv;
			r.arenaPortrait = st.Player.arenaPortrait;
			r.score = Record(st).score;
			r.rank = 1;
			return r;
		}
	}
}
