using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using com.tellaren.legend.net.protocol;
using legend.battle.logic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Legend.Tests
{
	public class PvpTests
	{
		// Two host runs side by side, each a new player's start (NewPlayer.txt), then from the city: Pvp.txt (tournament,
		// arena side screens, challenge arena) and PvpCollection.txt (the collection event).
		static readonly Task<string> s_Log = Task.Run(() => HostRun.Run("NewPlayer.txt", "Pvp.txt"));
		static readonly Task<string> s_CollectionLog = Task.Run(() => HostRun.Run("NewPlayer.txt", "PvpCollection.txt"));

		// The Arena building at level 1 is refused; chapter 1's fifth stage brings level 2; back in the city the Arena
		// tutorial taps the building for the player; the tournament (1106, ranks 1103 and 1105); a purchase of battles
		// (1101, 100 gems) and a second one refused for too few gems; the arena team chosen, the rival (1100: the tournament
		// robot), the battle check (2933) whose result (push 14) the battle plays out, the settlement.
		[Fact]
		public void TournamentFromTheArenaBuildingThroughABattle()
		{
			HostRun.InOrder(s_Log.Result, "UIAlertDialog/m_TxtMsg \"Unlocks at player level 2.\"",
				"HUDCityStateBar/m_TxtLv \"2\"", "Pop StoryDialogBox 234end:235", "Click building:Arena",
				"send request 1106", "send request 1103", "send request 1105", "finish Arena",
				"UIArenaNew/FriendRankList/Content/T_1/m_TxtNickName \"Arthur\"",
				"UIArenaNew/gemTxt \"120\"", "UIRefreshArenaRivalDialog/m_TxtMsg \"Buy more battles for 100 gems?\"", "send request 1101", "UIArenaNew/gemTxt \"20\"", "UIArenaNew/arenaTimes \"6\"",
				"UIAlertDialog/m_TxtMsg \"Not enough gems.\"",
				"send request 1011", "send request 1100", "receive response 14", "inBAttleController bType:71", "BattleEnds..",
				"send request 1106", "UISettlement/rankText \"Champion\"");
		}

		// The check (2933) plays the tournament battle out itself and replies with its result string, the one the
		// client's battle ends with (no abnormal-battle dialog); the record counts the battle as it went.
		[Fact]
		public void TournamentBattleCountedAsItEnded()
		{
			string end = BattleEnd(s_Log.Result, "bType:71");
			HostRun.InOrder(s_Log.Result, "服务器战斗结果：" + end, "bType:71", end, "竞技场战斗结果相同",
				"UIArenaNew/totalBattleRecordTxt \"" + (end.StartsWith("IsVictory?True") ? "1 won, 0 lost" : "0 won, 1 lost") + "\"");
			Assert.DoesNotContain("異常な戦闘", s_Log.Result);
		}

		// The report's replay (2933 by its battle id) is the battle fought: the robot, found in the arena table (battle
		// type 11), with the battle's team and seed, ends as the battle did.
		[Fact]
		public void ReportReplayEndsAsTheBattleDid()
		{
			Assert.Equal(BattleEnd(s_Log.Result, "bType:71"), BattleEnd(s_Log.Result, "bType:11"));
		}

		// One tap on the first reward's claim sends one 1130.
		[Fact]
		public void OneTapClaimsTheFirstRewardOnce()
		{
			Assert.Single(Regex.Matches(s_Log.Result, "send request 1130\n"));
		}

		// One reward row reused: after the claimed Champion tier (its button see-through, labelled Claimed) it shows the
		// unclaimed Bronze tier with a visible Claim button, by either RefreshData, and one tap claims Bronze once. The
		// game keeps its state in statics, so the check runs on fresh copies of its assemblies, as CampaignTests' run does.
		[Fact]
		public void ReusedRewardRowClaimsItsOwnTierOnce()
		{
			CampaignTests.OwnCopies.Call(typeof(PvpTests), nameof(ReusedRow));
		}

		static void ReusedRow()
		{
			string root = Path.Combine(Path.GetTempPath(), "arenareward-" + Guid.NewGuid().ToString("N"));
			BattleTests.LayOut(root);
			GameApp.GetInstance().InitConfig();
			GameData.GetInstance().Player = new PPlayer { tournamentRewardInfo = 2 };
			ComArenaReward row = Resources.Load<ComArenaReward>("UI/Arena/ComArenaReward");
			List<int> sent = new List<int>();
			row.OnReceiveBtn = id => sent.Add(id);
			g.txt.TXTFactory.TXTtournament bronze = TournamentReader.GetInstance().GetTable(1), champion = TournamentReader.GetInstance().GetTable(2);
			foreach (Action refresh in new Action[] { () => row.RefreshData(bronze, 2, 1), () => { row.RefreshData(bronze, 1); row.RefreshData(bronze, 1); } })
			{
				row.RefreshData(champion, 2, 1);
				refresh();
				Assert.Equal(1f, row.receiveBtn.GetComponent<Image>().color.a);
				Assert.Equal("Claim", row.receiveBtn.GetComponentInChildren<Text>().text);
			}
			row.receiveBtn.onClick.Invoke();
			Assert.Equal(new[] { 1 }, sent);
			Directory.Delete(root, true);
		}

		/// <summary>The result string the battle after marker ends with (its result, turns and each fighter's HP).</summary>
		static string BattleEnd(string log, string marker)
		{
			return Regex.Match(log.Substring(log.IndexOf(marker)), @"战斗结果\*+\n(IsVictory[^\n]*\n[^\n]*)").Groups[1].Value;
		}

		// The rules (the eleven rule lines in their texts, the first and the last matched); the rewards, whose first reward
		// of the tier reached is claimed (1130, 20 gems); the battle reports (1046) with the battle fought, and its replay
		// fetched over HTTP (2933) and played (battle type 11).
		[Fact]
		public void ArenaRulesRewardAndBattleReportReplay()
		{
			HostRun.InOrder(s_Log.Result, "Create prefab:UI/Arena/UIArenaRule",
				"ruleTxt0 \"The tournament opens at player level 2.\"", "ruleTxt0 \"Battle reports keep the battles you fought; watch the replay of any of them.\"",
				"UIArenaRule/titleText \"Rules\"",
				"UIArenaRule/RewardList/Content/T_1/m_TxtRankNameGroup/m_TxtRankName \"Champion\"", "send request 1130",
				"receive response 1130", "send request 1046", "ArenaBattleReportItem(Clone)/m_TxtNickName \"Rival 1\"",
				"bID:tournament1", "inBAttleController bType:11", "BattleEnds..", "UISettlement/");
		}

		// The report screen's merge of one saved report with 21 new ones (1046): the oldest dropped first (the saved one,
		// then the first new one), the newest 20 kept. The game keeps its state in statics, so the check runs on fresh copies
		// of its assemblies, as CampaignTests' run does.
		[Fact]
		public void ReportMergeKeepsTheNewestTwenty()
		{
			CampaignTests.OwnCopies.Call(typeof(PvpTests), nameof(ReportMerge));
		}

		static void ReportMerge()
		{
			string root = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
			g.save.SaveDataByKeyValue.SetSavePath(root + "/");
			GameData.GetInstance().Player.pid = new sbyte[] { 1 };
			LogicArenaBattleReport screen = new LogicArenaBattleReport();
			Func<string, MethodInfo> method = name => typeof(LogicArenaBattleReport).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
			method("ReportDataPersistence").Invoke(screen, new object[] { new List<PArenaBattleReport> { new PArenaBattleReport { battleId = "saved" } } });
			List<PArenaBattleReport> newReports = Enumerable.Range(0, 21).Select(i => new PArenaBattleReport { battleId = "new" + i }).ToList();
			List<PArenaBattleReport> merged = (List<PArenaBattleReport>)method("GetValidReportList").Invoke(screen, new object[] { newReports });
			Assert.Equal(Enumerable.Range(1, 20).Select(i => "new" + i), merged.Select(r => r.battleId));
			Directory.Delete(root, true);
		}

		// The arena shop from the tournament screen (1086): the first reward's 40 arena points buy two Potions at 5 (1063
		// twice), the points 40 -> 35 -> 30; back in the city the item bag shows the Potions, 14 with the two bought.
		[Fact]
		public void ArenaShopBuysTwoGoodsWithTheRewardPoints()
		{
			HostRun.InOrder(s_Log.Result, "receive response 1130", "send request 1086", "UIShop/m_ResFuncScript/m_TxtRes \"40\"",
				"UIShop/Goods/Content/T_1/m_TxtPrice \"5\"", "UIBuyMultipleGoods/itemNameText \"Potion\"", "send request 1063",
				"UIShop/m_ResFuncScript/m_TxtRes \"35\"", "send request 1063", "UIShop/m_ResFuncScript/m_TxtRes \"30\"",
				"UIBag/comItemDetails/m_ItemName/m_TxtEName \"Potion\"", "UIBag/comItemDetails/m_TxtCount \"14\"");
		}

		// The arena shop's refresh (1087) for its price, arena_market_refresh_price's 20 arena points: the points 30 -> 10,
		// the next refresh's price 20 -> 40, and the sold-out Potions stocked again (their purchase dialog offers 2).
		[Fact]
		public void ArenaShopRefreshedForItsPrice()
		{
			HostRun.InOrder(s_Log.Result, "send request 1086", "send request 1063", "send request 1063",
				"UIShop/m_TxtRefreshPrice \"20\"", "UIShop/m_ResFuncScript/m_TxtRes \"30\"", "send request 1087",
				"receive response 1087", "UIShop/m_TxtRefreshPrice \"40\"", "UIShop/m_ResFuncScript/m_TxtRes \"10\"",
				"UIBuyMultipleGoods/quantityText \"2\"", "UIBuyMultipleGoods/itemNameText \"Potion\"");
		}

		// The challenge arena building refused at level 1; at level 2 a team of two registered (1094), the battle begun
		// (1095) against the trial's character and won on auto, the result and the rewards pool shown back at the building,
		// the rewards claimed (1096).
		[Fact]
		public void ChallengeArenaRegisterBattleAndClaim()
		{
			HostRun.InOrder(s_Log.Result, "Unlocks at player level 2.", "Click building:Arena", "finish Arena",
				"Create prefab:UI/ChallengeArena/UIChallengeArena", "send request 1094", "m_UIChallengeArenaBattle/m_EnemyLayout",
				"send request 1095", "inBAttleController bType:60", "IsVictory?True", "receive response 8",
				"rewardPoolJsonStr {\"gem\":1}", "UIIconAlertDialog/m_TxtTitle \"Victory!\"", "send request 1096",
				"receive response 1096");
		}

		// The trial's character fights at its table's strength (ability and base power 1000): its tips show
		// challenge_charalib's 900 HP and 120 strength.
		[Fact]
		public void ChallengeEnemyAtTheTablesStrength()
		{
			HostRun.InOrder(s_Log.Result, "send request 1094", "UITipsCharacter/m_TxtCharName \"Knight\"",
				"m_AbilityHp/m_TxtAbilityValue \"900\"", "m_AbilityStr/m_TxtAbilityValue \"120\"", "inBAttleController bType:60");
		}

		// The collection event from the HUD: its totals (1135), the rank with this one player first (1139), the rules and
		// rewards, the shop (1134) with its good, refused for want of event items gathered.
		[Fact]
		public void CollectionEventScreens()
		{
			HostRun.InOrder(s_CollectionLog.Result, "Create prefab:UI/Collection/UICollectionActivity", "send request 1135",
				"UICollectionActivity/m_TxtRank \"1\"", "send request 1139", "CollectionRankList/Content/T_1/m_TxtNickName \"Arthur\"",
				"Create prefab:UI/Collection/UICollectionRule", "UICollectionRule/m_TxtAllPoint \"0\"", "send request 1134",
				"UIShop/Goods/Content/T_1/m_TxtName \"Potion\"", "UIAlertDialog/m_TxtMsg \"Not enough event items.\"");
		}

		// The collection event's Go button: its event levels (LogicActivityLevel), the Festival level's battle (1033) won.
		[Fact]
		public void CollectionEventLevels()
		{
			HostRun.InOrder(s_CollectionLog.Result, "Not enough event items.", "Create prefab:UI/Activity/UIActivityLevel",
				"DailyLevelItem(Clone)/Child0 \"Festival\"", "send request 1033", "inBAttleController bType:4", "IsVictory?True",
				"Create prefab:UI/Settlement/UISettlement");
		}

		// The coin gathered reaches the first personal reward's need: claimed (1137), its 1000 gold join the player's
		// (the player panel before and after); a second claim of it, tapped before the reply, is refused.
		[Fact]
		public void CollectionRewardClaimedOnce()
		{
			string log = s_CollectionLog.Result;
			HostRun.InOrder(log, "send request 1097", "UICollectionRule/m_PersonalRoot/1 [button] \"1\"", "send request 1137",
				"send request 1137", "UIAlertDialog/m_TxtMsg \"This reward has already been claimed.\"");
			MatchCollection gold = Regex.Matches(log, "UIPlayerInfo/m_TxtPlayerGold \"(\\d+)\"");
			Assert.Equal(int.Parse(gold[gold.Count - 2].Groups[1].Value) + 1000, int.Parse(gold[gold.Count - 1].Groups[1].Value));
		}

		// The fiend's Event Coin counts as gathered (1135: 1); the collection shop's good bought with it (1133), its coins 1 -> 0.
		[Fact]
		public void CollectionShopPurchase()
		{
			HostRun.InOrder(s_CollectionLog.Result, "send request 1097", "IsVictory?True", "UICollectionActivity/m_TxtAllPoint \"1\"",
				"UIShop/m_ResFuncScript/m_TxtRes \"1\"", "UIBuyMultipleGoods/itemNameText \"Potion\"", "send request 1133",
				"receive response 1133", "UIShop/m_ResFuncScript/m_TxtRes \"0\"");
		}
	}
}
