// Stand-in for the game server's shops and purchases with game currency: the energy, event, arena and function shops,
// the gold exchange and items used (energy keys, gacha tickets). Prices and gains come from the shipped tables
// (energymarket, eventmarket, arenamarket, supply, gold_finger, item, gift) and formulas, as the client shows them;
// a purchase the player cannot pay is refused (result 90, the client's own "not enough gems" key).
using System;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	/// <summary>A reply that refuses the request: only the result code goes back.</summary>
	internal sealed class Refusal
	{
		internal readonly int Code;

		internal Refusal(int code)
		{
			Code = code;
		}
	}

	internal static partial class Replies
	{
		private const int NotEnoughGems = 90;

		static partial void RegisterShops()
		{
			On((sv, r) => EnergyShopBuy(sv.State, r.GetInt(0), r.GetShort(1)), 1117);
			On((sv, r) => EventShopBuy(sv.State, r.GetInt(0), r.GetShort(1)), 1122);
			On((sv, r) => S(ArenaMarket(sv.State)), 1086);
			On((sv, r) => ArenaShopBuy(sv.State, r.GetSbyte(0), r.GetInt(1)), 1063);
			On((sv, r) => BuyEnergy(sv.State), 1016);
			On((sv, r) => BuyGrid(sv.State, r.GetInt(0), "hero"), 1019);
			On((sv, r) => BuyGrid(sv.State, r.GetInt(0), "item"), 1020);
			On((sv, r) => GoldExchange(sv.State, r.GetInt(0)), 1091);
			On((sv, r) => UseItem(sv, (PItem)r.Get(0)), 1058);
		}

		/// <summary>1117: count of the energy market's row at its price, the first of the day at the daily first price.</summary>
		private static object[] EnergyShopBuy(PlayerState st, int id, short num)
		{
			Dictionary<string, string> row = st.Row("energymarket", id);
			Dictionary<short, short> bought = st.Player.playerShop.energyMarkets;
			int price = st.Int(row, "price") * num;
			int first = st.Int(row, "daily_first_discount_price");
			if (first > 0 && !bought.ContainsKey((short)id))
			{
				price += first - st.Int(row, "price");
			}
			if (!st.PayGems(price, false))
			{
				return S(new Refusal(NotEnoughGems));
			}
			st.GiveItem(st.Int(row, "item_id"), num);
			short n;
			bought.TryGetValue((short)id, out n);
			bought[(short)id] = (short)(n + num);
			return S(st.Player);
		}

		/// <summary>1122: count of the event market's row, for gold, or for gems of which gem_pay only purchased ones.</summary>
		private static object[] EventShopBuy(PlayerState st, int id, short num)
		{
			Dictionary<string, string> row = st.Row("eventmarket", id);
			int gold = st.Int(row, "gold") * num;
			int paid = st.Int(row, "gem_pay") * num;
			if (gold > 0 ? st.Player.goldCoin < gold : !st.PayGems(paid, true) || !st.PayGems(st.Int(row, "gem") * num, false))
			{
				return S(new Refusal(NotEnoughGems));
			}
			st.Player.goldCoin -= gold;
			st.GiveItem(st.Int(row, "item_id"), num);
			short n;
			st.Player.playerShop.eventMarkets.TryGetValue(id, out n);
			st.Player.playerShop.eventMarkets[id] = (short)(n + num);
			return S(st.Player);
		}

		/// <summary>1086: the arena market, one slot of each arenamarket row with its most pieces.</summary>
		private static PPlayer ArenaMarket(PlayerState st)
		{
			List<PShop> market = new List<PShop>();
			foreach (Dictionary<string, string> row in st.Tables.Rows("arenamarket"))
			{
				PShop slot = new PShop();
				slot.id = market.Count;
				slot.shopId = int.Parse(row["#0"]);
				slot.surplusNum = (short)st.Int(row, "item_num_max");
				market.Add(slot);
			}
			st.Player.playerShop.arenaMarkets = market;
			st.Player.daily.arenaMarketLastTime = DateTime.UtcNow;
			return st.Player;
		}

		/// <summary>1063: one piece of the slot at its arena-point price.</summary>
		private static object[] ArenaShopBuy(PlayerState st, int position, int shopId)
		{
			List<PShop> market = st.Player.playerShop.arenaMarkets;
			if (position >= market.Count || market[position].shopId != shopId)
			{
				return S(true, st.Player);
			}
			Dictionary<string, string> row = st.Row("arenamarket", shopId);
			int price = st.Int(row, "price");
			if (st.Player.arenaScore < price || market[position].surplusNum <= 0)
			{
				return S(new Refusal(NotEnoughGems));
			}
			st.Player.arenaScore -= price;
			market[position].surplusNum--;
			st.GiveItem(st.Int(row, "item_id"), 1);
			return S(false, st.Player);
		}

		/// <summary>1016: energy as the supply table's formula gives it, at the price formula of the day's next purchase.</summary>
		private static object[] BuyEnergy(PlayerState st)
		{
			PPlayerFight f = st.Player.playerFight;
			int times = f.energyBuyTime.Date == DateTime.UtcNow.Date ? f.energyBuyCount + 1 : 1;
			if (!st.PayGems(st.Formula("price", times), false))
			{
				return S(new Refusal(NotEnoughGems));
			}
			Dictionary<string, string> supply = st.Tables.Rows("supply").Find(row => row["supply_type"] == "1");
			f.energy += st.Formula(supply["formula"], st.Player.lv);
			f.energyBuyCount = (sbyte)times;
			f.energyBuyTime = DateTime.UtcNow;
			return S(st.Player);
		}

		/// <summary>1019/1020: count of hero or item slot steps, each at the formula's price adding the formula's slots.</summary>
		private static object[] BuyGrid(PlayerState st, int num, string kind)
		{
			if (!st.PayGems(st.Formula(kind + "_price") * num, false))
			{
				return S(new Refusal(NotEnoughGems));
			}
			if (kind == "hero")
			{
				st.Player.extendCharacterGridNum = (short)(st.Player.extendCharacterGridNum + st.Formula(kind + "_add") * num);
			}
			else
			{
				st.Player.extendItemGridNum = (short)(st.Player.extendItemGridNum + st.Formula(kind + "_add") * num);
			}
			return S(st.Player);
		}

		/// <summary>1091: the gold_finger row's gems for its gold and extra gold; a gold exchange for the quests.</summary>
		private static object[] GoldExchange(PlayerState st, int id)
		{
			Dictionary<string, string> row = st.Row("gold_finger", id);
			if (!st.PayGems(st.Int(row, "gem"), false))
			{
				return S(new Refusal(NotEnoughGems));
			}
			st.Player.goldCoin += st.Int(row, "gold") + st.Int(row, "extra_gold");
			st.CountTask(PlayerState.GoldTask, 1);
			return S(st.Player);
		}

		/// <summary>1058: count of a held item used; a gacha ticket draws that many cards of the gacha its value_a names,
		/// another usable item gives the gift its value_a names (gems, gold, energy, items) that many times; refused (NoItems) when
		/// the player doesn't hold them.</summary>
		private static object[] UseItem(GameServer sv, PItem used)
		{
			PlayerState st = sv.State;
			PPlayer p = st.Player;
			PGifts gifts = Gifts();
			PItem held = p.items.Find(i => i.id == used.id);
			if (held == null || held.num < used.num)
			{
				return S(new Refusal(NoItems));
			}
			// An emptied stack stays with count 0 (as GiveItem leaves one): the reply's player tells the client to drop it.
			held.num -= used.num;
			Dictionary<string, string> item = st.Row("item", held.itemId);
			int value = st.Int(item, "value_a");
			if (st.Int(item, "type") == 20)
			{
				Random rng = new Random(sv.NextSeed());
				for (int i = 0; i < used.num; i++)
				{
					int characterId = Gacha.Draw(Gacha.Find(value)["library"], rng);
					p.character.Add(PlayerState.NewCharacter(st.NextCharacterId(), characterId, p.pid));
					gifts.itemsAndCharacters.Add(new PIdNum { id = characterId, num = 1, type = 0 });
				}
				return S(p, gifts);
			}
			Dictionary<string, string> gift = st.Row("gift", value);
			if (st.Int(item, "use_effect") == 0 || gift == null)
			{
				return S(p, gifts);
			}
			OpenGift(st, gifts, gift, used.num);
			return S(p, gifts);
		}

		/// <summary>A gift row times over (gems, gold, energy, items) to the player, and into the gifts the reply shows.</summary>
		private static void OpenGift(PlayerState st, PGifts gifts, Dictionary<string, string> gift, int times)
		{
			gifts.gameCoin = st.Int(gift, "gem") * times;
			gifts.goldCoin = st.Int(gift, "gold") * times;
			gifts.energy = st.Int(gift, "energy") * times;
			st.Player.gameCoin += gifts.gameCoin;
			st.Player.goldCoin += gifts.goldCoin;
			st.Player.playerFight.energy += gifts.energy;
			foreach (string part in gift["items"].Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] idNum = part.Split(':');
				st.GiveItem(int.Parse(idNum[0]), int.Parse(idNum[1]) * times);
				gifts.itemsAndCharacters.Add(new PIdNum { id = int.Parse(idNum[0]), num = int.Parse(idNum[1]) * times, type = 1 });
			}
		}
	}
}
