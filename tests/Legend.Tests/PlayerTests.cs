using System;
using System.IO;
using Xunit;

namespace Legend.Tests
{
	// The player panel's settings, a lost connection and the resumed battle, back to the title and the data reset, as
	// a player runs them: one host run of NewPlayer.txt and Player.txt (examples/Host), then the new player's start and
	// PlayerAfterReset.txt, in a run folder that a second run (NewPlayer.txt and PlayerRestart.txt) reuses, as a
	// restarted game keeps its saved files.
	public class PlayerTests
	{
		static readonly string s_RunDir = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
		static readonly Lazy<string> s_Log = new Lazy<string>(() => HostRun.RunIn(s_RunDir, "NewPlayer.txt", "Player.txt", "NewPlayer.txt", "PlayerAfterReset.txt"));
		static readonly Lazy<string> s_Restarted = new Lazy<string>(() => s_Log.Value + HostRun.RunIn(s_RunDir, "NewPlayer.txt", "PlayerRestart.txt"));

		/// <summary>The log from the first step on (the panel's part, after the new player's start).</summary>
		static string From(string log, string step)
		{
			int at = log.IndexOf(step);
			Assert.True(at >= 0, "missing: " + step);
			return log.Substring(at);
		}

		// OK with the name empty keeps the dialog open and sends nothing; the typed name goes (1002) and shows on
		// the HUD and the panel.
		[Fact]
		public void RenameRefusesAnEmptyNameAndShowsTheNewOne()
		{
			string log = From(s_Log.Value, "Create prefab:UI/System/UIChangeNameDialog");
			HostRun.InOrder(log, "UIChangeNameDialog/m_IFName input \"\"", "send request 1002", "receive response 1002",
				"HUDCityStateBar/m_TxtNickName \"Merlin\"", "UIPlayerInfo/m_TxtPlayerName \"Merlin\"");
			Assert.DoesNotContain("send request 1002", log.Substring(0, log.IndexOf("UIChangeNameDialog/m_IFName input \"\"")));
		}

		// Two characters set as the support hero in turn (1115), each named by the game's dialog.
		[Fact]
		public void SupportHeroIsSetTwice()
		{
			HostRun.InOrder(s_Log.Value, "UIChangeVolunteerDialog/newCharName \"Mage\"", "send request 1115", "receive response 1115",
				"UIChangeVolunteerDialog/newCharName \"Priest\"", "send request 1115", "receive response 1115");
		}

		// Energy push and power saving on; closing the panel sends the setting (1116); the panel again shows both.
		[Fact]
		public void PushAndPowerSavingAreKept()
		{
			HostRun.InOrder(From(s_Log.Value, "UIDataTransformSetFinish/m_TxtPwd"), "send request 1116", "receive response 1116",
				"m_PanelPush/m_BtnDisableEnergy [button]", "m_PanelPush/m_BtnEnableSavePower [button]");
		}

		// The sliders move the volumes, restore sets the defaults, and the last ones are there after a restart.
		[Fact]
		public void AudioSlidersRestoreAndKeepTheirValuesAcrossARestart()
		{
			string log = s_Restarted.Value;
			HostRun.InOrder(log, "m_TxtBGM \"20%\"", "m_TxtSE \"90%\"", "m_TxtVoice \"10%\"", "m_TxtBGM \"60%\"", "m_TxtSE \"70%\"", "m_TxtVoice \"70%\"");
			HostRun.InOrder(From(log.Substring(s_Log.Value.Length), "finish StoryTutorialEnd"), "m_TxtBGM \"30%\"", "m_TxtSE \"0%\"", "m_TxtVoice \"50%\"");
		}

		// The memory's main-quest set lists the tutorial stories; one replayed in the story box after the
		// game's query; stage 1's set lists chapter 1's level stories.
		[Fact]
		public void StoryMemoryReplaysAStory()
		{
			HostRun.InOrder(From(s_Log.Value, "receive response 1115"), "Viewport/Content/T_2/m_TxtName \"          2 . Prologue, part 2\"",
				"UIAlertDialog/m_TxtMsg \"Watch this story again?\"", "Create prefab:UI/BattleUI/UIStory", "UIStory/m_TxtDialog \"There it is!\"",
				"Viewport/Content/T_1/m_TxtName \"1 - 4          Forest Edge\"");
		}

		// A wrong UID refused by the dialog's own check, no password refused by the stand-in (902), then the
		// password set (HTTP InitPassword) and shown.
		[Fact]
		public void DataTransferPasswordIsSet()
		{
			HostRun.InOrder(s_Log.Value, "Create prefab:UI/System/UIDataTransformSetting", "UIDataTransformSetting/m_TxtUIDWrong \"UID WRONG\"",
				"UIAlertDialog/m_TxtMsg \"Enter a password.\"", "Create prefab:UI/System/UIDataTransformSetFinish", "UIDataTransformSetFinish/m_TxtUID \"0102030405060708090a0b0c0d0e0f10\"",
				"UIDataTransformSetFinish/m_TxtPwd \"secret1\"");
		}

		// The connection closed mid-battle after an order by input, the close dialog, in again (1012); 1084
		// answered valid, the resume dialog; resumed from the saved orders (the order replayed, the enemy's HP as it was)
		// to the result; a second battle left the same way, its record dropped.
		[Fact]
		public void LostConnectionMidBattleAndTheBattleResumed()
		{
			string log = From(s_Log.Value, "send request 1014");
			HostRun.InOrder(log, "receive event CLOSE_CAUSE_CLOSED", "UIAlertDialog/m_TxtMsg \"The connection to the server was closed.\"", "Create prefab:UI/Login/UIUpdateResource",
				"send request 1012", "send request 1084",
				"receive response 1084", "UIAlertDialog/m_TxtMsg \"Resume the unfinished battle?\"", "getorders index:", "now turn orders num:1",
				"HPBar(Clone)/HPText \"178\"", "IsVictory?True",
				"Create prefab:UI/Settlement/UISettlement", "send request 1014", "receive event CLOSE_CAUSE_CLOSED", "send request 1012",
				"send request 1084", "UIAlertDialog/m_TxtMsg \"Resume the unfinished battle?\"");
			string declined = From(log, "send request 1011\n");
			declined = From(declined.Substring(1), "send request 1084");
			Assert.DoesNotContain("getorders index:", declined.Substring(0, declined.IndexOf("send request 1110")));
		}

		// After the data reset, the new player's first battle cut off the same way is answered unfinished
		// (1084) and resumed.
		[Fact]
		public void ABattleCutOffAfterTheDataResetIsResumed()
		{
			HostRun.InOrder(From(From(s_Log.Value, "send request 1110"), "finish StoryTutorialEnd"), "send request 1014", "receive event CLOSE_CAUSE_CLOSED",
				"send request 1084", "UIAlertDialog/m_TxtMsg \"Resume the unfinished battle?\"", "getorders index:");
		}

		// Log out to the start screens and in again; the data reset (refused until ticked) back to a new
		// player's name screen.
		[Fact]
		public void BackToTitleAndDataReset()
		{
			string log = From(From(s_Log.Value, "UIAlertDialog/m_BtnNegative"), "Create prefab:UI/System/UIPlayerInfo");
			HostRun.InOrder(log, "Create prefab:UI/Login/UIUpdateResource", "send request 1012", "HUDCityStateBar/m_TxtNickName \"Merlin\"",
				"Create prefab:UI/System/UIDataReset", "UIDataReset/m_Tick [ ]", "send request 1110", "receive response 1110", "send request 1012", "UICreatName/m_IFName input \"\"");
		}
	}
}
