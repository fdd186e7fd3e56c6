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
		// (an account past the tutorials, with a team of three, set on the server stand-in), sign in to the city; the stage's
		// StartBattleRequest (1014) sent as the map's battle callback sends it, its reply through the formation
		// screen's StartBattleListener to GotoBattle; one skill ordered by input, then auto battle; the battle
		// check (2933); frames until the settlement screen shows the result the game computed. Stage 101 is won;
		// on stage 103 a level-60 dragon waits in the second wave, and the settlement takes the defeat path.
		// The game keeps its state in statics (as do the other tests), so the run gets fresh copies of the game's
		// assemblies in a load context of its own, as a process of its own would.
		[Fact]
		public void StagesEndOnTheSettlementScreenWithTheGamesResult()
		{
			string dir = Path.GetDirectoryName(typeof(CampaignTests).Assembly.Location);
			Assembly own = new OwnCopies(dir).LoadFromAssemblyPath(typeof(CampaignTests).Assembly.Location);
			try
			{
				own.GetType(typeof(CampaignTests).FullName).GetMethod(nameof(Run), BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		sealed class OwnCopies : AssemblyLoadContext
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
			foreach (string command in new[] { "seconds 10", "toggle m_Tick", "click m_BtnStart", "seconds 25" })
			{
				Program.Command(command);
			}
			Assert.Equal("Arthur", GameData.GetInstance().Player.name);

			Assert.Equal("Victory", Fight(101, true));
			Assert.Equal("Defeat", Fight(103, false));
			servers.Dispose();
		}

		static string Fight(int levelId, bool orderBySkill)
		{
			UISettlement[] earlier = UnityEngine.Object.FindObjectsOfType<UISettlement>();
			PBattleFormation formation = GameData.GetInstance().Player.playerFight.battleFormation[0];
			BattleOriginalInfo.GetInstance().BattleType = 1;
			BattleOriginalInfo.GetInstance().LevelID = levelId;
			BattleOriginalInfo.GetInstance().AttackerFormationList = formation;
			LogicFormationCompiled formationScreen = new LogicFormationCompiled();
			NetworkManager.GetHandler().RegisterResponseReceiver(1014, formationScreen.StartBattleListener);
			NetworkManager.GetHandler().SendRequest(new StartBattleRequest(levelId, null, 0, formation));
			Program.Command("seconds 10");
			NetworkManager.GetHandler().CancelResponseReceiver(1014, formationScreen.StartBattleListener);
			Assert.Contains("Turn 1/", Program.Screen());

			if (orderBySkill)
			{
				// The mage's fireball on the first enemy (the fourth target rect): its HP bar drops.
				string before = Program.Screen();
				Program.Command("click HUD/skillIcons0");
				Program.Command("click HUD/Center/RolesRect/RoleBody(Clone)#3");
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
			return shown;
		}

		static string HpTexts(string screen)
		{
			return string.Join(",", screen.Split('\n').Where(l => l.Contains("/HPText ")));
		}
	}
}
