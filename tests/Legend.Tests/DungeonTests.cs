using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using g.net;
using Servers;
using UnityEngine;
using Xunit;

namespace Legend.Tests
{
	public class DungeonTests
	{
		// One host run for the group: the new player's start (NewPlayer.txt), then Dungeon.txt from the city.
		static readonly Lazy<string> s_Log = new Lazy<string>(() => HostRun.Run("NewPlayer.txt", "Dungeon.txt"));
		// The Dungeon building's run: the new player's start, then DungeonRun.txt.
		static readonly Lazy<string> s_RunLog = new Lazy<string>(() => HostRun.Run("NewPlayer.txt", "DungeonRun.txt"));

		// The HUD's event dungeon button -> the start screen (an empty team and a hero of the same group refused), two
		// heroes (the second through the element filter) set off (1118, 1011) -> the event floor's first room; its formation, the battle (1119) won on auto, the
		// dungeon settlement with the room's drops, back on the floor the room's chest and its prize taken (1125).
		[Fact]
		public void EventDungeonRunsItsFirstRoomBattleAndChest()
		{
			HostRun.InOrder(s_Log.Value, "UIAlertDialog/m_TxtMsg \"Unlocks at player level 2.\"",
				"UIAlertDialog/m_TxtMsg \"A team needs at least one more hero.\"", "UIAlertDialog/m_TxtMsg \"This hero is already in the team.\"",
				"UIDungeonStart/m_ObjDungeonFormation1/LvValue", "send request 1118", "send request 1011", "UIDungeonActivityWalk/currentBattleText \"1\"",
				"UIDungeonFormationPrepare/enemyDungeonFormationObj0", "send request 1119", "inBAttleController bType:30",
				"IsVictory?True", "UISettlementDungeon/allScoreCountText \"2\"", "UIDungeonActivityWalk/treviCoinText \"2\"",
				"UIDungeonChest/infoText \"Potion\"", "send request 1125");
		}

		// Room 2's trevi (1127) with the table's two boons; the first bought for the hero (1128, coins 2 -> 1, sold
		// out; its opening animation runs to its end), the sold-out one's tip, then the second (5 coins) refused with its own
		// text; leaving it (1126) walks on to room 3.
		[Fact]
		public void EventDungeonTreviSellsABoonAndRefusesOneTooDear()
		{
			HostRun.InOrder(s_Log.Value, "send request 1125", "UIDungeonActivityWalk/currentBattleText \"2\"", "send request 1127",
				"send request 1128", "UIDungeonTrevi/NowCoinTxt \"1\"", "UIDungeonTrevi/treviObjs1/costTxt \"5\"",
				"UIDungeonTrevi/NotEnoughObj \"Sold out\"", "UIDungeonTrevi/NotEnoughObj \"Not enough coins.\"", "send request 1126", "UIDungeonActivityWalk/currentBattleText \"3\"");
			Assert.DoesNotContain("at UIDungeonTrevi.", s_Log.Value);
			Assert.DoesNotContain("at TreviAnimationTest.", s_Log.Value);
		}

		// Room 3, the floor's last battle: the boon's buff on the hero (the run's buff list, 3 rounds), won (1119), its
		// drops (coins 1 -> 4), the boon's rounds 3 -> 2, and the floor cleared.
		[Fact]
		public void EventDungeonLastRoomClearsTheFloor()
		{
			HostRun.InOrder(s_Log.Value, "send request 1126", "UIDungeonActivityWalk/buffListParent/buffItemTemp(Clone)/buffTime \"3\"",
				"diff:1level:3", "send request 1119", "buff type:1 charID:1", "IsVictory?True",
				"UISettlementDungeon/allScoreCountText \"3\"", "UIDungeonActivityWalk/treviCoinText \"4\"",
				"UIDungeonActivityWalk/buffListParent/buffItemTemp(Clone)/buffTime \"2\"",
				"UIDungeonActivityWalk/bottomTips \"Floor cleared!\"");
		}

