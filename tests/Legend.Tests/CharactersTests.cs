using System;
using Xunit;

namespace Legend.Tests
{
	// Characters, gear, items, storage and the smithy as a player runs them: the host with the new player's start
	// (NewPlayer.txt), then examples/Host/Characters.txt from the city. One host run; each job its own check on what
	// the run printed (the requests sent and the screens after the replies).
	public class CharactersTests
	{
		static readonly Lazy<string> s_Log = new Lazy<string>(() => HostRun.Run("NewPlayer.txt", "Characters.txt"));

		/// <summary>The run's output from the first line holding the marker on.</summary>
		static string From(string marker)
		{
			string log = s_Log.Value;
			int at = log.IndexOf(marker);
			Assert.True(at >= 0, "missing: " + marker);
			return log.Substring(at);
		}

		// Team 1 opens led by the first hero (id 4); two heroes placed from the filtered character list, the leader
		// taken out, the team saved (1011); the next battle's formation is led by the Mage (id 2), and the battle (1014)
		// fights with the Mage and the Priest beside the helper, without the first hero.
		[Fact]
		public void FormationPlacesTwoHeroesChangesTheLeaderAndTheNextBattleUsesIt()
		{
			string log = From("Create prefab:UI/Formation/UIFormationCompiled");
			HostRun.InOrder(log, "leaderID = characterInfos[DefaultArmy].leader; 4", "Create prefab:UI/Character/UICharacterList",
				"charList/Image (2)/tempObj(Clone)/lvTxt", "charList/Image (3)/tempObj(Clone)/lvTxt", "send request 1011",
				"leaderID = characterInfos[DefaultArmy].leader; 2", "send request 1014", "Create prefab:Char/2", "Create prefab:Char/3");
			string battle = log.Substring(log.IndexOf("send request 1014"));
			Assert.DoesNotContain("Create prefab:Char/8 ", battle.Substring(0, battle.IndexOf("Create prefab:Char/21")));
		}

		// Unfiltered, the character list holds all six heroes, past its first two tiles; the fourth opens the Paladin's
		// details.
		[Fact]
		public void TheUnfilteredListReachesEveryHero()
		{
			HostRun.InOrder(From("send request 1011"), "Mask_Character/Viewport/CharacterLayout/T_6/LvValue \"1\"",
				"m_ComNickName/m_TxtEName \"Paladin\"", "m_ComNickName/m_TxtEName \"Priest\"");
		}

		// The free Priest's details, locked (1022), its skill tab (Heal's text, its value) and equipment tab; locked, it
		// can't be picked for retiring: the confirmation sends nothing and the count stays 6/7; then unlocked (1022).
		[Fact]
		public void DetailsTabsLockAndTheLockedHeroCannotBeRetired()
		{
			string log = From("Create prefab:UI/Character/UICharacterEDUList");
			HostRun.InOrder(log, "m_ComNickName/m_TxtEName \"Priest\"", "send request 1022",
				"UIChar_MenuSkill(Clone)", "m_ComSkill1/m_TxtDesc \"Heals an ally for 150% of the caster's intelligence.\"", "UIChar_MenuEquipment(Clone)",
				"Create prefab:UI/UIAlertDialog", "m_TxtCharCount \"6/7\"", "send request 1022", "send request 1021");
			string refused = log.Substring(log.IndexOf("Create prefab:UI/UIAlertDialog"));
			Assert.True(refused.IndexOf("send request 1022") < refused.IndexOf("send request 1021"));
		}

		// The unlocked Priest retired (1021): the count drops to 5/7 and its pieces (one Priest Card) show; the item
		// bag's pieces tab holds that card (the Berserker's all spent on his plus ups).
		[Fact]
		public void RetireRemovesTheHeroAndShowsItsPieces()
		{
			HostRun.InOrder(From("send request 1021"), "receive response 1021", "m_TxtCharCount \"5/7\"",
				"UIIconAlertDialog/m_LayoutGroup/m_IconScrollRect/NumValue \"<color=#FFFFFFFF>1</color>\"", "m_IconScrollRect/Name \"Priest Card\"");
			// The pieces tab's screen: the picked item's details print above the tab toggles, its one stack below them.
			string tab = From("tglCharPiecesItem [x]");
			tab = tab.Substring(0, tab.IndexOf("tglOhterItem [x]"));
			HostRun.InOrder(tab, "UIBag/BagLayout/Viewport/Content/T_1/NumValue \"<color=#FFFFFFFF>1</color>\"");
			Assert.DoesNotContain("Content/T_2", tab);
			string before = s_Log.Value.Substring(0, s_Log.Value.IndexOf("tglCharPiecesItem [x]"));
			HostRun.InOrder(before.Substring(before.LastIndexOf("UIBag/comItemDetails/m_ItemName")),
				"UIBag/comItemDetails/m_ItemName/m_TxtEName \"Priest Card\"", "UIBag/comItemDetails/m_TxtCount \"1\"");
		}

