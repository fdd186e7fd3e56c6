using System;
using Xunit;

namespace Legend.Tests
{
	public class ShopsTests
	{
		// One host run for the group: a new player's start (NewPlayer.txt), then the shops, purchases and gacha from the
		// city (Shops.txt), each job a check on that output. The player starts with 120 gems and 11500 gold.
		static readonly Lazy<string> s_Log = new Lazy<string>(() => HostRun.Run("NewPlayer.txt", "Shops.txt"));

		// The Shop building opens the shop list; the energy shop sells two Small Energy Keys in one purchase (1117, the
		// count raised to two, 20 gems); the event shop two Gacha Tickets for 100 gold each (1122), and refuses its item
		// for purchased gems, which the player has not.
		[Fact]
		public void ShopListOpensTheEnergyAndEventShopsWhichSellTheirGoods()
		{
			HostRun.InOrder(s_Log.Value, "Create prefab:UI/Shop/UIStoreList", "send request 1123",
				"UIShop/Goods/Content/T_2/m_TxtName \"Small Energy Key\"", "UIBuyMultipleGoods/freeCoinNumText \"20\"", "send request 1117",
				"T_2/m_IconGoods/NumValue \"<color=#FFFFFFFF>3</color>\"", "send request 1121", "send request 1122",
				"UIShop/m_ResFuncScript/m_TxtRes \"11300\"", "T_1/m_TxtName \"Gacha Ticket\"", "T_1/m_IconGoods/NumValue \"<color=#FFFFFFFF>3</color>\"",
				"UIAlertDialog/m_TxtMsg \"Not enough gems.\"");
		}

		// The arena shop's goods (1086) cost arena points the new player has not: refused; the function shop sells energy
		// for gems at the price formula (1016), the next purchase dearer.
		[Fact]
		public void ArenaShopRefusesWithoutPointsAndFunctionShopSellsEnergy()
		{
			HostRun.InOrder(s_Log.Value, "send request 1086", "T_1/m_TxtPrice \"50\"", "UIAlertDialog/m_TxtMsg \"${UI_WARNING_20}\"",
				"T_1/m_TxtName \"Energy\"", "T_1/m_TxtPrice \"10\"", "send request 1016", "receive response 1016", "T_1/m_TxtPrice \"20\"");
		}

		// Gems for real money: the shop's resource bar, the IAP list, the confirmation, the order; the store refuses and
		// the game shows the failure; the player panel later shows no gems were given.
		[Fact]
		public void BuyingGemsIsRefusedByTheStore()
		{
			HostRun.InOrder(s_Log.Value, "Create prefab:UI/Shop/UIIAPList", "UIBuyGemConfirm/nameText \"60 Gems\"", "TellarenCharge/FrCreateOrder",
				"PurchaseCallback PURCHASE_FAIL", "UIAlertDialog/m_TxtMsg \"Purchase failed\"", "UIPlayerInfo/m_TxtPlayerDiamond \"80\"");
		}

		// The start task's link opens the gold shop; 10 gems buy 1000 gold and 100 extra (1091); 500 gems are more than
		// the player has: refused. The player panel shows gold 11500 - 200 + 1100 and gems 120 - 20 - 10 - 10.
		[Fact]
		public void GoldExchangeTakesGemsForGoldAndRefusesTooFew()
		{
			HostRun.InOrder(s_Log.Value, "UIStartTask/m_Layout/Content/T_2/m_QuestDesc \"Buy gold\"", "Create prefab:UI/Shop/UIIap",
				"send request 1091", "receive response 1091", "send request 1091", "UIAlertDialog/m_TxtMsg \"Not enough gems.\"",
				"UIPlayerInfo/m_TxtPlayerGold \"12400\"", "UIPlayerInfo/m_TxtPlayerDiamond \"80\"");
		}

		// The HUD's special offer (its package from 1092 at login) goes through the IAP path and is refused.
		[Fact]
		public void SpecialOfferIsRefusedByTheStore()
		{
			HostRun.InOrder(s_Log.Value, "send request 1092", "UIPlayerInfo/m_TxtPlayerDiamond \"80\"", "Create prefab:UI/Shop/UISpecialShop",
				"purchase gem_60", "TellarenCharge/FrCreateOrder", "UIAlertDialog/m_TxtMsg \"Purchase failed\"");
		}

		// Energy: an energy key bought in the energy shop is used from the item bag (1058): two held, one left (the
		// function shop's energy for gems is checked above).
		[Fact]
		public void EnergyKeyIsUsedFromTheBag()
		{
			HostRun.InOrder(s_Log.Value, "Create prefab:UI/Shop/UISpecialShop", "Create prefab:UI/Bag/UIBag",
				"UIBag/comItemDetails/m_ItemName/m_TxtEName \"Small Energy Key\"", "UIBag/comItemDetails/m_TxtCount \"2\"", "send request 1058",
				"receive response 1058", "UIBag/comItemDetails/m_TxtCount \"1\"");
		}

		// The DrawCard building's gacha (1107): the banner's hero in detail (LogicGachaDetail), a single draw (1108, a Priest from the normal gacha's pool by the seeded
		// draw), a multiple draw, then one the 25 gems left cannot pay: refused; a ticket used (1058) draws a hero.
		[Fact]
		public void GachaDrawsAndUsesATicketAndRefusesTooFewGems()
		{
			HostRun.InOrder(s_Log.Value, "Create prefab:UI/Bag/UIBag", "send request 1107", "UIGacha/m_TicketLayoutGroup/Content/T_1/m_Tgl",
				"Create prefab:UI/Gacha/UIGachaDetail", "UIGachaDetail/m_TxtCharName \"Paladin\"",
				"抽Play1", "send request 1108", "UIGacha/img2DParent/name \"", "抽Play10", "send request 1108", "receive response 1108",
				"UIAlertDialog/m_TxtMsg \"Not enough gems.\"", "send request 1058", "T_1/m_TxtCount \"1\"", "UIIconAlertDialog/m_LayoutGroup/m_IconScrollRect/Name \"");
		}
	}
}