		// The floor's shop: two goods of the event shop table bought (1120), paid in event coins (4 -> 1); the reset
		// (the day's free one, the floor cleared, 1129) opens the start screen, and a new run sets off on room 1 (1118).
		[Fact]
		public void EventDungeonShopSellsTwoGoodsAndResetStartsANewRun()
		{
			HostRun.InOrder(s_Log.Value, "UIDungeonActivityWalk/bottomTips \"Floor cleared!\"",
				"UIShop/Goods/Content/T_1/m_TxtName \"Potion\"", "UIShop/m_ResFuncScript/m_TxtRes \"4\"", "send request 1120",
				"send request 1120", "UIShop/m_ResFuncScript/m_TxtRes \"1\"",
				"UIRefreshArenaRivalDialog/m_TxtMsg \"Reset the dungeon? Free resets left today: 1/1\"",
				"send request 1129", "Create prefab:UI/Dungeon/UIDungeonStart", "send request 1118", "UIDungeonActivityWalk/currentBattleText \"1\"");
		}

		// A third good the coins can't pay (the Potion's 2 with 1 coin, 1120): refused with the game's error dialog, the
		// coins unchanged.
		[Fact]
		public void EventDungeonShopRefusesAGoodTheCoinsCantPay()
		{
			HostRun.InOrder(s_Log.Value, "UIShop/m_ResFuncScript/m_TxtRes \"1\"", "send request 1120", "UIAlertDialog/m_TxtMsg \"Not enough event items.\"",
				"UIShop/m_ResFuncScript/m_TxtRes \"1\"", "send request 1129");
		}

		// The activity hub (the Daily building) -> the event dungeon's panel with the run's coins and floor -> its
		// enter button back into the run's room; a second reset today would cost energy the player lacks: refused.
		[Fact]
		public void ActivityHubOpensTheEventDungeonPanel()
		{
			HostRun.InOrder(s_Log.Value, "send request 1129", "Create prefab:UI/Activity/UIActivity",
				"UIDungeonActivityMainPanel/floorTxt \"1/1\"", "Create prefab:UI/Dungeon/UIDungeonActivityWalk",
				"UIDungeonActivityWalk/currentBattleText \"1\"", "UIAlertDialog/m_TxtMsg \"Not enough energy to reset.\"");
		}

		// Level 2, the Dungeon tutorial -> the start screen (a hero of the same group refused), a team of two (1036, 1011)
		// -> the floor walked: room 1's battle (1037) won, its chest (1067); the trevi (1066): a boon bought for the Knight
		// (1052, coins 10 -> 0), the dearer one refused, left (1068); room 3's formation with the HP room 1 left, the leader
		// changed to the Mage (1011), its battle (1037) won with that HP; the floor's end.
		[Fact]
		public void DungeonBuildingRunWalksTheFloor()
		{
			HostRun.InOrder(s_RunLog.Value, "finish Dungon", "UIAlertDialog/m_TxtMsg \"This hero is already in the team.\"",
				"send request 1036", "send request 1011", "Create prefab:UI/Dungeon/WayPoints", "send request 1037", "IsVictory?True",
				"UISettlementDungeon/allScoreCountText \"10\"", "send request 1067", "send request 1066", "UIDungeonTrevi/NowCoinTxt \"10\"",
				"send request 1052", "UIDungeonTrevi/NowCoinTxt \"0\"", "UIDungeonTrevi/NotEnoughObj \"Not enough coins.\"",
				"send request 1068", "\n2 8833\n", "leaderID2\n", "send request 1011", "send request 1037", "2: hppct:8833", "IsVictory?True",
				"Create prefab:UI/Dungeon/UIDungeonLvOver");
		}

		// The trevi's boon (1052; its opening animation runs to its end) on the walk with its row's value and rounds;
		// room 3's battle has it on the Knight and uses one round: back on the walk it shows 2.
		[Fact]
		public void DungeonBuildingTreviBoonShowsItsValueInTheNextBattle()
		{
			HostRun.InOrder(s_RunLog.Value, "send request 1052", "UIDungeonWalk/buffListParent/buffItemTemp(Clone)/buffValue \"+100%\"",
				"UIDungeonWalk/buffListParent/buffItemTemp(Clone)/buffTime \"3\"", "send request 1037", "buff type:1 charID:1", "IsVictory?True",
				"UIDungeonWalk/buffListParent/buffItemTemp(Clone)/buffTime \"2\"");
			Assert.DoesNotContain("at UIDungeonTrevi.", s_RunLog.Value);
			Assert.DoesNotContain("at TreviAnimationTest.", s_RunLog.Value);
		}

