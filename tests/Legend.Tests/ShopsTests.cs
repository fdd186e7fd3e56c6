using System;
using Xunit;

namespace Legend.Tests
{
	public class ShopsTests
	{
		// One host run for the group: a new player's start (NewPlayer.txt), then the shops, purchases and gacha from the
		// city (Shops.txt), each job a check on that output. The player starts with 120 gems and 11500 gold.
		static readonly Lazy<string> s_Log = new Lazy<string>(() => HostRun.Run("NewPlayer.txt", "Shops.txt"));

		// Deep links: the login announcement's legend://store opens the shop list, the login banner's legend://storeDetail/4
		// the function shop.
		[Fact]
		public void StoreDeepLinksOpenTheShopListAndAShop()
		{
			HostRun.InOrder(s_Log.Value, "m_TemplateContent(Clone) [button] \"Visit the shops\"", "Create prefab:UI/Shop/UIStoreList",
				"T_2/m_ImgPosterGetter/m_TxtUrlTips \"notice/banner_function_shop\"", "Create prefab:UI/Shop/UIShop", "UIShop/Goods/Content/T_1/m_TxtName \"Energy\"");
		}

		// Buy energy: ten raids of stage 1-1 (60 energy) with 54 pop PopPurchaseEnergy; no key held, its button buys two Small
		// Energy Keys in the energy shop (1123, the count raised to two, 20 gems, 1117); one is used (1058) and the ten raids
		// go through (1083).
		[Fact]
		public void TooLittleEnergyPopsTheEnergyPurchaseWhichBuysAndUsesAKey()
		{
			HostRun.InOrder(s_Log.Value, "IsVictory?True", "Create prefab:UI/UIBuyEnergy", "UIInstanceItems/m_TxtRaidCost \"60\"",
				"UIBuyEnergy/m_TxtHaveSmallNum \"Owned: 0\"", "send request 1123", "UIShop/Goods/Content/T_2/m_TxtName \"Small Energy Key\"",
				"UIBuyMultipleGoods/freeCoinNumText \"20\"", "send request 1117", "UIBuyEnergy/m_TxtHaveSmallNum \"Owned: 2\"",
				"send request 1058", "UIBuyEnergy/m_TxtHaveSmallNum \"Owned: 1\"", "send request 1083", "UISweep/m_SweepItemLayout/T_12/m_TxtGold \"+200\"");
		}

		// The Shop building opens the shop list; the energy shop shows the three keys left; the event shop sells two Gacha
		// Tickets for 100 gold each (1122), and refuses its item for purchased gems, which the player has not.
		[Fact]
		public void ShopListOpensTheEnergyAndEventShopsWhichSellTheirGoods()
		{
			HostRun.InOrder(s_Log.Value, "UISweep/m_BtnOk", "Create prefab:UI/Shop/UIStoreList", "T_2/m_IconGoods/NumValue \"<color=#FFFFFFFF>3</color>\"",
				"send request 1121", "send request 1122", "UIShop/m_ResFuncScript/m_TxtRes \"13500\"", "T_1/m_TxtName \"Gacha Ticket\"",
				"T_1/m_IconGoods/NumValue \"<color=#FFFFFFFF>3</color>\"", "UIAlertDialog/m_TxtMsg \"Not enough gems.\"");
		}

		// The event shop's window from its table row (marketmanager: 2016-01-01 to 2030-01-01) reads the same on a device whose
		// calendar is the Thai Buddhist one, so the shop list still finds it open in 2026.
		[Fact]
		public void EventShopWindowHoldsOnAThaiCalendarDevice()
		{
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
			try
			{
				StoreData store = new StoreData();
				store.Init(new g.txt.TXTFactory.TXTmarketmanager { market_type = 5, unlock_level = 1, open_time = "2016-01-01 00:00:00", close_time = "2030-01-01 00:00:00" });
				DateTime now = new DateTime(2026, 1, 5);
				Assert.True(now >= store.openTime && now < store.closeTime);
			}
			finally
			{
				System.Globalization.CultureInfo.CurrentCulture = culture;
			}
		}

		// The arena shop's goods (1086) cost arena points the new player has not: refused; the function shop sells energy
		// for gems at the price formula (1016) twice, each purchase dearer.
		[Fact]
		public void ArenaShopRefusesWithoutPointsAndFunctionShopSellsEnergy()
		{
			HostRun.InOrder(s_Log.Value, "send request 1086", "T_1/m_TxtPrice \"5\"", "UIAlertDialog/m_TxtMsg \"Not enough arena points.\"",
				"T_1/m_TxtName \"Energy\"", "T_1/m_TxtPrice \"10\"", "send request 1016", "receive response 1016", "send request 1016",
				"receive response 1016", "T_1/m_TxtPrice \"30\"");
		}

