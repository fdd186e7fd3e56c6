using System;
using System.IO;
using System.Text.RegularExpressions;
using com.tellaren.legend.net.protocol;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Legend.Tests
{
	public class RewardsTests
	{
		// One host run for the group (examples/Host/Rewards.txt after NewPlayer.txt): rewards, mail, friends,
		// announcements, help and info pop-ups from the city, each job checked on its output.
		static readonly Lazy<string> s_Log = new Lazy<string>(() => HostRun.Run("NewPlayer.txt", "Rewards.txt"));

		// The login chain's quest screen (dailies refreshed, signed in); the tutorial's two summons finished a daily,
		// a weekly and an achievement quest, each claimed (the claimed daily leaves the top of its list); from the HUD's
		// button, the daily quest's link opens the summon screen.
		[Fact]
		public void QuestsAreClaimedAndTheLinkOpensTheFeature()
		{
			HostRun.InOrder(s_Log.Value, "send request 1113", "send request 1030", "m_GoPnlDailyQuest/m_Layout/Viewport/Content/T_1/m_QuestName \"Daily Summon\"",
				"m_QuestCount \"2\"", "send request 1064", "receive response 1064", "Content/T_1/m_QuestName \"Daily Battle\"",
				"Content/T_2/m_QuestName \"Daily Summon\"", "send request 1112", "receive response 1112",
				"send request 1047", "receive response 1047", "Create prefab:UI/Quest/UIQuest", "send request 1113", "UIRoot/UIs/UIGacha/m_BtnEsc");
		}

		// The daily level won (1031, the battle server's word) finished "Daily Battle" (1/1); from the HUD's quest
		// button it is claimed (1064): the player panel's gold and gems before and after, its 100 and 5 more.
		[Fact]
		public void BattleQuestIsClaimed()
		{
			HostRun.InOrder(s_Log.Value, "send request 1031", "IsVictory?True", "UIPlayerInfo/m_TxtPlayerGold \"16600\"",
				"UIPlayerInfo/m_TxtPlayerDiamond \"200\"", "T_1/m_QuestName \"Daily Battle\"", "T_1/m_QuestCount \"1\"", "send request 1064",
				"receive response 1064", "UIPlayerInfo/m_TxtPlayerGold \"16700\"", "UIPlayerInfo/m_TxtPlayerDiamond \"205\"");
		}

		// The daily sign-in (1030, in the login chain) gives its gift's two Potions too: the item bag holds 11, a new
		// player's 5, the sign-in's 2, the starter task's and the level reward's one each, the Starter Pack mail's 2.
		[Fact]
		public void SignInGivesItsGiftsItems()
		{
			HostRun.InOrder(s_Log.Value, "receive response 1030", "UIBag/comItemDetails/m_ItemName/m_TxtEName \"Potion\"",
				"UIBag/comItemDetails/m_TxtCount \"11\"");
		}

		// The sign-in (1030, in the login chain) plays day 1's check, then its gift's dialog opens: 1000 gold and two
		// Potions; its OK closes it (the player panel opens with no dialog left).
		[Fact]
		public void SignInShowsItsGiftAndOkClosesIt()
		{
			HostRun.InOrder(s_Log.Value, "receive response 1030", "UIIconAlertDialog/m_LayoutGroup/m_IconScrollRect/NumValue \"<color=#FFFFFFFF>1000</color>\"",
				"UIIconAlertDialog/m_LayoutGroup/templeteItem/NumValue \"<color=#FFFFFFFF>2</color>\"", "UIIconAlertDialog/m_LayoutGroup/templeteItem/Name \"Potion\"",
				"UIIconAlertDialog/m_BtnPositive [button]", "Create prefab:UI/System/UIPlayerInfo");
			int panel = s_Log.Value.IndexOf("Create prefab:UI/System/UIPlayerInfo", s_Log.Value.IndexOf("receive response 1030"));
			Assert.DoesNotContain("UIIconAlertDialog", s_Log.Value.Substring(panel, s_Log.Value.IndexOf("Shop [tap]", panel) - panel));
		}

		// The starter task finished by the summons is claimed; the overall task counts it, and only it. Each claim's
		// animation runs to its end, on a list shorter than the screen too.
		[Fact]
		public void StarterTaskIsClaimed()
		{
			HostRun.InOrder(s_Log.Value, "UIStartTask/m_LayoutGroup/m_Layout/Content/T_1/m_QuestName \"Day 1 Summon（2/2）\"", "send request 1099",
				"receive response 1099", "UIStartTask/m_IconFinalStartTask/m_QuestName \"All tasks（1/4）\"");
			Assert.DoesNotContain("at UIQuestBase", s_Log.Value);
		}

		// A quest icon shown on a view that holds no quest row (no ComQuest) skips the row's setup instead of throwing.
		// The game keeps its state in statics, so the check runs on fresh copies of its assemblies, as CampaignTests' does.
		[Fact]
		public void QuestIconSkipsAViewWithoutAQuestRow()
		{
			CampaignTests.OwnCopies.Call(typeof(RewardsTests), nameof(IconOnAPlainView));
		}

		static void IconOnAPlainView()
		{
			string root = Path.Combine(Path.GetTempPath(), "quest-" + Guid.NewGuid().ToString("N"));
			BattleTests.LayOut(root);
			GameApp.GetInstance().InitConfig();
			ComIcon view = new GameObject("QuestIcon").AddComponent<ComIcon>();
			IconView icon = LegendQuestIcon.Create(new WeeklyTaskData(new PWeeklyTask { did = 2 }));
			icon.SetupComIcon(view);
			Assert.Same(view, icon.comIcon);
			Directory.Delete(root, true);
		}

		// A claim of "Buy gold" before any gold exchange is refused, and so is one of day 2's tasks on day 1: the game's
		// dialog says so, and the overall task counts neither.
		[Fact]
		public void UnfinishedStarterTaskIsRefused()
		{
			HostRun.InOrder(s_Log.Value, "T_2/m_QuestName \"Day 1（0/1）\"", "T_2/m_QuestDesc \"Buy gold\"", "send request 1099", "receive response 1099",
				"All tasks（0/4）", "UIAlertDialog/m_TxtMsg \"Finish this task first.\"", "T_2/m_QuestDesc \"Summon ten times\"", "send request 1099",
				"receive response 1099", "All tasks（1/4）", "UIAlertDialog/m_TxtMsg \"This task opens on a later day.\"");
		}

		// The gold exchange (1091) from "Buy gold"'s link counts it (1/1); its claim (1099) gives its 10 gems (the player
		// panel's 145, then 155) and the overall task counts it.
		[Fact]
		public void BuyGoldTaskIsCountedAndClaimed()
		{
			HostRun.InOrder(s_Log.Value, "send request 1091", "receive response 1091", "UIPlayerInfo/m_TxtPlayerDiamond \"145\"",
				"T_1/m_QuestName \"Day 1（1/1）\"", "T_1/m_QuestDesc \"Buy gold\"", "send request 1099", "receive response 1099",
				"UIStartTask/m_IconFinalStartTask/m_QuestName \"All tasks（2/4）\"", "UIPlayerInfo/m_TxtPlayerDiamond \"155\"");
		}

		// The login chain claimed day 1 (day 1's check, then its gift's dialog: 500 gold); the player panel's 7-day
		// button opens the panel again, which sends no second claim the same day.
		[Fact]
		public void SevenDayRewardIsClaimedOnceADay()
		{
			HostRun.InOrder(s_Log.Value, "send request 1071", "receive response 1071",
				"UIIconAlertDialog/m_LayoutGroup/m_IconScrollRect/NumValue \"<color=#FFFFFFFF>500</color>\"", "send request 1131", "Create prefab:UI/Shop/UI7Days",
				"UIRoot/UIs/UI7Days/m_BtnEsc");
			Assert.Single(Regex.Matches(s_Log.Value, "send request 1071\n"));
		}

		// Level 1's growth reward is claimed and shows as taken; spend and purchase: each tab's reachable
		// milestone is claimed; the gold the rewards gave shows on the player panel.
		[Fact]
		public void LevelAndMilestoneRewardsAreClaimed()
		{
			HostRun.InOrder(s_Log.Value, "UILevelReward/m_Layout/Viewport/Content/T_2/titleTxt \"Level 1\"", "send request 1070", "receive response 1070",
				"UILevelReward/m_LayoutGroup/m_Layout/Viewport/Content/T_2/receiveBtnGroup/receiveBtn [button] \"Claimed\"",
				"send request 1132", "receive response 1132", "send request 1131", "receive response 1131",
				"UIRechargeReward/m_LayoutGroup/m_Layout/Viewport/Content/T_2/receiveBtnGroup/receiveBtn [button] \"Claimed\"", "UIPlayerInfo/m_TxtPlayerGold \"14800\"");
		}

		// The mailbox lists the server's mails; one claimed (its gold, push 3), one read, the rest read at once.
		[Fact]
		public void MailIsClaimedAndRead()
		{
			HostRun.InOrder(s_Log.Value, "send request 1003", "Content/T_1/m_TxtTitleName \"Supplies\"", "send request 1005", "receive response 3",
				"receive response 1005", "UIMailGetDialog/mailGetInfoParent/mailGetInfoTemp(Clone)/Child1 \"500\"", "send request 1005",
				"receive response 1005", "Content/T_1/m_TxtTitleName \"Starter Pack\"", "send request 1005", "receive response 1005");
		}

		// A search for a name nobody has is refused with the server's code; the game shows its text, the search stays.
		[Fact]
		public void UnknownNameIsRefused()
		{
			HostRun.InOrder(s_Log.Value, "send request 1079", "UISearchFriend/m_IFName input \"Nobody\"", "UIAlertDialog/m_TxtMsg \"No player has that name.\"");
		}

		// The mailbox's items entry lists the mail whose first gift is an item, and only it.
		[Fact]
		public void MailIsListedUnderItsKind()
		{
			Assert.Matches("Content/T_1/m_TxtTitleName \"Starter Pack\"\n(?:(?!.*m_TxtTitleName).*\n)*UIRoot/UIs/UIMailBox/mailClassify select 3\n", s_Log.Value);
		}

		// An empty search refused; the other player found and asked; its answer (push 11) makes a friend; a mail
		// sent, the friend deleted; its request (push 4) agreed; its deletion (push 5); a second request rejected.
		[Fact]
		public void FriendsAreFoundAskedAgreedAndDeleted()
		{
			HostRun.InOrder(s_Log.Value, "send request 1006", "UIAlertDialog/m_TxtMsg \"Enter a player name.\"", "send request 1079", "UISearchFriendResult/",
				"send request 1004", "receive response 11", "send request 1006", "m_FriendTxt \"1/30\"", "send request 1082", "send request 1007",
				"m_FriendTxt \"0/30\"", "receive response 4", "send request 1080", "m_FriendTxt \"1/30\"", "receive response 5", "m_FriendTxt \"0/30\"",
				"receive response 4", "send request 1081");
		}

		// The announcement list (1065) and an announcement; the login banner (1109) whose link opens the
		// announcement; the rolling message (push 2).
		[Fact]
		public void AnnouncementsBannerAndRollingMessageShow()
		{
			HostRun.InOrder(s_Log.Value, "send request 1065", "UIAnnouncementList/m_AnnouncementLayout/Content/T_1/m_TxtName \"Welcome to Legend\"",
				"UIAnnouncement/m_RichTxtTitle/Text \"Welcome to Legend\"", "send request 1109", "UIBanner/m_ComBanner/m_BannerLayout/Content/T_1",
				"UIAnnouncement/m_RichTxtTitle/Text \"Welcome to Legend\"", "receive response 2", "RollingMsg/m_TxtMsg \"Maintenance tonight at 2:00\"");
		}

		// The player panel's help, FAQ, rules and handbook (all heroes, then the fire ones: the
		// first shown is no longer the earth Knight); push 12; the formation screen's element chart.
		[Fact]
		public void HelpAndHandbookOpenFromThePlayerPanel()
		{
			HostRun.InOrder(s_Log.Value, "UIHelp/m_CategoryLayoutGroup/T_3/m_TxtTitle \"Battle\"", "UIFAQ/m_ContentLayoutGroup/Viewport/Content/T_1/m_TxtTitle \"Saving\"",
				"UIRule/m_ContentLayout/T_3/m_TxtTitle \"Terms\"", "UIHandbook/m_ComBookPage/m_TxtCharName \"Knight\"",
				"UIHandbook/m_ComBookPage/m_TxtCharName \"Mage\"", "UIHandbook/m_TglTypeFireGroup/m_TglTypeFire [x]",
				"receive response 12", "Create prefab:UI/Formation/UIElementIntroPanel");
		}

		// The text help pages of the activity hub, the event dungeon's panel, start screen and floor; the help with
		// images of the daily levels (pages turned), then at level 2 (a daily level's exp) of the Arena and the infinity
		// tower, and the tower's text page.
		[Fact]
		public void HelpPagesOpenWhereTheGameOpensThem()
		{
			HostRun.InOrder(s_Log.Value, "UIHelpPage/m_UIText \"Daily levels", "UIHelpPage/m_UIText \"The event dungeon", "UIHelpPage/m_UIText \"Choose your team",
				"send request 1118", "UIHelpPage/m_UIText \"The event dungeon", "Create prefab:UI/Help/1 ", "m_PointLayout/itemParent/T_3 [x]", "send request 1031",
				"Create prefab:UI/Help/4 ", "m_PointLayout/itemParent/T_2 [x]", "Create prefab:UI/Help/11 ", "m_PointLayout/itemParent/T_2 [x]",
				"UIHelpPage/m_UIText \"Climb the tower", "m_TxtLv \"2\"");
		}

		// The activity hub's "?" of the main-character levels and of the event levels show their text.
		[Fact]
		public void ActivityHubHelpPagesShowTheirText()
		{
			HostRun.InOrder(s_Log.Value, "UIHelpPage/m_UIText \"Main-character levels", "UIHelpPage/m_UIText \"Event levels");
		}

		// Long presses: a reward item's tips; the friend's hero, asked of the server (1089), and its skill; a gear's
		// tips; the player's own hero (nothing asked) and its passive skill.
		[Fact]
		public void LongPressesShowInfoPopUps()
		{
			HostRun.InOrder(s_Log.Value, "UITipsItem/m_TxtItemName \"Potion\"", "send request 1089", "receive response 1089",
				"UITipsCharacter/m_TxtCharName \"Archer\"", "UITipsActiveSkill/m_ComActiveSkill/m_TxtName \"Arrow\"",
				"UITipsEquipment/m_DetailsItem/m_EquipmentName/m_TxtEName \"Bronze Sword\"", "UITipsCharacter/m_TxtCharName \"Knight\"",
				"UITipsPassiveSkill/m_TxtName \"Iron Will\"");
		}

		// A tap icon held past its delay, then lifted (the event system calls OnPointerUp before OnPointerClick): the long
		// press starts and the tap does not fire; a short tap fires it. Run in its own copies of the game's assemblies
		// (CampaignTests.OwnCopies), as the engine keeps its state in statics.
		[Fact]
		public void LongPressOnATapIconDoesNotTap()
		{
			Assert.Equal("long 1, taps 0, taps 1", CampaignTests.OwnCopies.Call(typeof(RewardsTests), nameof(PressThenTap)));
		}

		static string PressThenTap()
		{
			string root = Path.Combine(Path.GetTempPath(), "tap-" + Guid.NewGuid().ToString("N"));
			Engine.Init(Path.Combine(root, "data"), Path.Combine(root, "persistent"));
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			GameObject icon = new GameObject("icon");
			ComTapObject touch = ComTapObject.SetupTouch(icon, false);
			int longs = 0, taps = 0;
			touch.onLongTouchStart = go => longs++;
			touch.onTap = go => taps++;
			Engine.Frame();
			string seen = string.Empty;
			foreach (int held in new[] { (int)Math.Ceiling(1f / Engine.StepSeconds), 1 })
			{
				ExecuteEvents.Execute(icon, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
				Engine.Frames(held);
				ExecuteEvents.Execute(icon, new PointerEventData(EventSystem.current), ExecuteEvents.pointerUpHandler);
				ExecuteEvents.Execute(icon, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
				seen += (seen.Length == 0 ? "long " + longs + ", " : ", ") + "taps " + taps;
			}
			Directory.Delete(root, true);
			return seen;
		}
	}
}
