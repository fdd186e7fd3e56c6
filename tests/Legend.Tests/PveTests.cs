using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using com.tellaren.legend.net.protocol;
using g.txt;
using legend.battle.logic;
using Servers;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Legend.Tests
{
	// The PvE modes from the city, as a player runs them (NewPlayer.txt, then Pve.txt, in one host process): the battle
	// screen's own controls and the friend offered after a stranger's help, the sweep of a cleared stage, the activity
	// hub and its daily, key and event levels, the main-character levels, the infinity tower, the fiend and where a forge
	// material drops.
	public class PveTests
	{
		static readonly Lazy<string> s_Log = new Lazy<string>(() => HostRun.Run("NewPlayer.txt", "Pve.txt"));

		// The fiend (fiend_unlock: stage 1-1) and the infinity tower (level 2) refuse the new player; stage 1-1 with the
		// stranger's helper: speed x2 then x3, pause (the battle stands), music and sound off, resume; the settlement; the
		// helper offered as a friend (push 2000), the request sent (1004).
		[Fact]
		public void BattleScreenControlsAndTheFriendOfferedAfterTheBattle()
		{
			HostRun.InOrder(s_Log.Value, "UIPopAutoAlphaText/msgTxt \"邪神关卡未解锁\"", "m_TxtMsg \"Unlocks at player level 2.\"",
				"send request 1014", "HUD/speedBtnText \"x1\"", "HUD/speedBtnText \"x3\"", "HUD/m_BtnMusic/targetOutline \"Music Off\"",
				"HUD/m_BtnSound/targetOutline \"Sound Off\"", "IsVictory?True", "receive response 2000", "UISendFriendRequestAfterBattle",
				"send request 1004", "receive response 1004");
		}

		// Stage 1-1, cleared, swept once from the map (1083): the round's gold and exp as the level table gives them; at the
		// end swept again as many rounds as the energy pays for, then refused for want of energy.
		[Fact]
		public void SweepOfAClearedStage()
		{
			HostRun.InOrder(s_Log.Value, "IsVictory?True", "send request 1083", "receive response 8", "receive response 1083",
				"UISweep/m_SweepItemLayout/T_3/m_TxtGold \"+200\"", "UISweep/m_SweepItemLayout/T_3/m_TxtExp \"+6\"", "send request 1093",
				"send request 1083", "receive response 1083", "UIAlertDialog/m_TxtMsg \"Not enough energy.\"");
		}

		// Stage 1-2, open but never cleared: its sweep (1083) is refused with the game's dialog, and the player's exp stays
		// as the sweep of 1-1 left it (no round pushed).
		[Fact]
		public void SweepOfAStageNotClearedIsRefused()
		{
			HostRun.InOrder(s_Log.Value, "UISweep/m_SweepItemLayout/T_3/m_TxtExp \"+6\"", "send request 1083", "HUDCityStateBar/m_TxtExp \"12\"",
				"UIMapFunction/detailLevelSerialText \"1-2\"", "UIAlertDialog/m_TxtMsg \"Clear this stage first.\"", "send request 1031");
		}
	
		// The activity hub (the Daily building), its daily levels: today's level fought (1031) to the settlement, whose +100
		// exp levels the player up; then Sunday's group, locked on the other days (the client's cond_weekday 7, by the game's
		// clock, which it logs each time the list opens), opened with its key (1124, its countdown shows); on a Sunday it is
		// today's and open.
		[Fact]
		public void DailyLevelsFromTheActivityHub()
		{
			string log = s_Log.Value;
			HostRun.InOrder(log, "UIActivity/itemParent/templateObj(Clone)", "send request 1031", "IsVictory?True", "UISettlement/expDelta \"+100\"",
				"UILevelUp/m_TxtNextLv \"Lv.2\"", "HUDCityStateBar/m_TxtLv \"2\"", "m_TxtName \"Sunday Trial\"");
			if (!OnSunday(log))
			{
				HostRun.InOrder(log, "HUDCityStateBar/m_TxtLv \"2\"", "send request 1124", "receive response 1124", "m_TxtUnlockTime \"00:");
			}
		}

		// The day by the game's clock, which it logs each time the daily list opens.
		static bool OnSunday(string log)
		{
			MatchCollection days = Regex.Matches(log, @"Error: (\d\S* \d+:\d\d:\d\d.*)\n(?=Create prefab:UI/DailyLevel/DailyGroupItem)");
			return DateTime.Parse(days[days.Count - 1].Groups[1].Value).DayOfWeek == DayOfWeek.Sunday;
		}

		// Sunday's group opened with its key (1124) has its row's three tries a day: each fight (1031) quit from the pause
		// menu uses one, and the group shows 0 left but stays open; a fourth fight is refused with the game's dialog and no
		// battle, and the group still shows 0. (On a Sunday the group is today's, and the client itself stops it at 0.)
		[Fact]
		public void DailyGroupPastItsTriesIsRefused()
		{
			string log = s_Log.Value;
			if (!OnSunday(log))
			{
				HostRun.InOrder(log, "receive response 1124", "send request 1031", "send request 1031", "send request 1031",
					"DailyGroupItem(Clone)/m_TxtSurplusNum \"0\"", "send request 1031", "receive response 1031\nCreate prefab:UI/UIAlertDialog",
					"UIAlertDialog/m_TxtMsg \"No tries left today.\"", "DailyGroupItem(Clone)/m_TxtSurplusNum \"0\"");
				Assert.DoesNotContain("m_TxtSurplusNum \"-1\"", log);
			}
		}

		// A daily fight uses one of its group's three tries a day: back from it, the group shows two left.
		[Fact]
		public void DailyFightUsesATry()
		{
			HostRun.InOrder(s_Log.Value, "send request 1031", "HUDCityStateBar/m_TxtLv \"2\"", "m_TxtName \"Weekday Trial\"",
				"DailyGroupItem(Clone)/m_TxtSurplusNum \"2\"");
		}

		// Sunday's group, opened with its key, expanded: a tap on today's group is ignored (one group opens at a time), and
		// the open group's level still goes to its own battle (311), not to today's (304). The host's blank list has cells
		// of no size, so its expand never ends there; here the cells get a size and the check runs on fresh copies of the
		// game's assemblies, as DungeonTests' shop check does.
		[Fact]
		public void DailyLevelOfTheOpenGroupAfterAnotherGroupIsTapped()
		{
			CampaignTests.OwnCopies.Call(typeof(PveTests), nameof(OpenGroupsLevel));
		}

		static void OpenGroupsLevel()
		{
			string root = Path.Combine(Path.GetTempPath(), "daily-" + Guid.NewGuid().ToString("N"));
			BattleTests.LayOut(root);
			GameApp.GetInstance().InitConfig();
			using (GameServer server = new GameServer(new PlayerState(new DataTables(Path.Combine(DataTests.Root(), "src", "Data")))))
			{
				GameData.GetInstance().Player = server.State.Player;
			}
			UIDailyLevel ui = Util3D.CreatePrefabGameObject("UI/DailyLevel/UIDailyLevel").GetComponent<UIDailyLevel>();
			ChildrenListLayoutGroup list = ((DailyScrollRect)typeof(UIDailyLevel).GetField("scrollRect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui)).content.GetComponent<ChildrenListLayoutGroup>();
			list.parentCellSize = list.childrenCellSize = new Vector2(100, 100);
			ui.ShowDailyGroups(new List<TXTFactory.TXTleveldaily> { LevelDailyReader.GetInstance().GetTable(304), LevelDailyReader.GetInstance().GetTable(311) }, 4);
			ui.SetLockNotTodayLevel(new List<PLevel> { new PLevel { groupId = 2, unlimitEndTime = TimeUtil.GetNetworkTime().AddHours(1) } });
			int picked = 0;
			ui.goDailyLevel = (index, rows) => picked = rows[index].id;
			foreach (int tapped in new[] { 1, 0, 2 })
			{
				ExecuteEvents.Execute(list.transform.GetChild(tapped).gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
				Engine.Frames(200);
			}
			Assert.Equal(311, picked);
			Directory.Delete(root, true);
		}

		// At level 2 the infinity tower's tutorial (its story, the Unlimit building); the tower (1006), its floor fought
		// (1048) to the settlement; five keys bought for 50 gems (1085), more refused while the keys are above the most.
		[Fact]
		public void InfinityTower()
		{
			HostRun.InOrder(s_Log.Value, "HUDCityStateBar/m_TxtLv \"2\"", "dialogStr Tower unlocked!", "send request 1006",
				"UIInfinity/battleBtn", "send request 1048", "receive response 8", "UISettlement/expDelta \"+5\"",
				"UIBuyInfinityKey/m_TxtCost/m_TxtLabel \"50\"",
				"send request 1085", "UIInfinity/keyTimes \"9\"", "UIAlertDialog/m_TxtMsg \"You already hold the most keys.\"");
		}

		// Back from its floor's battle the tower shows again, without an exception: its keys, and the vault of the floor
		// climbed (levelinfinity's type-2 row of that sequence) with its gold.
		[Fact]
		public void InfinityTowerShowsAgainAfterItsBattle()
		{
			HostRun.InOrder(s_Log.Value, "send request 1048", "receive response 8", "UIInfinity/keyTimes \"4\"", "UIInfinity/goldRoomPrizeTxt \"500\"");
			Assert.DoesNotContain("at UIInfinity.", s_Log.Value);
		}

		// Key levels from the hub: Treasure Hall opened with its key (1035), then fought (1032); event levels: the Festival
		// group's level fought (1033).
		[Fact]
		public void KeyAndEventLevels()
		{
			HostRun.InOrder(s_Log.Value, "levelNameTxt \"Treasure Hall\"", "send request 1035", "receive response 1035", "send request 1032",
				"receive response 8", "m_TxtName \"Festival\"", "send request 1033", "receive response 8");
		}

		// The Festival's group has its own three tries (the Weekday group shows two): each fight (1033) uses one; at 0 a
		// tap on the group shows the game's tip, and the Weekday group still shows two.
		[Fact]
		public void EventLevelUsesItsOwnGroupsTries()
		{
			HostRun.InOrder(s_Log.Value, "m_TxtName \"Weekday Trial\"", "DailyGroupItem(Clone)/m_TxtSurplusNum \"2\"",
				"ActivityLevelGroupItem(Clone)/m_TxtSurplusNum \"3\"", "send request 1033", "ActivityLevelGroupItem(Clone)/m_TxtSurplusNum \"2\"",
				"send request 1033", "send request 1033", "ActivityLevelGroupItem(Clone)/m_TxtSurplusNum \"0\"",
				"UIPopAutoAlphaText/msgTxt \"No tries left today.\"", "m_TxtName \"Weekday Trial\"", "DailyGroupItem(Clone)/m_TxtSurplusNum \"2\"");
		}
	
		// The fiend, open once stage 1-1 is cleared: its boss and skills (Fireball's text, its damage), its team put in the
		// formation, the battle (1097) to the settlement; a chest bought in its shop (1098); fought again and quit from the
		// pause menu.
		[Fact]
		public void FiendAndItsShop()
		{
			HostRun.InOrder(s_Log.Value, "UIFiend/fiendName \"Lv.1 Fiend Assault\"", "activeSkillDesc/ruleItemTempelate(Clone)/ruleTxt0 \"Fireball\"",
				"ruleTxt1 \"Hurls a fireball at an enemy for 120% magic damage.\"",
				"send request 1097", "receive response 8", "UISettlement/expDelta \"+8\"", "send request 1098", "receive response 1098",
				"send request 1097", "HUDCityStateBar/m_TxtLv");
		}

		// A second fiend chest, the Event Coin spent on the first, is refused (1098) with the game's dialog; the Exp Books
		// it also costs stay four.
		[Fact]
		public void FiendShopRefusesAChestWithoutItsItems()
		{
			HostRun.InOrder(s_Log.Value, "send request 1098", "receive response 1098", "send request 1098",
				"UIFiendShop/m_ItemLayout/templeteItem/NumValue \"<color=#FFFFFFFF>4</color>\"", "UIAlertDialog/m_TxtMsg \"Not enough items.\"");
		}

		// The event dungeon's first room (1118, 1119) gives two Event Coins, a new stack beside the spent one: the fiend's
		// shop shows 2, and a chest is paid from them (1098): 1 coin and 3 Exp Books left.
		[Fact]
		public void FiendShopIsPaidFromEveryStackOfItsCoin()
		{
			HostRun.InOrder(s_Log.Value, "UIAlertDialog/m_TxtMsg \"Not enough items.\"", "send request 1118", "send request 1119", "receive response 8",
				"m_IconScrollRect/NumValue \"<color=#FFFFFFFF>2</color>\"", "m_IconScrollRect/Name \"Event Coin\"",
				"templeteItem/NumValue \"<color=#FFFFFFFF>4</color>\"", "send request 1098", "receive response 1098",
				"m_IconScrollRect/NumValue \"<color=#FFFFFFFF>1</color>\"", "m_IconScrollRect/Name \"Event Coin\"",
				"templeteItem/NumValue \"<color=#FFFFFFFF>3</color>\"");
		}

		// Main-character levels from the hub: a group the player has no hero of is refused; the Knight's group, its level's
		// battle (1093) to the settlement; then the Mage's group, its own level (711) fought the same way, back on its
		// screen cleared (the battle button gone).
		[Fact]
		public void MainCharacterLevels()
		{
			HostRun.InOrder(s_Log.Value, "UIMainCharacterChoose/mainCharacterChooseList0", "UIAlertDialog/m_TxtMsg \"You have no hero of this group yet.\"",
				"UIMainCharacterLevel", "send request 1093", "receive response 8", "UISettlement/expDelta \"+6\"",
				"UIMainCharacterLevel/levelsObj0/levelName \"Fire Trial\"", "levelID:711", "send request 1093", "IsVictory?True",
				"receive response 8", "UISettlement/expDelta \"+6\"", "levelName \"Fire Trial\"",
				"UIMainCharacterLevel/bgTransform/m_BtnEsc [button]\nUIRoot/UIs/UIMainCharacterLevel/rewardPanelCancelBtn");
		}
	
		// Where a forge material drops: the smithy's Bronze Sword needs Potions; of the stages they drop on, 1-3 is refused
		// (not open yet) and 1-1 is swept from there (1083), then fought (1014) by hand to the settlement, which goes back to
		// the smithy.
		[Fact]
		public void WhereAForgeMaterialDrops()
		{
			HostRun.InOrder(s_Log.Value, "UISmithy/m_EquipmentDetails/m_EquipmentName/m_TxtEName \"Bronze Sword\"",
				"UISearchMaterial/InstanceLayout/Content/T_2/m_TxtId \"1-1-3\"", "UIAlertDialog/m_TxtMsg \"This stage is not unlocked yet.\"",
				"UIInstanceItems/m_BtnRaid", "send request 1083", "receive response 1083",
				"UISweep/m_SweepItemLayout/T_3/m_TxtGold \"+200\"", "send request 1014", "HUD/TopTurnLabel \"Turn 1/30\"", "IsVictory?True",
				"receive response 8", "UISettlement/expDelta \"+6\"", "Create prefab:UI/Smithy/UISmithy",
				"UISmithy/m_EquipmentDetails/m_EquipmentName/m_TxtEName \"Bronze Sword\"");
		}
	}
}
