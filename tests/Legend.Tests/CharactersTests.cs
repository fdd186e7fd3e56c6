using System;
using Xunit;

namespace Legend.Tests
{
	// Characters, gear, items, storage and the smithy (issue 18) as a player runs them: the host with the new player's
	// start (NewPlayer.txt), then examples/Host/Characters.txt from the city. One host run; each job its own check on
	// what the run printed (the requests sent and the screens after the replies).
	public class CharactersTests
	{
		static readonly Lazy<string> s_Log = new Lazy<string>(() => HostRun.Run("NewPlayer.txt", "Characters.txt"));

		static string After(string marker)
		{
			string log = s_Log.Value;
			int at = log.IndexOf(marker);
			Assert.True(at >= 0, "missing: " + marker);
			return log.Substring(at);
		}

		// D20: two heroes placed from the filtered character list, the leader taken out (the Mage, first filled slot,
		// leads), the team saved (1011); the next battle fights with it (the Mage's 600 HP and the Priest's 650).
		[Fact]
		public void FormationPlacesTwoHeroesChangesTheLeaderAndTheBattleUsesIt()
		{
			string log = After("Create prefab:UI/Formation/UIFormationCompiled");
			HostRun.InOrder(log, "Create prefab:UI/Character/UICharacterList",
				"charList/Image (2)/tempObj(Clone)/lvTxt",
				"charList/Image (3)/tempObj(Clone)/lvTxt",
				"send request 1011",
				"send request 1014",
				"HPText \"600\"", "HPText \"650\"");
		}

		// E23: the free Priest's details (main tab), locked (1022), its skill and equipment tabs; locked, it can't be
		// picked for retiring: the confirmation sends nothing and the count stays 6/50; unlocked (1022 again).
		[Fact]
		public void DetailsTabsLockAndTheLockedHeroCannotBeRetired()
		{
			string log = After("Create prefab:UI/Character/UICharacterEDUList");
			HostRun.InOrder(log, "m_ComNickName/m_TxtEName \"Priest\"", "send request 1022",
				"UIChar_MenuSkill(Clone)", "UIChar_MenuEquipment(Clone)",
				"UIAlertDialog/m_TxtMsg \"${UI_WARNING_54}\"", "m_TxtCharCount \"6/50\"", "send request 1022");
			string refused = log.Substring(log.IndexOf("UIAlertDialog/m_TxtMsg \"${UI_WARNING_54}\""));
			Assert.True(refused.IndexOf("send request 1021") > refused.IndexOf("send request 1022"));
		}

		// E22: the unlocked Priest retired (1021): the count drops to 5/50 and its pieces (the Potion) show.
		[Fact]
		public void RetireRemovesTheHeroAndShowsItsPieces()
		{
			string log = After("send request 1021");
			HostRun.InOrder(log, "receive response 1021", "m_TxtCharCount \"5/50\"", "UIIconAlertDialog/m_LayoutGroup/m_IconScrollRect/Name \"Potion\"");
		}

		// E24: a Knight with two Exp Books (10000 exp for 1000 gold): 1010, then level 18 shown.
		[Fact]
		public void LevelUpWithTwoBooksRaisesTheLevel()
		{
			string log = After("Create prefab:UI/Character/UICharacterLevelUp");
			HostRun.InOrder(log, "UIBuyMultipleGoods/quantityText \"2\"", "send request 1010", "receive response 1010", "m_ComExp/m_TxtPrevLv \"18\"");
		}
	}
}
