using System;
using Xunit;

namespace Legend.Tests
{
	public class StartTests
	{
		// Runs the host (examples/Host, its own process: the game keeps its state in statics) with a new player's typed
		// commands (NewPlayer.txt): review flag, patch download, sign-in, terms (tick and Start), server choice, TCP
		// login and 1012 player data; an empty name is refused and a typed one sent (1002); the story tutorials; the
		// first hero (1038); the gacha tutorial's two draws (1108); the formation tutorial; then the city with its HUD; the
		// first-battle tutorial (map, its tutorial region, level 1, battle type 52 won); the character tutorial (level up,
		// evolve, plus up); the last story, all tutorial bits saved; the city, and the player panel with the player's
		// name, gold and gems as the server stand-in sent them.
		[Fact]
		public void NewPlayerGoesFromTheStartThroughTheTutorialIntoTheCity()
		{
			string log = HostRun.Run("NewPlayer.txt");
			HostRun.InOrder(log, "receive response 1012", "playername : \n", "UIRoot/UIs/UICreatName/m_IFName input \"\"",
				"send request 1002", "finish DemoBattle", "send request 1038", "send request 1108", "send request 1108", "finish DrawCard",
				"finish SetFormation", "HUDCityStateBar/m_TxtNickName \"Arthur\"", "Click building:Teach", "inBAttleController bType:52",
				"IsVictory?True", "finish FirstBattle", "UIStoryTutorial/m_TxtDialog \"Train your heroes to make them stronger.\"",
				"finish CharacterEDU1", "finish StoryTutorialEnd", "send tutorialData -1", "HUDCityStateBar/m_TxtNickName \"Arthur\"",
				"UIPlayerInfo/m_TxtPlayerName \"Arthur\"", "UIPlayerInfo/m_TxtPlayerGold \"11500\"", "UIPlayerInfo/m_TxtPlayerDiamond \"120\"");
		}
	}
}
