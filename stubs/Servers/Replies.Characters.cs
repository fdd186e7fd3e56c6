// Stand-in for the game server's character, gear, item and smithy requests: each applies what the request
// carries with the costs and gains of the shipped tables and formulas (the ones the client shows), and answers with
// what changed (the purses, the items and heroes touched; an emptied stack is sent with count 0).
using System;
using System.Collections.Generic;
using System.Linq;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal static partial class Replies
	{
		static partial void RegisterCharacters()
		{
			On((sv, r) => LevelUp(sv.State, (PCharacter)r.Get(0), Sent(r, 1)), 1010);
			On((sv, r) => Retire(sv, Sent<PCharacter>(r, 0)), 1021);
			On((sv, r) => Lock(sv.State, (PCharacter)r.Get(0)), 1022);
			On((sv, r) => Evolve(sv.State, sv.State.Character(((PCharacter)r.Get(0)).id)), 1025);
			On((sv, r) => PlusUp(sv.State, sv.State.Character(((PCharacter)r.Get(0)).id)), 1026);
			On((sv, r) => EnchantUp(sv.State, sv.State.Character(((PCharacter)r.Get(0)).id), Sent(r, 1)), 1027);
			On((sv, r) => SkillUp(sv, sv.State.Character(((PCharacter)r.Get(0)).id), ((PUploadParams1)r.Get(1)).templateId, Sent(r, 2)), 1028);
			On((sv, r) => Wear(sv.State, sv.State.Item(((PItem)r.Get(0)).id), sv.State.Character(((PCharacter)r.Get(1)).id)), 1018);
			On((sv, r) => TakeOff(sv.State, ((PItem)r.Get(0)).id, sv.State.Character(((PCharacter)r.Get(1)).id)), 1039);
			On((sv, r) => Sell(sv.State, Sent(r, 0)), 1040);
			On((sv, r) => Upgrade(sv.State, sv.State.Item(((PItem)r.Get(0)).id), Sent(r, 1)), 1075);
			On((sv, r) => Forge(sv.State, ((PUploadParams1)r.Get(0)).templateId), 1024);
		}

		/// <summary>The list the request carries from one slot on (the client sends an array as one slot per element).</summary>
		private static List<T> Sent<T>(g.net.GSocketResponse r, int from)
		{
			List<T> list = new List<T>();
			for (int i = from; i < r.ParamsLength(); i++)
			{
				list.Add((T)r.GetObject(i));
			}
			return list;
		}

		private static List<PItem> Sent(g.net.GSocketResponse r, int from)
		{
			return Sent<PItem>(r, from);
		}

		/// <summary>1010: the sent items' hero exp (item table character_exp) added through the lvup table up to the hero's cap
		/// (character maxlv + plus_charactor_max_lv_up), for the gold of the character_exp formula.</summary>
		private static object[] LevelUp(PlayerState st, PCharacter sent, List<PItem> materials)
		{
			PCharacter c = st.Character(sent.id);
			List<PItem> changed = new List<PItem>();
			int exp = 0;
			foreach (PItem m in materials)
			{
				PItem held = st.Item(m.id);
				exp += st.Int(st.ItemRow(held.itemId), "character_exp") * m.num;
				st.Spend(held, m.num, changed);
			}
			st.Player.goldCoin -= st.Formula("character_exp", exp);
			Dictionary<string, string> hero = st.Row("character", c.characterId);
			int maxLv = st.Int(hero, "maxlv") + st.Formula("plus_charactor_max_lv_up", (int)c.plus);
			string column = "exp_" + st.Int(hero, "exp_type");
			int lv = c.lv;
			exp += c.exp;
			while (lv < maxLv)
			{
				int need = st.Int(st.Row("lvup", lv), column);
				if (exp < need)
				{
					break;
				}
				exp -= need;
				lv++;
			}
			c.lv = (short)lv;
			c.exp = lv < maxLv ? exp : 0;
			return S(st.Changes(changed, c));
		}

		/// <summary>1021: the heroes leave; each leaves its pieces (character resolve_item_id x resolve_item_num).</summary>
		private static object[] Retire(GameServer sv, List<PCharacter> sent)
		{
			PlayerState st = sv.State;
			PDownloadParams d = Dl(sv);
			List<PItem> changed = new List<PItem>();
			foreach (PCharacter s in sent)
			{
				PCharacter c = st.Character(s.id);
				Dictionary<string, string> hero = st.Row("character", c.characterId);
				st.Player.character.Remove(c);
				d.characters.Add(c);
				st.Gain(st.Int(hero, "resolve_item_id"), st.Int(hero, "resolve_item_num"), changed);
				d.items.Add(PlayerState.Pieces(st.Int(hero, "resolve_item_id"), st.Int(hero, "resolve_item_num")));
			}
			return S(st.Changes(changed), d);
		}

		private static object[] Lock(PlayerState st, PCharacter sent)
		{
			PCharacter c = st.Character(sent.id);
			c.locked = sent.locked;
			return S(st.Changes(new List<PItem>(), c));
		}

		/// <summary>1025: the evolve row of the hero: its items spent, consume_gold paid, the hero becomes next_id.</summary>
		private static object[] Evolve(PlayerState st, PCharacter c)
		{
			Dictionary<string, string> row = st.Row("evolve", c.characterId);
			List<PItem> changed = new List<PItem>();
			for (int i = 1; i <= 5; i++)
			{
				st.SpendByItemId(st.Int(row, "item_" + i), st.Int(row, "item_" + i + "_num"), changed);
			}
			st.Player.goldCoin -= st.Int(row, "consume_gold");
			c.characterId = st.Int(row, "next_id");
			return S(st.Changes(changed, c));
		}

		/// <summary>1026: the character_awaken row of the next plus, in the hero's awaken_type column: its gold, its count of
		/// the hero's pieces (resolve_item_id) and of awaken stones.</summary>
		private static object[] PlusUp(PlayerState st, PCharacter c)
		{
			Dictionary<string, string> hero = st.Row("character", c.characterId);
			Dictionary<string, string> row = st.Row("character_awaken", c.plus + 1);
			string type = Math.Min(st.Int(hero, "awaken_type"), 5).ToString();
			List<PItem> changed = new List<PItem>();
			st.SpendByItemId(st.Int(hero, "resolve_item_id"), st.Int(row, "awaken_item_num_" + type), changed);
			int stones = st.Int(row, "awaken_stone_num_" + type);
			foreach (PItem stone in st.Player.items.FindAll(i => st.Int(st.ItemRow(i.itemId), "type") == (int)ConstantItemType.AwakenStone))
			{
				int take = Math.Min(stones, (int)stone.num);
				st.Spend(stone, take, changed);
				stones -= take;
			}
			st.Player.goldCoin -= st.Int(row, "awaken_gold_" + type);
			c.plus++;
			return S(st.Changes(changed, c));
		}

		/// <summary>1027: each card's enc_* added to the hero's, each capped at the character's *_max, for the enchantmoney
		/// table's money per point gained (hp counted in enchant_hp_factor steps).</summary>
		private static object[] EnchantUp(PlayerState st, PCharacter c, List<PItem> cards)
		{
			Dictionary<string, string> hero = st.Row("character", c.characterId);
			List<PItem> changed = new List<PItem>();
			short[] before = { c.encHp, c.encStr, c.encDef, c.encInt, c.encRes };
			short[] after = (short[])before.Clone();
			string[] enc = { "hp", "str", "def", "int", "res" };
			foreach (PItem m in cards)
			{
				PItem held = st.Item(m.id);
				for (int n = 0; n < m.num; n++)
				{
					for (int k = 0; k < enc.Length; k++)
					{
						after[k] = (short)Math.Min(after[k] + st.Int(st.ItemRow(held.itemId), "enc_" + enc[k]), st.Int(hero, enc[k] + "_max"));
					}
				}
				st.Spend(held, m.num, changed);
			}
			int hpFactor = st.Formula("enchant_hp_factor");
			for (int k = 0; k < enc.Length; k++)
			{
				int from = k == 0 ? before[k] / hpFactor : before[k], to = k == 0 ? after[k] / hpFactor : after[k];
				for (int point = from + 1; point <= to; point++)
				{
					st.Player.goldCoin -= st.Int(st.Tables.Rows("enchantmoney").Find(r => st.Int(r, "enchant_min") <= point && point <= st.Int(r, "enchant_max")), "money");
				}
			}
			c.encHp = after[0];
			c.encStr = after[1];
			c.encDef = after[2];
			c.encInt = after[3];
			c.encRes = after[4];
			return S(st.Changes(changed, c));
		}

		/// <summary>1028: the materials' price paid and their skill_point spent; the skill rises one level with the chance the
		/// client shows (points * 100 / the skill_lvup table's point of the level, at most 100).</summary>
		private static object[] SkillUp(GameServer sv, PCharacter c, int skillId, List<PItem> materials)
		{
			PlayerState st = sv.State;
			Dictionary<string, string> hero = st.Row("character", c.characterId);
			int slot = Enumerable.Range(1, 4).First(i => st.Int(hero, "skill_" + i) == skillId);
			int lv = slot == 1 ? c.skill1Lv : slot == 2 ? c.skill2Lv : slot == 3 ? c.skill3Lv : c.skill4Lv;
			List<PItem> changed = new List<PItem>();
			int points = 0;
			foreach (PItem m in materials)
			{
				PItem held = st.Item(m.id);
				Dictionary<string, string> row = st.ItemRow(held.itemId);
				points += st.Int(row, "skill_point") * m.num;
				st.Player.goldCoin -= st.Int(row, "price") * m.num;
				st.Spend(held, m.num, changed);
			}
			int need = st.Int(st.Row("skill_lvup", lv), "point");
			int chance = need != 0 ? Math.Min(points * 100 / need, 100) : 0;
			if (new Random(sv.NextSeed()).Next(100) < chance)
			{
				sbyte up = (sbyte)(lv + 1);
				if (slot == 1) c.skill1Lv = up;
				else if (slot == 2) c.skill2Lv = up;
				else if (slot == 3) c.skill3Lv = up;
				else c.skill4Lv = up;
			}
			return S(st.Changes(changed, c));
		}

		/// <summary>1018: the piece goes to the hero's slot of its type (equipment table type 1-4 = equipment1-4), off the hero
		/// who wore it; the hero's former piece in that slot goes back to the bag.</summary>
		private static object[] Wear(PlayerState st, PItem item, PCharacter c)
		{
			int slot = st.Int(st.ItemRow(item.itemId), "type");
			PCharacter other = st.Player.character.Find(h => h != c && Slots(h).Contains(item.id));
			if (other != null)
			{
				SetSlot(st, other, Slots(other).IndexOf(item.id) + 1, 0);
			}
			SetSlot(st, c, slot, item.id);
			return other != null ? S(c, other) : S(c);
		}

		/// <summary>1039: the hero's slot that holds the piece is emptied (the piece stays in the bag).</summary>
		private static object[] TakeOff(PlayerState st, int itemId, PCharacter c)
		{
			int index = Slots(c).IndexOf(itemId);
			if (index >= 0)
			{
				SetSlot(st, c, index + 1, 0);
			}
			return S(st.Changes(new List<PItem>(), c));
		}

		/// <summary>1040: each sent count of the piece or stack sold for its table price (the price the sell dialog shows).</summary>
		private static object[] Sell(PlayerState st, List<PItem> sold)
		{
			List<PItem> changed = new List<PItem>();
			foreach (PItem s in sold)
			{
				PItem held = st.Item(s.id);
				st.Player.goldCoin += st.Int(st.ItemRow(held.itemId), "price") * s.num;
				st.Spend(held, s.num, changed);
			}
			return S(st.Changes(changed));
		}

		/// <summary>1075: the materials' exp (their table exp; a piece's adds its own upgrades' exp * equip_exp_transfer_scale
		/// / 100) raises the piece through the equipment_upgrade_exp table (its rarity's column) up to its equip_max_upgrade,
		/// for the materials' effect_gold.</summary>
		private static object[] Upgrade(PlayerState st, PItem piece, List<PItem> materials)
		{
			List<PItem> changed = new List<PItem>();
			Dictionary<string, string> row = st.ItemRow(piece.itemId);
			string column = "rare_" + st.Int(row, "rare") + "_exp";
			int exp = piece.exp;
			foreach (PItem m in materials)
			{
				PItem held = st.Item(m.id);
				Dictionary<string, string> material = st.ItemRow(held.itemId);
				int own = held.exp;
				for (int lv = 1; lv < held.lv; lv++)
				{
					own += st.Int(st.Row("equipment_upgrade_exp", lv), st.Tables.Cell(material, "equip_quality") != null ? "rare_" + st.Int(material, "rare") + "_exp" : column);
				}
				int gained = st.Int(material, "exp") + (st.Tables.Cell(material, "equip_quality") != null ? own * st.Formula("equip_exp_transfer_scale") / 100 : 0);
				exp += gained * m.num;
				st.Player.goldCoin -= st.Int(material, "effect_gold") * m.num;
				st.Spend(held, m.num, changed);
			}
			int maxLv = st.Int(row, "equip_max_upgrade");
			while (piece.lv < maxLv && exp >= st.Int(st.Row("equipment_upgrade_exp", piece.lv), column))
			{
				exp -= st.Int(st.Row("equipment_upgrade_exp", piece.lv), column);
				piece.lv++;
			}
			piece.exp = (short)(piece.lv < maxLv ? exp : 0);
			changed.Add(piece);
			return S(st.Changes(changed));
		}

		/// <summary>1024: the makeup row of the piece: its materials and need_gold spent, a new piece of it in the bag.</summary>
		private static object[] Forge(PlayerState st, int itemId)
		{
			Dictionary<string, string> row = st.Row("makeup", itemId);
			List<PItem> changed = new List<PItem>();
			for (int i = 1; i <= 6; i++)
			{
				st.SpendByItemId(st.Int(row, "material_" + i), st.Int(row, "material_" + i + "_quantity"), changed);
			}
			st.Player.goldCoin -= st.Int(row, "need_gold");
			st.Gain(itemId, 1, changed);
			return S(st.Changes(changed));
		}

		private static List<int> Slots(PCharacter c)
		{
			return new List<int> { c.equipment1, c.equipment2, c.equipment3, c.equipment4 };
		}

		/// <summary>Puts the piece in the slot, and the hero's list of worn pieces (which the client reads its gear from) follows.</summary>
		private static void SetSlot(PlayerState st, PCharacter c, int slot, int itemId)
		{
			if (slot == 1) c.equipment1 = itemId;
			else if (slot == 2) c.equipment2 = itemId;
			else if (slot == 3) c.equipment3 = itemId;
			else if (slot == 4) c.equipment4 = itemId;
			c.equipments = Slots(c).Where(id => id > 0).Select(id => st.Item(id)).ToList();
		}
	}
}
