/*
 * Fills the arena battle panel from game data with four icon grids: the player's formation, the
 * enemy formation, the total rewards and the next reward. Null entries in a formation become blue
 * or red placeholders, so every slot keeps its place. As update handler for the two formation
 * grids, this class adds a battle point sub-view to each character icon.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIChallengeArenaBattle : MonoBehaviour, ComIconLayoutGroup.IUpdateHandler
{
	/// <summary>
	/// Placeholder for an empty slot in the player's formation, drawn at the sprite's native size.
	/// </summary>
	private class BlueGridIcon : LegendBaseIcon
	{
		public override void OnView()
		{
			Image image = GetImage("Avatar", true);
			IconHelper.SetImage(image, "icon_emptyblue");
			image.SetNativeSize();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			Image image = GetImage("Avatar", true);
			Object.DestroyImmediate(image.gameObject);
		}
	}

	/// <summary>
	/// Placeholder for an empty slot in the enemy formation.
	/// </summary>
	private class RedGridIcon : LegendBaseIcon
	{
		public override void OnView()
		{
			Image image = GetImage("Avatar", true);
			IconHelper.SetImage(image, "icon_emptyred");
			image.SetNativeSize();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			Image image = GetImage("Avatar", true);
			Object.DestroyImmediate(image.gameObject);
		}
	}

	private const int m_FormationCharacterCount = 6;

	[SerializeField]
	private Button m_BtnEsc;

	[SerializeField]
	private ComIconLayoutGroup m_FormationLayout;

	[SerializeField]
	private ComIconLayoutGroup m_EnemyLayout;

	[SerializeField]
	private ComIconLayoutGroup m_TotalRewardsLayout;

	[SerializeField]
	private ComIconLayoutGroup m_NextRewardLayout;

	[SerializeField]
	private Text m_TxtChallengeTimes;

	public UnityAction onTapEsc
	{
		set
		{
			m_BtnEsc.onClick.AddListener(value);
		}
	}

	/// <summary>
	/// Only character icons get the battle point sub-view; placeholder icons in the dictionary are
	/// skipped.
	/// </summary>
	public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
	{
		foreach (KeyValuePair<IconView, ComIcon> item in dic)
		{
			IconView key = item.Key;
			ComIcon value = item.Value;
			if (key is LegendCharIcon)
			{
				CharacterData charData = (CharacterData)item.Key.obj;
				value.AddSubView("bp", new LegendSubBPIcon(charData));
			}
		}
	}

	public void Init()
	{
	}

	/// <summary>
	/// The formation grids use this class as update handler and the reward grids use
	/// ItemCountUpdate; each grid is rebuilt from fresh data on every call.
	/// </summary>
	public void Refresh()
	{
		List<CharacterData> challengeArenaFormation = GameData.GetInstance().GetChallengeArenaFormation();
		List<CharacterData> currentChallengeArenaEnemyFormation = GameData.GetInstance().GetCurrentChallengeArenaEnemyFormation();
		m_FormationLayout.SetUpdateHandler(this);
		m_FormationLayout.SetIconData(CreateCharacterIconList(challengeArenaFormation, true));
		m_FormationLayout.Build();
		m_EnemyLayout.SetUpdateHandler(this);
		m_EnemyLayout.SetIconData(CreateCharacterIconList(currentChallengeArenaEnemyFormation, false));
		m_EnemyLayout.Build();
		m_TotalRewardsLayout.SetIconData(LegendItemIcon.Create(GameData.GetInstance().GetCurrentChallengeArenaTotalRewards()));
		m_TotalRewardsLayout.SetUpdateHandler(new ItemCountUpdate());
		m_TotalRewardsLayout.Build();
		m_NextRewardLayout.SetIconData(LegendItemIcon.Create(GameData.GetInstance().GetNextChallengeArenaReward()));
		m_NextRewardLayout.SetUpdateHandler(new ItemCountUpdate());
		m_NextRewardLayout.Build();
	}

	/// <summary>
	/// The output has one icon per input entry, nulls included: for example [A, null, B] on the
	/// player side gives a character icon, a blue placeholder and a character icon.
	/// </summary>
	private List<IconView> CreateCharacterIconList(List<CharacterData> characterDataList, bool blue)
	{
		List<IconView> list = new List<IconView>();
		foreach (CharacterData characterData in characterDataList)
		{
			if (characterData == null)
			{
				if (blue)
				{
					list.Add(new BlueGridIcon());
				}
				else
				{
					list.Add(new RedGridIcon());
				}
			}
			else
			{
				list.Add(LegendCharIcon.Create(characterData));
			}
		}
		return list;
	}

	private void Awake()
	{
		// The challenge text is filled once, with the reward reduction percent read when the panel
		// wakes.
		m_TxtChallengeTimes.text = LocalizationManager.GetInstance().GetString("${LOC_TRIALROAD_9}", GameData.GetInstance().GetChallengeArenaRewardReducePercent());
	}
}