		// Gems for real money: the shop's resource bar, the IAP list, the confirmation, the order; the store refuses and
		// the game shows the failure; the player panel later shows no gems were given.
		[Fact]
		public void BuyingGemsIsRefusedByTheStore()
		{
			HostRun.InOrder(s_Log.Value, "Create prefab:UI/Shop/UIIAPList", "UIBuyGemConfirm/nameText \"60 Gems\"", "TellarenCharge/FrCreateOrder",
				"PurchaseCallback PURCHASE_FAIL", "UIAlertDialog/m_TxtMsg \"Purchase failed\"", "UIPlayerInfo/m_TxtPlayerDiamond \"60\"");
		}

		// The start task's link opens the gold shop; 10 gems buy 1000 gold and 100 extra (1091); 500 gems are more than
		// the player has: refused. The player panel shows gold 11500 + 2200 (stage 1-1 won and raided ten times) - 200 + 1100
		// and gems 120 - 20 - 10 - 20 - 10.
		[Fact]
		public void GoldExchangeTakesGemsForGoldAndRefusesTooFew()
		{
			HostRun.InOrder(s_Log.Value, "UIStartTask/m_Layout/Content/T_2/m_QuestDesc \"Buy gold\"", "Create prefab:UI/Shop/UIIap",
				"send request 1091", "receive response 1091", "send request 1091", "UIAlertDialog/m_TxtMsg \"Not enough gems.\"",
				"UIPlayerInfo/m_TxtPlayerGold \"14600\"", "UIPlayerInfo/m_TxtPlayerDiamond \"60\"");
		}

		// The HUD's special offer (its package from 1092 at login) goes through the IAP path and is refused.
		[Fact]
		public void SpecialOfferIsRefusedByTheStore()
		{
			HostRun.InOrder(s_Log.Value, "send request 1092", "UIPlayerInfo/m_TxtPlayerDiamond \"60\"", "Create prefab:UI/Shop/UISpecialShop",
				"purchase gem_60", "TellarenCharge/FrCreateOrder", "UIAlertDialog/m_TxtMsg \"Purchase failed\"");
		}

		// The DrawCard building's gacha (1107): the banner's hero in detail (LogicGachaDetail), a single draw (1108, a Mage from the normal gacha's pool by the seeded
		// draw), a multiple draw, then one the 5 gems left cannot pay: refused; a ticket used (1058) draws a hero.
		[Fact]
		public void GachaDrawsAndUsesATicketAndRefusesTooFewGems()
		{
			HostRun.InOrder(s_Log.Value, "Create prefab:UI/Shop/UISpecialShop", "send request 1107", "UIGacha/m_TicketLayoutGroup/Content/T_1/m_Tgl",
				"Create prefab:UI/Gacha/UIGachaDetail", "UIGachaDetail/m_TxtCharName \"Paladin\"",
				"抽Play1", "send request 1108", "UIGacha/img2DParent/name \"", "抽Play10", "send request 1108", "receive response 1108",
				"UIAlertDialog/m_TxtMsg \"Not enough gems.\"", "send request 1058", "T_1/m_TxtCount \"1\"", "UIIconAlertDialog/m_LayoutGroup/m_IconScrollRect/Name \"");
		}

		// The last ticket used (1058) draws a hero; the ticket panel still offers one, whose use is refused with the
		// game's dialog ("Not enough items."), no hero drawn.
		[Fact]
		public void UseOfATicketNoLongerHeldIsRefused()
		{
			HostRun.InOrder(s_Log.Value, "抽Play10", "send request 1058", "T_1/m_TxtCount \"1\"", "send request 1058", "receive response 1058",
				"Create prefab:UI/UIIconAlertDialog", "send request 1058", "receive response 1058\nCreate prefab:UI/UIAlertDialog",
				"T_1/m_TxtCount \"1\"", "UIAlertDialog/m_TxtMsg \"Not enough items.\"");
		}

		// With the 5 gems left the energy shop's key (10 gems, 1117) and the function shop's third energy (30 gems, 1016)
		// are refused.
		[Fact]
		public void EnergyAndFunctionShopsRefuseWhatTheGemsCannotPay()
		{
			HostRun.InOrder(s_Log.Value, "抽Play10", "UIIconAlertDialog/m_TxtMsg \"You received:\"", "send request 1123", "send request 1117",
				"UIAlertDialog/m_TxtMsg \"Not enough gems.\"", "send request 1016", "UIShop/Goods/Content/T_1/m_TxtPrice \"30\"",
				"UIAlertDialog/m_TxtMsg \"Not enough gems.\"");
		}
	}
}
