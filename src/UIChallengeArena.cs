/*
 * Chooses which arena panel to show (register, set formation or battle) from the player's arena
 * state, and pops the dialogs for results and rewards. Refresh picks the panel and dialog in a
 * fixed order of checks; the give-up and reward dialogs end in onTapGetReward, which the logic
 * class links to the end-challenge request. A static count of remaining challenges lasts across
 * screen rebuilds, so a return from battle can be compared with the count seen before it.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIChallengeArena : MonoBehaviour
{
	[SerializeField]
	private Button m_BtnEsc;

	[SerializeField]
	private Button m_BtnSetFormation;

	[SerializeField]
	private Button m_BtnAttack;

	[SerializeField]
	private Button m_BtnGiveUp;

	[SerializeField]
	private Button m_BtnRegister;

	[SerializeField]
	private GameObject m_GoDisableGiveUp;

	[SerializeField]
	private GameObject m_GoDisableAttack;

	[SerializeField]
	private UIChallengeArenaSetFormation m_UIChallengeArenaSetFormation;

	[SerializeField]
	private UIChallengeArenaBattle m_UIChallengeArenaBattle;

	[SerializeField]
	private UIChallengeArenaRegister m_UIChallengeArenaRegister;

	[SerializeField]
	private GameObject m_ObjVsEffect;

	/// <summary>
	/// Remaining challenge count seen on the last normal refresh; static, so it lasts while the
	/// screen is rebuilt around a battle.
	/// </summary>
	private static int k_ChallengeTimes;

	public UnityAction<List<CharacterData>> onSetFormation
	{
		set
		{
			m_UIChallengeArenaSetFormation.onSetFormation = value;
		}
	}

	/// <summary>
	/// Each assignment adds another click listener rather than replacing the one already there.
	/// </summary>
	public UnityAction onTapAttack
	{
		set
		{
			m_BtnAttack.onClick.AddListener(value);
		}
	}

	/// <summary>
	/// Starts as an empty delegate, so the dialogs can invoke it before the logic class assigns a
	/// handler.
	/// </summary>
	public UnityAction onTapGetReward = delegate
	{
	};

	public UnityAction onTapEsc
	{
		set
		{
			m_BtnEsc.onClick.AddListener(value);
		}
	}

	public void CloseVFX()
	{
		m_ObjVsEffect.SetActive(false);
	}

	/// <summary>
	/// The checks run in order and only the first match acts: an unclaimed reward, then no
	/// formation set, then a return from battle, then an ended run, and otherwise the battle panel.
	/// </summary>
	public void Refresh(bool isBackFromBattle)
	{
		// On a return from battle the stored count is kept, so the comparison below can see
		// whether the fight used up a challenge.
		if (!isBackFromBattle)
		{
			k_ChallengeTimes = GameData.GetInstance().GetCurrentChallengeArenaChallengeTimes();
		}
		ChallengeArenaStatus currentChallengeArenaStatus = GameData.GetInstance().GetCurrentChallengeArenaStatus();
		if (GameData.GetInstance().IsLastChallengeArenaBattleRewardNotGet())
		{
			OpenRegisterUI(false);
			PopGetReward();
		}
		else if (!GameData.GetInstance().IsChallengeArenaFormationSet())
		{
			OpenRegisterUI(true);
		}
		else if (isBackFromBattle)
		{
			OpenBattleUI();
			if (currentChallengeArenaStatus == ChallengeArenaStatus.Failed)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${LOC_TRIALROAD_19}"));
			}
			else if (k_ChallengeTimes > GameData.GetInstance().GetCurrentChallengeArenaChallengeTimes())
			{
				k_ChallengeTimes = GameData.GetInstance().GetCurrentChallengeArenaChallengeTimes();
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${LOC_TRIALROAD_20}"));
			}
			else
			{
				LegendRoot.GetInstance().PopConfirmIconDialog(LocalizationManager.GetInstance().GetString("${LOC_TRIALROAD_3}"), LocalizationManager.GetInstance().GetString("${LOC_TRIALROAD_10}"), LegendItemIcon.Create(GameData.GetInstance().GetLastChallengeArenaReward()), null, delegate(Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
				{
					alertDialog.Cancel();
					// Only button 1 on a beaten run goes on to claim the reward; other buttons
					// just close the dialog.
					if (whichButton == 1 && currentChallengeArenaStatus == ChallengeArenaStatus.Beat)
					{
						OpenRegisterUI(false);
						PopGetReward();
					}
				});
			}
		}
		else if (currentChallengeArenaStatus == ChallengeArenaStatus.Failed || currentChallengeArenaStatus == ChallengeArenaStatus.Beat || currentChallengeArenaStatus == ChallengeArenaStatus.RewardGotten)
		{
			OpenRegisterUI(false);
			// Failed and reward-gotten runs only show the ended panel; a beaten run also offers
			// its reward.
			if (currentChallengeArenaStatus == ChallengeArenaStatus.Beat)
			{
				PopGetReward();
			}
		}
		else
		{
			OpenBattleUI();
		}
	}

	private void OpenRegisterUI(bool enableRegisterButton)
	{
		m_UIChallengeArenaSetFormation.gameObject.SetActive(false);
		m_UIChallengeArenaBattle.gameObject.SetActive(false);
		m_UIChallengeArenaRegister.gameObject.SetActive(true);
		m_UIChallengeArenaRegister.SetRegisterEnable(enableRegisterButton);
	}

	private void OpenBattleUI()
	{
		m_UIChallengeArenaSetFormation.gameObject.SetActive(false);
		m_UIChallengeArenaRegister.gameObject.SetActive(false);
		m_UIChallengeArenaBattle.gameObject.SetActive(true);
		m_UIChallengeArenaBattle.Refresh();
		m_GoDisableGiveUp.SetActive(GameData.GetInstance().IsFirstChallengeArenaBattle());
		m_BtnGiveUp.gameObject.SetActive(!GameData.GetInstance().IsFirstChallengeArenaBattle());
		m_BtnAttack.gameObject.SetActive(GameData.GetInstance().GetCurrentChallengeArenaChallengeTimes() > 0);
		m_GoDisableAttack.gameObject.SetActive(GameData.GetInstance().GetCurrentChallengeArenaChallengeTimes() == 0);
	}

	private void OpenSetFormationUI()
	{
		m_UIChallengeArenaRegister.gameObject.SetActive(false);
		m_UIChallengeArenaBattle.gameObject.SetActive(false);
		m_UIChallengeArenaSetFormation.gameObject.SetActive(true);
		m_UIChallengeArenaSetFormation.Refresh();
	}

	/// <summary>
	/// The register button opens formation setup, and give-up asks for confirmation showing the
	/// total rewards before it claims them.
	/// </summary>
	private void Awake()
	{
		m_BtnRegister.onClick.AddListener(delegate
		{
			OpenSetFormationUI();
		});
		m_BtnGiveUp.onClick.AddListener(delegate
		{
			LegendRoot.GetInstance().PopQueryIconDialog(LocalizationManager.GetInstance().GetString("${LOC_TRIALROAD_4}"), LocalizationManager.GetInstance().GetString("${LOC_TRIALROAD_5}"), LegendItemIcon.Create(GameData.GetInstance().GetCurrentChallengeArenaTotalRewards()), delegate(Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
			{
				alertDialog.Cancel();
				if (whichButton == 1)
				{
					onTapGetReward();
				}
			});
		});
	}

	/// <summary>
	/// Button 1 claims the current total rewards through onTapGetReward; other buttons only close
	/// the dialog.
	/// </summary>
	private void PopGetReward()
	{
		LegendRoot.GetInstance().PopConfirmIconDialog(LocalizationManager.GetInstance().GetString("${LOC_TRIALROAD_11}"), LocalizationManager.GetInstance().GetString("${LOC_TRIALROAD_10}"), LegendItemIcon.Create(GameData.GetInstance().GetCurrentChallengeArenaTotalRewards()), null, delegate(Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
		{
			alertDialog.Cancel();
			if (whichButton == 1)
			{
				onTapGetReward();
			}
		});
	}
}
