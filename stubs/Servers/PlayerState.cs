// Stand-in for the game server's account store: one player kept in memory, built as a new account from the
// shipped data tables, held in the game's own PPlayer.
using System;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal sealed partial class PlayerState
	{
		internal static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		internal readonly object Sync = new object();
		internal readonly DataTables Tables;
		internal PPlayer Player;
		internal List<PMail> Mails;
		internal int BattleCount;
		internal int LastLevelId;

		internal PlayerState(DataTables tables)
		{
			Tables = tables;
			Reset();
		}

		/// <summary>A new account: no name, no tutorial step done, a few characters and items, its teams empty until the first hero is chosen.</summary>
		internal void Reset()
		{
			DateTime now = DateTime.UtcNow;
			PPlayer p = new PPlayer();
			sbyte[] pid = new sbyte[16];
			for (int i = 0; i < pid.Length; i++)
			{
				pid[i] = (sbyte)(i + 1);
			}
			p.pid = pid;
			p.lv = 1;
			p.exp = 0;
			p.gameCoin = 100;
			p.goldCoin = 10000;
			p.friendshipPoint = 0;
			p.iron = 0;
			p.extendItemGridNum = 0;
			p.extendCharacterGridNum = 0;
			p.lifetime = 0;
			p.dungeonScore = 0;
			p.arenaScore = 0;
			p.portrait = 0;
			p.arenaPortrait = 0;
			p.chargeGem = 0;
			p.initCharacterId = 0;
			p.gameCoinPay = 0;
			p.pushSetting = 0;
			p.tournamentRewardInfo = 0;
			p.consumeGem = 0;
			p.chargeMoney = 0;
			p.album = new sbyte[0];
			p.bossAlbum = new short[0];
			int tutorials = Tables.Ids("tutorial").Count;
			p.tutorial = new sbyte[Math.Max(4, (tutorials + 7) / 8)];
			p.monthCardEndTime = Epoch;
			p.nextFreeSummonTime = now;
			p.registerTime = now;
			p.serverOpenTime = now.Date;
			p.lastLoginTime = now;
			p.lastLogoutTime = now;

			List<PCharacter> characters = new List<PCharacter>();
			foreach (int cid in Take(Tables.Ids("character"), 3))
			{
				characters.Add(NewCharacter(characters.Count + 1, cid, pid));
			}
			p.character = characters;

			List<PItem> items = new List<PItem>();
			foreach (int itemId in Take(Tables.Ids("item"), 2))
			{
				items.Add(NewItem(items.Count + 1, itemId, 5));
			}
			foreach (int itemId in Take(Tables.Ids("equipment"), 1))
			{
				items.Add(NewItem(items.Count + 1, itemId, 1));
			}
			p.items = items;

			PPlayerFight f = new PPlayerFight();
			f.energy = 60;
			f.energyTime = now;
			f.energyBuyCount = 0;
			f.energyBuyTime = now;
			List<PBattleFormation> formations = new List<PBattleFormation>();
			sbyte[] ftypes = { 0, 0, 0, 1, 2, 3, 6 };
			for (int i = 0; i < ftypes.Length; i++)
			{
				formations.Add(NewFormation(i + 1, ftypes[i], null));
			}
			f.battleFormation = formations;
			f.lastBattleFormationId = 1;
			f.infinityLastLoseId = 0;
			f.infinityLastLoseCount = 0;
			f.infinityCount = 0;
			f.infinityLastTime = now;
			f.infinityLevelId = 0;
			f.arenaEnemyRefresh = false;
			f.arenaInfoTime = now;
			f.arenaFightCount = 0;
			f.arenaFightTime = now;
			f.arenaBuyCount = 0;
			f.bestRanking = 0;
			f.arenaLastRecoveryTime = now;
			f.infinityLastRecoveryTime = now;
			f.infinityBuyCount = 0;
			f.infinityLastBuyTime = now;
			f.playerFightSPList = new List<PIdNum>();
			PPlayerFightFiend fiend = new PPlayerFightFiend();
			fiend.fiendLv = 1;
			fiend.fiendRefreshTime = now;
			fiend.challengeNum = 0;
			fiend.lastChallengeNumRevTime = now;
			fiend.fiendHP = -1;
			fiend.fiendMP = 0;
			fiend.levelID = Tables.Ids("levelfiend").Count > 0 ? Tables.Ids("levelfiend")[0] : 0;
			f.fiendInfo = fiend;
			f.tournamentFightCount = 0;
			f.tournamentBuyCount = 0;
			f.tournamentLastRecoveryTime = now;
			f.levelsHistory = new Dictionary<int, PLevelPass>();
			f.volunteerId = characters.Count > 0 ? characters[0].id : 0;
			f.dungeon = NewDungeon(now);
			f.dungeonEvent = NewDungeon(now);
			p.playerFight = f;

			PPlayerShop shop = new PPlayerShop();
			shop.dungeonTrevis = new List<PDungeonTrevi>();
			shop.dungeonMarkets = new List<PShop>();
			shop.mysteryMarkets = new List<PShop>();
			shop.itemMarkets = new List<PShop>();
			shop.arenaMarkets = new List<PShop>();
			shop.energyMarkets = new Dictionary<short, short>();
			shop.dungeonEventMarkets = new Dictionary<short, short>();
			shop.eventMarkets = new Dictionary<int, short>();
			shop.dungeonEventTrevis = new List<PDungeonTrevi>();
			shop.collectionMarkets = new List<PShop>();
			p.playerShop = shop;

			PDaily d = new PDaily();
			d.days = 0;
			d.lastTime = Epoch;
			d.dungeonMarketLastTime = now;
			d.mysteryMarketEndTime = now;
			d.itemMarketLastTime = now;
			d.dailyTaskLastTime = now;
			d.reward7Days = 0;
			d.reward7DaysLastTime = Epoch;
			d.dungeonMarketRefreshCount = 0;
			d.itemMarketRefreshCount = 0;
			d.arenaMarketLastTime = now;
			d.arenaMarketRefreshCount = 0;
			d.challengeDefeatedNum = 0;
			d.challengeDefeatedRefreshTime = now;
			d.weeklyTaskLastTime = now;
			d.energyMarketLastTime = now;
			d.collectionMarketLastTime = now;
			p.daily = d;

			p.levels = new List<PLevel>();
			p.achievements = new List<PAchievement>();
			p.dailyTasks = new List<PDailyTask>();
			p.growths = new g.utils.HashSet<PGrowth>();
			PPromotion promotion = new PPromotion();
			promotion.buyGrowth = false;
			p.PPromotion = promotion;
			p.chargeEventInfo = new Dictionary<short, short>();
			PChallengeInfo challenge = new PChallengeInfo();
			challenge.status = 0;
			challenge.refresh_time = Epoch;
			challenge.rewardPool = string.Empty;
			p.challengeInfo = challenge;
			p.startTasks = new List<PStartTask>();
			PGacha gacha = new PGacha();
			gacha.refreshDate = now;
			gacha.buyInfoKeys = new string[0];
			gacha.buyInfoValues = new int[0];
			gacha.totalBuyInfo = new Dictionary<string, int>();
			p.gacha = gacha;
			p.weeklyTasks = new List<PWeeklyTask>();
			p.gachaCount = new Dictionary<int, int>();
			p.cumulativecostReward = new List<int>();
			p.cumulativepurchaseReward = new List<int>();
			p.collectionPersonal = new Dictionary<int, int>();
			p.collectionAllReward = new List<int>();
			p.collectionPersonalReward = new List<int>();

			Player = p;
			Mails = new List<PMail>();
			BattleCount = 0;
			CheckedBattles.Clear();
			LastLevelId = 0;
			RewardsReset();
		}

		internal PCharacter Character(int id)
		{
			foreach (PCharacter c in Player.character)
			{
				if (c.id == id)
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>An id no character of the player holds yet.</summary>
		internal int NextCharacterId()
		{
			int id = 0;
			foreach (PCharacter c in Player.character)
			{
				id = Math.Max(id, c.id);
			}
			return id + 1;
		}

		internal PBattleFormation Formation(int id)
		{
			foreach (PBattleFormation bf in Player.playerFight.battleFormation)
			{
				if (bf.id == id)
				{
					return bf;
				}
			}
			return null;
		}

		internal static PCharacter NewCharacter(int id, int characterId, sbyte[] pid)
		{
			PCharacter c = new PCharacter();
			c.id = id;
			c.characterId = characterId;
			c.lv = 1;
			c.exp = 0;
			c.trait = 0;
			c.skill1Lv = 1;
			c.skill2Lv = 1;
			c.skill3Lv = 1;
			c.skill4Lv = 1;
			c.equipment1 = 0;
			c.equipment2 = 0;
			c.equipment3 = 0;
			c.equipment4 = 0;
			c.playerId = pid;
			c.locked = false;
			c.plus = 0;
			c.encHp = 0;
			c.encStr = 0;
			c.encDef = 0;
			c.encInt = 0;
			c.encRes = 0;
			c.equipments = new List<PItem>();
			return c;
		}

		private static PItem NewItem(int id, int itemId, short num)
		{
			PItem item = new PItem();
			item.id = id;
			item.itemId = itemId;
			item.num = num;
			item.lv = 1;
			item.exp = 0;
			item.secondaryId = new sbyte[0];
			item.secondaryValue = new short[0];
			item.specificSecondaryAttributeValue = 0;
			return item;
		}

		private static PBattleFormation NewFormation(int id, sbyte ftype, List<PCharacter> members)
		{
			PBattleFormation bf = new PBattleFormation();
			bf.id = id;
			bf.ftype = ftype;
			int[] m = new int[6];
			for (int i = 0; members != null && i < members.Count && i < 6; i++)
			{
				m[i] = members[i].id;
			}
			bf.leader = m[0];
			bf.member0 = m[0];
			bf.member1 = m[1];
			bf.member2 = m[2];
			bf.member3 = m[3];
			bf.member4 = m[4];
			bf.member5 = m[5];
			return bf;
		}

		private static PDungeonFight NewDungeon(DateTime now)
		{
			PDungeonFight d = new PDungeonFight();
			d.dungeonLastTime = now;
			d.dungeonLevelId = 0;
			d.dungeonLevelState = 0;
			d.dungeonBufList = new Dictionary<int, PDungeonBuf>();
			d.chestCount = 0;
			d.chestIsOpen = false;
			d.dungeonCoin = 0;
			d.dungeonLv = 1;
			d.dungeonRandseed = 1;
			d.dungeonEnemyList = new List<PDungeonEnemy>();
			d.dungeonResetNum = 0;
			d.dungeonOver = true;
			d.dungeonCharacterList = new g.utils.HashSet<PDungeonCharacter>();
			d.dungeonChestContent = new PChest();
			d.dungeonShowCharacterID = 0;
			d.dungeonEventId = 0;
			d.treviIsUpdate = false;
			return d;
		}

		private static IEnumerable<int> Take(List<int> ids, int n)
		{
			for (int i = 0; i < ids.Count && i < n; i++)
			{
				yield return ids[i];
			}
		}
	}
}