		// The Knight with three Exp Books (15000 exp, 1500 gold): 1010, level 20 (his cap), gold 11200 -> 9700.
		[Fact]
		public void LevelUpWithThreeBooksReachesTheCap()
		{
			HostRun.InOrder(From("Create prefab:UI/Character/UICharacterLevelUp"), "m_GoldCount \"11200\"",
				"costCoinNumText \"300\"", "send request 1010", "receive response 1010", "m_ComExp/m_TxtPrevLv \"20\"", "m_GoldCount \"9700\"");
		}

		// The Great Exp Book (from the training shop's chest) would cost 15000 gold of the player's 11200: Confirm is
		// refused with the game's warning before any 1010.
		[Fact]
		public void LevelUpWithTooLittleGoldIsRefused()
		{
			string log = From("Create prefab:UI/Character/UICharacterLevelUp");
			HostRun.InOrder(log, "m_ComLabelCost/m_TxtLabel \"15000\"", "m_GoldCount \"11200\"", "UIAlertDialog/m_TxtMsg \"Not enough gold.\"");
			Assert.True(log.IndexOf("Not enough gold.") < log.IndexOf("send request 1010"));
		}

		// At his cap the Knight evolves (1025) into the Berserker; the finish screen, then his details show it.
		[Fact]
		public void EvolveTurnsTheKnightIntoTheBerserker()
		{
			HostRun.InOrder(From("Create prefab:UI/Character/UICharacterEvolve"), "UICharacterEvolve/m_ComNickName/m_TxtEName \"Knight\"",
				"send request 1025", "receive response 1025", "UICharacterEvolveFinish", "m_ComNickName/m_TxtEName \"Berserker\"");
		}

		// The Berserker's plus up (1026) paid with his pieces, the chest's three Berserker Cards (3 held, 1 asked):
		// the finish screen; the second asks the two left and two Awaken Stones (the chest's two held, 2/2), 1026 spends
		// them (0 cards and 0 stones of the next plus's 3 held); his details show (+2).
		[Fact]
		public void PlusUpRaisesThePlus()
		{
			HostRun.InOrder(From("Create prefab:UI/Character/UICharacterPlusUp"),
				"m_MaterialLayoutGroup/m_IconScrollRect/Include \"<color=#ACF68FFF>3</color>/<color=#FFFFFFFF>1</color>\"", "send request 1026", "receive response 1026",
				"UICharacterPlusUpFinish", "m_MaterialLayoutGroup/m_IconScrollRect/Include \"<color=#ACF68FFF>2</color>/<color=#FFFFFFFF>2</color>\"",
				"templeteItem/Include \"<color=#FFFFFFFF>2</color>/<color=#FFFFFFFF>2</color>\"", "send request 1026", "receive response 1026",
				"m_MaterialLayoutGroup/m_IconScrollRect/Include \"<color=#FF3B31FF>0</color>/<color=#FFFFFFFF>3</color>\"",
				"templeteItem/Include \"<color=#FF3B31FF>0</color>/", "Menu_Ability/m_ComPlus/m_TxtLabel \"(+2)\"");
		}

		// The training shop's chest (1122) opened in the item bag (1058) gives the Strength Card; on the enchant screen it
		// is picked (5 strength, 500 gold), Confirm (1027): the Berserker's strength (at +2) 588 -> 593.
		[Fact]
		public void EnchantWithTheShopsCardRaisesStrength()
		{
			HostRun.InOrder(s_Log.Value, "T_1/m_TxtName \"Training Chest\"", "send request 1122", "send request 1058", "Name \"Strength Card\"",
				"Create prefab:UI/Character/UICharacterEnchantUp", "m_ComStr/m_TxtAbilityValue \"588\"", "m_ComStrExp/m_TxtExp \"5\"",
				"m_CostLabel/m_TxtLabel \"500\"", "send request 1027", "receive response 1027", "m_ComStr/m_TxtAbilityValue \"593\"");
		}

