using System;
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

		// Stage 1-1, cleared, swept once from the map (1083): the round's gold and exp as the level table gives them.
		[Fact]
		public void SweepOfAClearedStage()
		{
			HostRun.InOrder(s_Log.Value, "IsVictory?True", "send request 1083", "receive response 8", "receive response 1083",
				"UISweep/m_SweepItemLayout/T_3/m_TxtGold \"+200\"", "UISweep/m_SweepItemLayout/T_3/m_TxtExp \"+6\"");
		}
	}
}
