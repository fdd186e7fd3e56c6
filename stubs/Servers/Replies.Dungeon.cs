// Stand-in for the game server's dungeon handlers (the dungeon run and the event dungeon): each request moves the
// player's run (PlayerState.Dungeon.cs) as it tells, from the shipped dungeon tables.
using System;
using System.Collections.Generic;
using System.Linq;
using g.net;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal static partial class Replies
	{
		private const int NotEnoughEventItems = 37;

		static partial void RegisterDungeon()
		{
			On((sv, r) => Upload(sv, r, sv.State.Player.playerFight.dungeon, "dungeonlevel"), 1036);
			On((sv, r) => Upload(sv, r, sv.State.Player.playerFight.dungeonEvent, "dungeonlevel_event"), 1118);
			On((sv, r) => DungeonBattle(sv, r, sv.State.Player.playerFight.dungeon, "dungeonlevel"), 1037);
			On((sv, r) => DungeonBattle(sv, r, sv.State.Player.playerFight.dungeonEvent, "dungeonlevel_event"), 1119);
			On((sv, r) => ExitChest(sv.State, sv.State.Player.playerFight.dungeon), 1067);
			On((sv, r) => ExitChest(sv.State, sv.State.Player.playerFight.dungeonEvent), 1125);
			On((sv, r) => EnterTrevi(sv.State, sv.State.Player.playerFight.dungeon, (PUploadParams1)r.Get(0), "price"), 1066);
			On((sv, r) => EnterTrevi(sv.State, sv.State.Player.playerFight.dungeonEvent, (PUploadParams1)r.Get(0), "price_event"), 1127);
			On((sv, r) => BuyTrevi(sv.State, sv.State.Player.playerFight.dungeon, (PUploadParams1)r.Get(0)), 1052);
			On((sv, r) => BuyTrevi(sv.State, sv.State.Player.playerFight.dungeonEvent, (PUploadParams1)r.Get(0)), 1128);
			On((sv, r) => { sv.State.Player.playerFight.dungeon.dungeonLevelState = 1; return S(sv.State.Player); }, 1068);
			On((sv, r) => { sv.State.Player.playerFight.dungeonEvent.dungeonLevelState = 1; return S(sv.State.Player); }, 1126);
			On((sv, r) => PaidReset(sv.State), 1104);
			On((sv, r) => Reset(sv.State, sv.State.Player.playerFight.dungeonEvent, 6), 1129);
			On((sv, r) => DungeonEventShopBuy(sv.State, r.GetInt(0), r.GetShort(1)), 1120);
			On((sv, r) => DungeonMarket(sv.State, false), 1049);
			On((sv, r) => DungeonMarket(sv.State, true), 1050);
			On((sv, r) => DungeonMarketBuy(sv.State, r.GetSbyte(0)), 1051);
		}

		/// <summary>The team the start screen set off with: a new run on the floor's first room.</summary>
		private static object[] Upload(GameServer sv, GSocketResponse r, PDungeonFight run, string floor)
		{
			PDungeonFight sent = (PDungeonFight)r.Get(0);
			sv.State.StartRun(run, floor, sent.dungeonCharacterList.Values().Cast<PDungeonCharacter>().ToList(), sv.NextSeed());
			return S(sv.State.Player);
		}

		/// <summary>A room's battle: the run stands in that room, whose enemies the tables give for the run's seed; the
		/// battle check (GameServer.BattleChecked) settles it.</summary>
		private static object[] DungeonBattle(GameServer sv, GSocketResponse r, PDungeonFight run, string floor)
		{
			PlayerState st = sv.State;
			int room = ((PUploadParams1)r.Get(0)).templateId;
			run.dungeonLevelId = room;
			run.dungeonLevelState = 0;
			run.dungeonEnemyList = st.Enemies(st.Room(floor, run.dungeonLv, room), run.dungeonRandseed);
			st.DungeonBattle = run;
			st.DungeonFloor = floor;
			// No PvE level is settled by this battle's check (one quit unchecked, as the fiend's is, would be won with it).
			st.PveLevel = null;
			st.LastLevelId = 0;
			st.BattleCount++;
			return S(st.Player, Dl(sv), "battle" + st.BattleCount);
		}

		/// <summary>Leaving the opened chest: its prize joins the player.</summary>
		private static object[] ExitChest(PlayerState st, PDungeonFight run)
		{
			if (run.chestIsOpen && run.dungeonChestContent.id != 0)
			{
				st.GiveItem(run.dungeonChestContent.id, run.dungeonChestContent.num);
			}
			run.chestIsOpen = false;
			run.dungeonChestContent = new PChest();
			return S(st.Player);
		}

		/// <summary>A trevi room: the run stands in it, and the trevi offers each boon of the trevi table at its price.</summary>
		private static object[] EnterTrevi(PlayerState st, PDungeonFight run, PUploadParams1 up, string price)
		{
			run.dungeonLevelId = up.templateId;
			run.dungeonLevelState = 0;
			List<PDungeonTrevi> trevis = new List<PDungeonTrevi>();
			foreach (Dictionary<string, string> row in st.Tables.Rows("dungeontrevi"))
			{
				PDungeonTrevi t = new PDungeonTrevi();
				t.id = trevis.Count;
				t.bufId = int.Parse(row["id"]);
				t.bufVal = short.Parse(row["value"]);
				t.price = int.Parse(row[price]);
				trevis.Add(t);
			}
			if (run == st.Player.playerFight.dungeon)
			{
				st.Player.playerShop.dungeonTrevis = trevis;
			}
			else
			{
				st.Player.playerShop.dungeonEventTrevis = trevis;
			}
			return S(st.Player);
		}

		/// <summary>A boon bought for a character (or the team, 0): paid in dungeon coins (the event's in its coin item),
		/// kept as the run's buff, and sold out.</summary>
		private static object[] BuyTrevi(PlayerState st, PDungeonFight run, PUploadParams1 up)
		{
			bool normal = run == st.Player.playerFight.dungeon;
			PDungeonTrevi t = (normal ? st.Player.playerShop.dungeonTrevis : st.Player.playerShop.dungeonEventTrevis)[up.position];
			if (normal)
			{
				run.dungeonCoin -= t.price;
			}
			else if (!PayEventCoins(st, "event_dungeon_trevi_coin_id", t.price))
			{
				return S(new Refusal(NotEnoughEventItems));
			}
			Dictionary<string, string> row = st.Row("dungeontrevi", t.bufId);
			PDungeonBuf buf = new PDungeonBuf();
			buf.bufId = st.Int(row, "type");
			buf.bufVal = t.bufVal;
			buf.bufRound = (short)st.Int(row, "duration");
			buf.bufCid = up.targetId;
			run.dungeonBufList[run.dungeonBufList.Keys.DefaultIfEmpty(0).Max() + 1] = buf;
			// An HP boon (the client's HP-up reads the reply's HP): the hero's HP grows by its value in percent, as
			// the battle's DEF_HP boon grows it, up to full.
			PDungeonCharacter target = run.dungeonCharacterList.Values().FirstOrDefault(c => c.id == up.targetId);
			if (buf.bufId == (int)legend.battle.logic.PDungeonBufType.DEF_HP && target != null)
			{
				target.hpPct = Math.Min(target.hpPct + target.hpPct * buf.bufVal / 100, 10000);
			}
			t.price = -1;
			return S(st.Player);
		}

		/// <summary>The event dungeon's shop: goods of its table paid in the event's shop coin (too few coins: refused),
		/// the count bought kept.</summary>
		private static object[] DungeonEventShopBuy(PlayerState st, int goodsId, short num)
		{
			Dictionary<string, string> goods = st.Tables.Rows("dungeonshop_event").Find(row => row["id"] == goodsId.ToString());
			if (!PayEventCoins(st, "event_dungeon_shop_coin_id", int.Parse(goods["price"]) * num))
			{
				return S(new Refusal(NotEnoughEventItems));
			}
			st.GiveItem(int.Parse(goods["item_id"]), num);
			Dictionary<int, short> bought = st.Player.playerShop.eventMarkets;
			bought[goodsId] = (short)((bought.ContainsKey(goodsId) ? bought[goodsId] : 0) + num);
			return S(st.Player);
		}

		/// <summary>Event coins (the constant's item) paid from all the player's stacks of them, as the client counts them; an
		/// emptied stack stays at count 0, so the reply's player tells the client to drop it. False (nothing paid) when
		/// they fall short.</summary>
		private static bool PayEventCoins(PlayerState st, string coin, int price)
		{
			return st.Use(int.Parse(st.Tables.Constant(coin)), price, 0, 0);
		}

		/// <summary>The dungeon shop: its goods are the dungeon shop table's first rows (dungeonshop_refresh_item_num), one
		/// of each to buy; a refresh (paid in dungeon score at dungeonshop_refresh_price) stocks them again.</summary>
		private static object[] DungeonMarket(PlayerState st, bool refresh)
		{
			PPlayer p = st.Player;
			if (refresh)
			{
				p.daily.dungeonMarketRefreshCount++;
				p.dungeonScore -= st.Formula("dungeonshop_refresh_price", p.daily.dungeonMarketRefreshCount);
			}
			if (refresh || p.playerShop.dungeonMarkets == null || p.playerShop.dungeonMarkets.Count == 0)
			{
				p.playerShop.dungeonMarkets = st.Tables.Rows("dungeonshop").Take(st.Formula("dungeonshop_refresh_item_num"))
					.Select((row, i) => new PShop { id = i, shopId = int.Parse(row["id"]), surplusNum = 1 }).ToList();
				p.daily.dungeonMarketLastTime = DateTime.UtcNow;
			}
			return S(p);
		}

		/// <summary>A good of the dungeon shop bought at its table price in dungeon score (too little score: nothing changes).</summary>
		private static object[] DungeonMarketBuy(PlayerState st, int position)
		{
			PShop good = st.Player.playerShop.dungeonMarkets[position];
			Dictionary<string, string> row = st.Row("dungeonshop", good.shopId);
			if (good.surplusNum > 0 && st.Player.dungeonScore >= st.Int(row, "price"))
			{
				st.Player.dungeonScore -= st.Int(row, "price");
				st.GiveItem(st.Int(row, "item_id"), st.Int(row, "item_num_min"));
				good.surplusNum--;
			}
			return S(false, st.Player);
		}

		/// <summary>The Dungeon building's reset: on the day of the run's last start (the day turning at dungeon_refresh_time)
		/// it costs dungeon_reset_price gems, as the client asks (refused without them); on a later day it is free.</summary>
		private static object[] PaidReset(PlayerState st)
		{
			PDungeonFight run = st.Player.playerFight.dungeon;
			int hours = st.Formula("dungeon_refresh_time");
			if (run.dungeonLastTime.AddHours(-hours).Date == DateTime.UtcNow.AddHours(-hours).Date && !st.PayGems(st.Formula("dungeon_reset_price"), false))
			{
				return S(new Refusal(NotEnoughGems));
			}
			return Reset(st, run, 1);
		}

		/// <summary>A reset: the run's team is cleared (the start screen picks a new one), one more reset counted today.</summary>
		private static object[] Reset(PlayerState st, PDungeonFight run, int ftype)
		{
			run.dungeonCharacterList = new g.utils.HashSet<PDungeonCharacter>();
			run.dungeonBufList = new Dictionary<int, PDungeonBuf>();
			run.dungeonEnemyList = new List<PDungeonEnemy>();
			run.dungeonResetNum++;
			run.dungeonLastTime = DateTime.UtcNow;
			run.dungeonOver = true;
			PBattleFormation team = st.Player.playerFight.battleFormation.Find(f => f.ftype == ftype);
			return S(team, st.Player);
		}
	}
}
