// Stand-in for the game server's account store, the part the character, gear, item and smithy requests
// use: the player's stacks by id, spending and adding items, table rows by id and the shipped formulas.
using System;
using System.Collections.Generic;
using System.IO;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal sealed partial class PlayerState
	{
		internal PItem Item(int id)
		{
			return Player.items.Find(i => i.id == id);
		}

		/// <summary>Takes num from the stack; an emptied stack leaves the account (the client drops it when told its count is 0).</summary>
		internal void Spend(PItem item, int num, List<PItem> changed)
		{
			item.num = (short)(item.num - num);
			if (item.num <= 0)
			{
				item.num = 0;
				Player.items.Remove(item);
			}
			if (!changed.Contains(item))
			{
				changed.Add(item);
			}
		}

		/// <summary>Spends num of the first stacks of a table item; false (nothing spent) when the account holds fewer.</summary>
		internal bool SpendByItemId(int itemId, int num, List<PItem> changed)
		{
			List<PItem> stacks = Player.items.FindAll(i => i.itemId == itemId);
			int held = 0;
			stacks.ForEach(i => held += i.num);
			if (held < num)
			{
				return false;
			}
			foreach (PItem stack in stacks)
			{
				int take = Math.Min(num, (int)stack.num);
				if (take > 0)
				{
					Spend(stack, take, changed);
				}
				num -= take;
			}
			return true;
		}

		/// <summary>Adds num of a table item: onto the account's stack of it when it stacks (max_stack above 1), else a new piece each.</summary>
		internal void Gain(int itemId, int num, List<PItem> changed)
		{
			Dictionary<string, string> row = ItemRow(itemId);
			bool stacks = row != null && row.ContainsKey("max_stack") && int.Parse(row["max_stack"]) > 1;
			PItem held = stacks ? Player.items.Find(i => i.itemId == itemId) : null;
			if (held != null)
			{
				held.num = (short)(held.num + num);
				changed.Add(held);
				return;
			}
			for (int n = stacks ? 1 : num; n > 0; n--)
			{
				int id = 1;
				Player.items.ForEach(i => id = Math.Max(id, i.id + 1));
				PItem item = NewItem(id, itemId, (short)(stacks ? num : 1));
				Player.items.Add(item);
				changed.Add(item);
			}
		}

		/// <summary>A count of a table item as a gift list shows it (no stack of the account).</summary>
		internal static PItem Pieces(int itemId, int num)
		{
			return NewItem(0, itemId, (short)num);
		}

		/// <summary>The item's row in the item or the equipment table.</summary>
		internal Dictionary<string, string> ItemRow(int itemId)
		{
			return Row("item", itemId) ?? Row("equipment", itemId);
		}

		internal Dictionary<string, string> Row(string table, int id)
		{
			return Tables.Rows(table).Find(r => r["#0"] == id.ToString());
		}

		internal int Int(Dictionary<string, string> row, string title)
		{
			string v = row == null || title == null ? null : Tables.Cell(row, title);
			int n;
			return int.TryParse(v, out n) ? n : 0;
		}

		/// <summary>What a reply tells the client of the player: the purses, and the items and heroes that changed.</summary>
		internal PPlayer Changes(List<PItem> items, params PCharacter[] characters)
		{
			PPlayer p = new PPlayer();
			p.goldCoin = Player.goldCoin;
			p.gameCoin = Player.gameCoin;
			p.items = items;
			p.character = new List<PCharacter>(characters);
			return p;
		}
	}
}
