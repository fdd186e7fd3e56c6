using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using com.tellaren.legend.net.protocol;
using Libra.Unity;
using Servers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Legend.Tests
{
	[Collection("Engine")]
	public class CampaignTests
	{
		// A campaign stage as the player fights it, through the game as the host runs it: boot with the stand-ins
		// (an account past the tutorials, whose battles are chapter 1's first three levels, and levels 4 and 5, with a
		// team of three, set on the server stand-in), sign in to the city; the map building, the first region ("Teach"),
		// chapter 1, the stage, its battle button, the helper list (1015), the formation screen's battle button (1014);
		// one skill ordered by input, then auto battle; the battle check (2933); frames until the settlement screen shows
		// the result the game computed, and its button back to the map. Stage 1-4 (level 4) is won with the server's helper
		// picked, who fights in the battle; on stage 1-6 (level 6), the helper skipped, a level-60 dragon waits in the second
		// wave, and the settlement takes the defeat path.
		// The game keeps its state in statics (as do the other tests), so the run gets fresh copies of the game's
		// assemblies in a load context of its own, as a process of its own would.
		[Fact]
		public void StagesEndOnTheSettlementScreenWithTheGamesResult()
		{
			OwnCopies.Call(typeof(CampaignTests), nameof(Run));
		}

		internal sealed class OwnCopies : AssemblyLoadContext
		{
			readonly string m_Dir;

			public OwnCopies(string dir) : base("campaign")
			{
				m_Dir = dir;
			}

			protected override Assembly Load(AssemblyName name)
			{
				string path = Path.Combine(m_Dir, name.Name + ".dll");
				return name.Name.StartsWith("xunit") || name.Name.StartsWith("Microsoft.") || !File.Exists(path) ? null : LoadFromAssemblyPath(path);
			}

			/// <summary>Calls the test class's static method in fresh copies of the assemblies; what it throws, the test throws.</summary>
			internal static object Call(Type testClass, string method)
			{
				Assembly own = new OwnCopies(Path.GetDirectoryName(testClass.Assembly.Location)).LoadFromAssemblyPath(testClass.Assembly.Location);
				try
				{
					return own.GetType(testClass.FullName).GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
			}
		}

		static void Run()
		{
			string runDir = Path.Combine(Path.GetTempPath(), "campaign-" + Guid.NewGuid().ToString("N"));
			StandInServers servers = Program.Boot(runDir);
			PPlayer account = servers.GameServer.State.Player;
			account.name = "Arthur";
			account.initCharacterId = 2;
			account.lifetime |= 1L;
			for (int i = 0; i < account.tutorial.Length; i++)
			{
				account.tutorial[i] = -1;
			}
			PBattleFormation team = account.playerFight.battleFormation[0];
			team.leader = team.member0 = account.character[0].id;
			team.member1 = account.character[1].id;
			team.member2 = account.character[2].id;
			foreach (int passed in new[] { 1, 2, 3, 4, 5 })
			{
				account.playerFight.levelsHistory[passed] = new PLevelPass { levelID = passed };
			}
			foreach (string command in new[] { "seconds 10", "toggle m_Tick", "click m_BtnStart", "seconds 25",
				"click UI7Days/m_BtnEsc", "seconds 2", "click UIQuest/m_BtnEsc", "seconds 2",
				"click UIAnnouncementList/m_BtnEsc", "seconds 2", "click UIBanner/m_BtnEsc", "seconds 2",
				"tap MainTask", "seconds 10", "tap Regions/Teach", "seconds 5" })
			{
				Program.Command(command);
			}
			Assert.Equal("Arthur", GameData.GetInstance().Player.name);

			Assert.Equal("Victory", Fight(4, 3, true));
			Assert.Equal("Defeat", Fight(6, 5, false));
			servers.Dispose();
		}

		static string Fight(int levelId, int stage, bool withHelper)
		{
			UISettlement[] earlier = UnityEngine.Object.FindObjectsOfType<UISettlement>();
			foreach (string command in new[] { "click C1Grass_0", "seconds 3", "click Content/DetailLevel" + stage, "seconds 3",
				"click DetailLevelPanel/battleBtn", "seconds 5", withHelper ? "click ListView/Viewport/Content/T_1" : "click UISixMan/skipBtn", "seconds 5",
				"click UIFormationCompiled/Mask/BG/BG/BattleBtn", "seconds 10" })
			{
				Program.Command(command);
			}
			Assert.Equal(levelId, BattleOriginalInfo.GetInstance().LevelID);
			if (Program.Screen().Contains("UIStory/m_BtnSkip"))
			{
				Program.Command("click UIStory/m_BtnSkip");
				Program.Command("seconds 5");
			}
			Assert.Contains("Turn 1/", Program.Screen());

			if (withHelper)
			{
				PCharacter helper = GameData.GetInstance().SixManList.Single();
				Assert.Contains(SceneManager3D.GetInstance().battleManager.GetCharacterList(), c => c.pCharacter == helper);
				// The helper, the fastest, acts first: its first skill on the first enemy (the fifth target rect), whose
				// HP bar drops.
				string before = Program.Screen();
				Program.Command("click HUD/skillIcons0");
				Program.Command("click HUD/Center/RolesRect/RoleBody(Clone)#4");
				Program.Command("seconds 5");
				Assert.NotEqual(HpTexts(before), HpTexts(Program.Screen()));
			}
			// Auto battle stays on from one battle to the next.
			if (!Program.Find("HUD/autoBtn").GetComponents<Toggle>().Single().isOn)
			{
				Program.Command("toggle HUD/autoBtn");
			}
			UISettlement settlement = null;
			for (int i = 0; i < 60 && settlement == null; i++)
			{
				Program.Command("seconds 5");
				settlement = UnityEngine.Object.FindObjectsOfType<UISettlement>().FirstOrDefault(s => Array.IndexOf(earlier, s) < 0);
			}
			Assert.NotNull(settlement);
			string title = settlement.titleTxt.GetComponents<Image>().Single().sprite.name;
			string shown = title.Contains("failure") ? "Defeat" : "Victory";
			Assert.Equal(BattleOriginalInfo.GetInstance().Result ? "Victory" : "Defeat", shown);
			// A won stage's missions (level.txt's mission ids 1-3) in their texts, the first with its turn limit.
			if (shown == "Victory")
			{
				Program.Command("seconds 5");
				Assert.Contains("UISettlement/missionText0 \"Win by turn 1\"", Program.Screen());
			}
			Program.Command("click UISettlement/gotoCityBtn");
			Program.Command("seconds 10");
			// A stranger's helper is offered as a friend after the battle: not now.
			if (withHelper)
			{
				Program.Command("click UISendFriendRequestAfterBattle/m_BtnCancel");
				Program.Command("seconds 5");
			}
			// A won level may open its chapter's hard level: the map says so first.
			if (Program.Screen().Contains("UnlockNewLevelDialog/m_BtnPositive"))
			{
				Program.Command("click UnlockNewLevelDialog/m_BtnPositive");
				Program.Command("seconds 3");
			}
			Assert.Contains("UIMapFunction/chapterPanelSerialText \"Meadow\"", Program.Screen());
			return shown;
		}

		static string HpTexts(string screen)
		{
			return string.Join(",", screen.Split('\n').Where(l => l.Contains("/HPText ")));
		}
	}
}