		// The floor's shop (1049) in dungeon score (40): the Potion refused, the Exp Book bought (1051, 40 -> 30), a refresh
		// (1050, 30 -> 10), a second refused; the reset confirmed (1104) opens the start screen.
		[Fact]
		public void DungeonBuildingShopRefreshesAndResetClearsTheTeam()
		{
			HostRun.InOrder(s_RunLog.Value, "Create prefab:UI/Dungeon/UIDungeonLvOver", "send request 1049", "UIAlertDialog/m_TxtMsg \"Not enough dungeon points.\"",
				"send request 1051", "UIShop/m_ResFuncScript/m_TxtRes \"30\"", "send request 1050", "UIShop/m_ResFuncScript/m_TxtRes \"10\"",
				"UIAlertDialog/m_TxtMsg \"Not enough dungeon points.\"", "UIRefreshArenaRivalDialog/m_TxtMsg \"Reset the dungeon for 100 gems?\"",
				"send request 1104", "Create prefab:UI/Dungeon/UIDungeonStart");
		}

		// The reset confirmed (1104) pays the dungeon_reset_price it asked: the walk's gems 120 -> 20.
		[Fact]
		public void DungeonBuildingResetPaysItsPrice()
		{
			HostRun.InOrder(s_RunLog.Value, "UIDungeonWalk/gameCoinText \"120\"",
				"UIRefreshArenaRivalDialog/m_TxtMsg \"Reset the dungeon for 100 gems?\"", "send request 1104", "UIDungeonWalk/gameCoinText \"20\"");
		}

		// After the reset a team with the Priest (3) and the Knight (1036) walks the floor to its end: room 1's battle
		// (1037) won, its chest, the trevi left, room 3's battle with the HP and MP the first left to the Priest (her heals
		// kept her HP full), won.
		[Fact]
		public void DungeonBuildingTeamWithThePriestWalksTheFloor()
		{
			HostRun.InOrder(s_RunLog.Value, "send request 1104", "send request 1036", "send request 1037", "3: hppct:10000", "IsVictory?True",
				"send request 1067", "send request 1066", "send request 1068", "send request 1037", "3: hppct:10000 mppct:2000", "IsVictory?True",
				"Create prefab:UI/Dungeon/UIDungeonLvOver");
		}

		// In that team's room 1 battle the Priest's Heal chooses an ally: after her first heal the Knight's bar (the
		// second) reads 873 of 900; her next Heal raises it to full, as the wave's end shows (Priest 650, Knight 900, the
		// Slimes fallen).
		[Fact]
		public void DungeonBuildingPriestHealsAnAlly()
		{
			HostRun.InOrder(s_RunLog.Value, "send request 1104", "send request 1037", "Priest 施放技能 Heal",
				"HUD/Center/HPBars/HPBar(Clone)/HPText \"650\"", "HUD/Center/HPBars/HPBar(Clone)/HPText \"873\"", "Priest 施放技能 Heal",
				"IsVictory?True", "0:650,1:900,6:0,7:0,");
		}

		// The event floor's shop shows each good's table stock (5) less the count the server keeps of it bought (1120):
		// a Potion bought leaves 4, the goods not bought keep 5. The game keeps its state in statics, so the check runs on
		// fresh copies of its assemblies, as CampaignTests' run does.
		[Fact]
		public void EventDungeonShopStockFallsByTheCountBought()
		{
			CampaignTests.OwnCopies.Call(typeof(DungeonTests), nameof(ShopStock));
		}

		static void ShopStock()
		{
			string root = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N"));
			BattleTests.LayOut(root);
			GameApp.GetInstance().InitConfig();
			using (GameServer server = new GameServer(new PlayerState(new DataTables(Path.Combine(DataTests.Root(), "src", "Data")))))
			{
				GameData.GetInstance().Player = server.State.Player;
				server.State.GiveItem(3101, 2);
				Replies.Table[1120](server, GSocketResponse.Build(Wire.Frame(1, 1120, new object[] { 1, (short)1 }).Skip(4).ToArray(), Wire.Factory));
			}
			MethodInfo goods = typeof(LogicDungeonEventShop).GetMethod("GetGoodsList", BindingFlags.Instance | BindingFlags.NonPublic);
			List<GoodsData> list = (List<GoodsData>)goods.Invoke(new LogicDungeonEventShop(), null);
			Assert.Equal(new[] { 4, 5, 5 }, list.Select(g => g.purchaseTimes));
			Directory.Delete(root, true);
		}
	}
}
