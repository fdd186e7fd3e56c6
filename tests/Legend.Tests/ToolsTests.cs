using System;
using Xunit;

namespace Legend.Tests
{
	// The developer tools and test scenes, each loaded by the host as its scene with its game script:
	// Tools.txt after the host's boot.
	public class ToolsTests
	{
		static readonly Lazy<string> s_Scenes = new Lazy<string>(() => HostRun.Run("Tools.txt"));
		static readonly Lazy<string> s_Game = new Lazy<string>(() => HostRun.Run("NewPlayer.txt", "ToolsGame.txt"));

		// OutLog writes the bench's refused battle count (an exception) to its file.
		[Fact]
		public void OutLogWritesAnExceptionToItsFile()
		{
			HostRun.InOrder(s_Scenes.Value, "Exception: FormatException: The input string 'three'", "\nFormatException: The input string 'three'");
		}

		// The version and frame rate in the running game; BattleTestScript's buttons close the top screen (the player
		// panel) and start a battle; the overlay shows a hit's breakdown, the fighters' stats and another action's hit.
		[Fact]
		public void BattleToolsCloseTheTopScreenFightAndBreakDownHits()
		{
			HostRun.InOrder(s_Game.Value, "LegendRoot/m_TxtUdid \"V1.02\"", "LegendRoot/m_TxtFPS \"FPS:30", "[gui button] \"战斗\"",
				"UIRoot/UIs/UIQuest", "inBAttleController bType:1", "LegendRoot/debugInfoText0 \"第1个目标", "是否命中True",
				"LegendRoot/textArray0 \"Paladin EARTH", "攻 120", "LegendRoot/textArray6 \"Slime WATER", "arDropDown select 1",
				"IsVictory?True");
		}

		// The battle test bench: slots set (LocalTestApp's TestCharacters), a preset saved, the empty preset refused, the
		// saved one loaded back; three headless battles each with its winner in the day's log; infinity level 501 fought
		// and back to the bench.
		[Fact]
		public void BenchSetsSlotsSavesLoadsAndRunsBattles()
		{
			HostRun.InOrder(s_Scenes.Value, "Error: 无路径！", "Char0/charDropDown/m_CaptionText \"Mage 3星\"", "Error: 载入路径：", "Char0/charDropDown/m_CaptionText \"Knight 3星\"",
				"Error: 第3战结束", "logicProgressBarText \"3/3\"", "第1战", "角色名字:Slime", "是否胜利：True", "第2战", "是否胜利：True",
				"第3战", "是否胜利：True", "infinityLevelTempelate(Clone) [tap] \"501 Endless 1\"", "IsVictory?True", "HUD/TopTurnLabel",
				"BattleTestConfigUIScript/startLogicBtn", "Char0/charDropDown/m_CaptionText \"Knight 3星\"");
		}

		// The bench's first boss group lists the fiend levels 71001-71100; 71002 is fought (its wave's Goblins) and won.
		[Fact]
		public void BenchFightsAFiendLevel()
		{
			HostRun.InOrder(s_Scenes.Value, "fiendLevelTempelate(Clone) [tap] \"71001 Fiend Assault\"", "[tap] \"71100 Fiend Assault\"",
				"Create prefab:Char/35", "Goblin 施放技能", "IsVictory?True", "BattleTestConfigUIScript/fiendBtn");
		}

		// The random-team bench: two runs, each with its seed and twelve fighters drawn from the table in the day's file.
		[Fact]
		public void RandomTeamBenchWritesEachRunsSeedAndTeams()
		{
			string run = s_Scenes.Value.Substring(s_Scenes.Value.LastIndexOf("第2战randomSeed:"));
			Assert.Equal(12, System.Text.RegularExpressions.Regex.Matches(run, "characterType:").Count);
			HostRun.InOrder(s_Scenes.Value, "Error: 第1战结束", "Error: 第2战结束", "Error: Over!!!", "第1战randomSeed:", "第2战randomSeed:", "lv:40");
		}

		// The character viewer steps to the next character, plays its first skill, picks one from its list and steps back.
		[Fact]
		public void CharacterViewerStepsThroughCharactersAndPlaysASkill()
		{
			HostRun.InOrder(s_Scenes.Value, "skillBtn0 [tap] \"Slash\"", "CharacterCollectionsSceneScript/info \"Knight", "Create prefab:Char/2",
				"skillBtn0 [tap] \"Fireball\"", "CharacterCollectionsSceneScript/info \"Mage", "skillBtn1", "attack01", "value:4",
				"Create prefab:Char/3", "skillBtn0 [tap] \"Heal\"", "CharacterCollectionsSceneScript/info \"Priest");
		}

		// The fountain's animation scene makes the twenty water effects it reuses.
		[Fact]
		public void TreviSceneMakesItsWaterEffects()
		{
			Assert.Equal(20, System.Text.RegularExpressions.Regex.Matches(s_Scenes.Value, "Create prefab:VFX_effect/shengshui_shui").Count);
		}

		// The chat test scene logs in, sends two lines and polls them back over HTTP through the proxy setting.
		[Fact]
		public void ChatSceneLogsInSendsAndPolls()
		{
			HostRun.InOrder(s_Scenes.Value, "ChatUI/loginBtn [button]", "connection succ", "LoginResp ProtocolCode: False: 2000",
				"SendResp ProtocolCode: False: 2001", "SendResp ProtocolCode: False: 2001", "playerId = 1001", "playerId = 1001",
				"GetMsgResp ProtocolCode: False: 2002", "templateText(Clone) \"hello\"", "templateText(Clone) \"second\"");
		}

		// The SDK samples: both login samples get the sign-in stand-in's account, the complete one and the server-list
		// sample the server-list stand-in's server; the IAP demo logs in, lists the products and both purchases are refused.
		[Fact]
		public void SdkSamplesSignInListServersAndTheStoreRefusesPurchases()
		{
			HostRun.InOrder(s_Scenes.Value, "============== signature ", "============== id 10001", "============== json {\"id\":\"10001\"",
				"StartServerList", "gameAddress 127.0.0.1:", "gameAddress 127.0.0.1:",
				"[gui button] \"Login iap-test 8089\"", "iapServerAddress: 203.0.113.10:8089", "[gui button] \"Store\"",
				"[gui button] \"30 IAP\\nD30.00\"", "FrCreateOrder", "Purchase Fail! Error: 5", "FrCreateOrder", "Purchase Fail! Error: 5",
				"[gui button] \"Store\"");
		}
	}
}
