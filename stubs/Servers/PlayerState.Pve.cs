// Stand-in for the game server's PvE bookkeeping: the energy a level costs and what a won level gives (player exp,
// levelling by the playerexp table, gold and the level's first drop, a collection coin counted in the event's tally), read from
// the level tables the client shows.
using System;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal sealed partial class PlayerState
	{
		/// <summary>The level row of the battle under way, and the stranger who lent a helper to it.</summary>
		internal Dictionary<string, string> PveLevel;
		internal PFriend Stranger;

		/// <summary>The battle server's word on a battle: a won level's gains; the stranger who helped offered as a friend
		/// (push 2000).</summary>
		internal void PveChecked(GameServer sv, bool victory)
		{
			if (victory && PveLevel != null)
			{
				Win(PveLevel);
				if (PveLevel.ContainsKey("sequence"))
				{
					// An infinity floor climbed.
					Player.playerFight.infinityLevelId = Number(PveLevel, "#0");
				}
				if (PveLevel.ContainsKey("type_config1"))
				{
					// A main-character level cleared.
					PIdNum cleared = new PIdNum();
					cleared.id = Number(PveLevel, "#0");
					cleared.num = 1;
					Player.playerFight.playerFightSPList.Add(cleared);
				}
			}
			if (Stranger != null)
			{
				sv.Push(2000, Stranger);
			}
			PveLevel = null;
			Stranger = null;
		}

		internal int Number(Dictionary<string, string> row, string title)
		{
			int n;
			return row != null && int.TryParse(Tables.Cell(row, title), out n) ? n : 0;
		}

		/// <summary>A won level: its energy cost paid, its player exp (levels by the playerexp table), gold and first drop
		/// gained; returns the changed part of the player, as a battle result carries it.</summary>
		internal PPlayer Win(Dictionary<string, string> level)
		{
			PPlayer p = Player;
			p.playerFight.energy = Math.Max(0, p.playerFight.energy - Number(level, "cost"));
			p.playerFight.energyTime = DateTime.UtcNow;
			p.goldCoin += Number(level, "money");
			int exp = p.exp + Number(level, "play_exp");
			int need;
			while ((need = Number(Row("playerexp", p.lv), "exp")) > 0 && exp >= need && Row("playerexp", p.lv + 1) != null)
			{
				exp -= need;
				p.lv++;
			}
			p.exp = exp;
			PPlayer changed = new PPlayer();
			changed.lv = p.lv;
			changed.exp = p.exp;
			changed.goldCoin = p.goldCoin;
			PPlayerFight fight = new PPlayerFight();
			fight.energy = p.playerFight.energy;
			fight.energyTime = p.playerFight.energyTime;
			changed.playerFight = fight;
			// The characters as they are (this stand-in gives them no exp), as the sweep screen lists them.
			changed.character = new List<PCharacter>(p.character);
			changed.items = new List<PItem>();
			int drop = Number(level, "drop_icon1");
			if (drop > 0)
			{
				changed.items.Add(AddItem(drop, 1));
			}
			if (drop > 0 && drop == Int(Row("collectionmarket", 1), "need_item"))
			{
				// The collection event's coin (its shop's price, as the client reads it) gathered: the event's tally.
				int gathered;
				Player.collectionPersonal.TryGetValue(drop, out gathered);
				Player.collectionPersonal[drop] = gathered + 1;
			}
			return changed;
		}

		/// <summary>num more of an item: onto the player's stack of it, or a new stack.</summary>
		internal PItem AddItem(int itemId, short num)
		{
			PItem item = Player.items.Find(i => i.itemId == itemId);
			if (item == null)
			{
				item = NewStack(itemId);
				item.num = 0;
				Player.items.Add(item);
			}
			item.num += num;
			return item;
		}
	
		/// <summary>A new stack of one of that item (an item, or a piece of equipment).</summary>
		internal PItem NewStack(int itemId)
		{
			int id = 0;
			Player.items.ForEach(i => id = Math.Max(id, i.id));
			return NewItem(id + 1, itemId, 1);
		}
	
		/// <summary>num1 of one item and num2 of another used up from all the player's stacks of each, when the player holds
		/// them (a num of 0 asks for none); an emptied stack stays at count 0, so the reply's player tells the client to drop it.</summary>
		internal bool Use(int itemId1, int num1, int itemId2, int num2)
		{
			int held1 = 0, held2 = 0;
			Player.items.ForEach(i => { held1 += i.itemId == itemId1 ? i.num : 0; held2 += i.itemId == itemId2 ? i.num : 0; });
			if (held1 < num1 || held2 < num2)
			{
				return false;
			}
			List<PItem> changed = new List<PItem>();
			SpendByItemId(itemId1, num1, changed);
			SpendByItemId(itemId2, num2, changed);
			Player.items.AddRange(changed.FindAll(i => i.num == 0));
			return true;
		}

		/// <summary>The player's record of a daily group or key level (its id), added when there is none yet.</summary>
		internal PLevel Level(int groupId)
		{
			PLevel level = Player.levels.Find(l => l.groupId == groupId);
			if (level == null)
			{
				level = new PLevel();
				level.groupId = groupId;
				level.endTime = 0;
				level.point = 0;
				level.unlimitEndTime = Epoch;
				Player.levels.Add(level);
			}
			return level;
		}
	}
}