		// The first skill's level-up panel (the next level's text, its damage); Upgrade with nothing picked is refused
		// with the game's warning (no 1028); then a tome at 100% (1028, the finish pop-up, level 2), one for the second skill
		// (1028, finish; Guard Break's next level reads its damage, then its buff), and one for the
		// first at level 2, 50%: it fails (1028, the failure pop-up).
		[Fact]
		public void SkillLevelUpRefusedEmptyThenFinishesAndFails()
		{
			string log = From("m_PanelLvUp/m_NameLabel/m_TxtLabel");
			HostRun.InOrder(log, "m_NextLvSkillIntro/m_TxtLabel \"Strikes an enemy in the front row for 110% damage.\"",
				"m_UpgradeChanceLabel/m_TxtLabel \"0%\"", "UIAlertDialog/m_TxtMsg \"Choose materials first.\"",
				"m_UpgradeChanceLabel/m_TxtLabel \"100%\"", "send request 1028", "receive response 1028", "UICharacterSkillLevelUpFinish/m_TxtNextLv \"2\"",
				"send request 1028", "Create prefab:UI/Character/UICharacterSkillLevelUpFinish",
				"m_NextLvSkillIntro/m_TxtLabel \"Strikes an enemy for 150% damage. Raises the caster's attack by 100% for 2 turns.\"", "m_UpgradeChanceLabel/m_TxtLabel \"50%\"",
				"send request 1028", "receive response 1028", "Create prefab:UI/Character/UICharacterSkillLevelUpFailure");
			Assert.True(log.IndexOf("Choose materials first.") < log.IndexOf("send request 1028"));
		}

		// The Bronze Sword worn (1018) in the weapon slot: the main tab shows its 20 strength on top of his own (25 with
		// the 5 enchanted); taken off (1039); sold from the sell dialog (1040).
		[Fact]
		public void GearWornChangesTheStatsThenTakenOffAndSold()
		{
			HostRun.InOrder(From("send request 1018"), "receive response 1018", "m_ComEquipment2/LvValue \"1\"", "m_TxtStrInc \"25\"", "send request 1039",
				"receive response 1039", "UISellItemDialog/m_TxtPrice \"500\"", "send request 1040", "receive response 1040");
		}

		// The smithy's sword forged three times (1024, the finish screen each time); the Leather Armor's recipe, whose
		// Awaken Stone the player lacks, offers no forge button (no fourth 1024).
		[Fact]
		public void SmithyForgesThriceAndRefusesWithoutTheMaterials()
		{
			string log = From("Create prefab:UI/Smithy/UISmithy");
			HostRun.InOrder(log, "m_IconMaterial1/Include", "send request 1024", "UISmithyFinish/m_EquipmentIcon/Name \"Bronze Sword\"",
				"send request 1024", "send request 1024", "m_EquipmentDetails/m_EquipmentName/m_TxtEName \"Leather Armor\"");
			string refused = log.Substring(log.IndexOf("m_EquipmentDetails/m_EquipmentName/m_TxtEName \"Leather Armor\""));
			Assert.DoesNotContain("send request 1024", refused);
		}

		// The equipment bag: one new sword upgraded with another (1075, level 1 -> 3); it and the third sold (1040,
		// 2 x 500 gold).
		[Fact]
		public void EquipmentBagUpgradesAPieceAndSellsTwo()
		{
			HostRun.InOrder(From("Create prefab:UI/Bag/UIBag"), "btnUpgrade", "m_TxtNextLv \"3\"", "send request 1075",
				"receive response 1075", "m_TxtPrevLv \"3\"", "comCostLabel/m_TxtLabel \"1000\"", "send request 1040", "receive response 1040");
		}

		// The item bag, newest first: the two Gacha Tickets used (1058, a hero each shown), then the Great Exp Book and
		// the Exp Book sold in bulk (1040).
		[Fact]
		public void ItemBagUsesTicketsAndSellsTwoItems()
		{
			HostRun.InOrder(From("UIBag/comItemSort/m_Dropdown select 1"), "m_TxtEName \"Gacha Ticket\"", "send request 1058", "UIIconAlertDialog/m_LayoutGroup/m_IconScrollRect/Name",
				"send request 1058", "UIIconAlertDialog/m_LayoutGroup/m_IconScrollRect/Name", "btnSellInBulk", "UISellItemIconAlertDialog", "send request 1040", "receive response 1040");
		}

		// Seven heroes in the seven-hero storage: the battle button opens LogicLackGrid (7/7) instead of a battle;
		// Extend (LogicBuyGrid: 7 -> 12, 50 gems), OK (1019): the game's pop-up, 7/12; then the battle (1014).
		[Fact]
		public void FullHeroStorageIsRefusedThenASlotPurchaseRaisesIt()
		{
			string log = From("Create prefab:UI/UILackGrid");
			HostRun.InOrder(log, "UILackGrid/m_TxtGridNum \"7/7\"", "UIBuyGrid/m_TxtCurrentGrid \"7\"", "UIBuyGrid/m_TxtNextGrid \"12\"",
				"UIBuyGrid/m_TxtPrice/m_TxtLabel \"50\"", "send request 1019", "receive response 1019", "UIAlertDialog/m_TxtMsg \"Purchase complete.\"",
				"UILackGrid/m_TxtGridNum \"7/12\"", "send request 1014");
			Assert.DoesNotContain("send request 1014", log.Substring(0, log.IndexOf("send request 1019")));
		}
	}
}
