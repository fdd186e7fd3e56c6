using System;
using Xunit;

namespace Legend.Tests
{
	public class ShopsTests
	{
		// One host run for the group: a new player's start (NewPlayer.txt), then the shops and purchases from the city
		// (Shops.txt), each job a check on that output.
		static readonly Lazy<string> s_Log = new Lazy<string>(() => HostRun.Run("NewPlayer.txt", "Shops.txt"));

		// The Shop building opens the shop list with its four shops; each opens and sells from its table: two Small
		// Energy Keys in one purchase (1117, count two), two Gacha Tickets for gold (1122); the event shop's item for
		// purchased gems is refused by the game, which has none.
		[Fact]
		public void ShopListOpensEachShopWhichSellsItsGoods()
		{
			HostRun.InOrder(s_Log.Value, "Create prefab:UI/Shop/UIStoreList", "send request 1123",
				"UIShop/m_Layout/Content/T_2/m_TxtName \"Small Energy Key\"", "UIBuyMultipleGoods/freeCoinNumText \"20\"", "send request 1117",
				"T_2/m_IconGoods/NumValue \"<color=#FFFFFFFF>3</color>\"", "send request 1121", "send request 1122",
				"UIShop/m_ResFuncScript/m_TxtRes \"11300\"", "T_1/m_TxtName \"Gacha Ticket\"", "T_1/m_IconGoods/NumValue \"<color=#FFFFFFFF>3</color>\"",
				"UIAlertDialog/m_TxtMsg \"Not enough gems.\"");
		}
	}
}
