// Stand-in for the game server's purchases with game currency: the one player pays gems (free ones first, as the
// client shows them), receives items, and the shipped formula file prices what the client prices by formula.
using System;
using System.IO;
using com.tellaren.legend.net.protocol;
using NLua;

namespace Servers
{
	internal sealed partial class PlayerState
	{
		private Lua m_Formulas;

		/// <summary>Takes the price in gems, free ones first unless only purchased gems may pay; false when they fall short.</summary>
		internal bool PayGems(int price, bool onlyPaid)
		{
			int free = onlyPaid ? 0 : Math.Min(price, Player.gameCoin);
			if (free + Player.gameCoinPay < price)
			{
				return false;
			}
			Player.gameCoin -= free;
			Player.gameCoinPay -= price - free;
			Player.consumeGem += price;
			return true;
		}

		/// <summary>A formula of the shipped formula file (Formula/fml.lua), as the client runs it.</summary>
		internal int Formula(string name, params object[] args)
		{
			if (m_Formulas == null)
			{
				m_Formulas = new Lua();
				m_Formulas.DoFile(Path.Combine(Tables.Dir, "Formula", "fml.lua"));
			}
			return Convert.ToInt32(m_Formulas.GetFunction(name).Call(args)[0]);
		}
	}
}
