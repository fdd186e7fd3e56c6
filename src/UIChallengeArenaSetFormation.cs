using System.Collections.Generic;
using Libra.Unity.UI;
# if UNITY_EDITOR
using UnityEditor;
# endif
using UnityEngine;
using UnityEngine.UI;
public class UIChallengeArenaSetFormation : MonoBehaviour, ComIconLayoutGroup.IUpdateHandler
{
	// UI 物件參照
	[SerializeField]
	private Text m_TxtCondition;
	[SerializeField]
	private Button m_BtnEsc;
	[SerializeField]
	private Button m_BtnSetFormation;

	[SerializeField]
	private ComIcon[] m_IconList;

	[SerializeField]
	private ComIconLayoutGroup m_CharacterLayout;

	// 物件過濾器
	[SerializeField]
	private ComCharFilterDropdown m_ComCharFilterDropdown;

	// 物件排序器
	[SerializeField]
	private ComCharSortDropdown m_ComCharSortDropdown;

	// 角色多選集合
	private ComMultiCharSelect m_CharacterLayoutSelect;

	// 目前陣式編排
	private const int m_FormationCharacterCount = 6;
	private List<CharacterData> m_FormationList = new List<CharacterData>();

	// 回呼函式
	public UnityEngine.Events.UnityAction onTapEsc { set { this.m_BtnEsc.onClick.AddListener(value); } }

	public UnityEngine.Events.UnityAction<List<CharacterData>> onSetFormation =
		(List<CharacterData> setFormationCharacterDataIdxList) => { };

	public void UpdateIconView(Dictionary<Libra.Unity.UI.IconView, ComIcon> dic)
	{
		foreach (var pair in dic)
		{
			var iv = pair.Key;
			var ci = pair.Value;

			if (iv is LegendCharIcon)
			{
				CharacterData characterData = (CharacterData)pair.Key.obj;
				ci.AddSubView("bp", new LegendSubBPIcon(characterData));
			}
		}
	}

	// Function
	public void Init()
	{
	}

	// 刷新
	public void Refresh()
	{
		// ============
		// [過濾組件]
		// ============
		var charFilter = new CharFilter();
		m_ComCharFilterDropdown.Init(charFilter, () => { m_CharacterLayout.Build(); });

		// ============
		// [排序組件]
		// ============
		var charSort = new ChallengeArenaCharSort();
		m_ComCharSortDropdown.Init(charSort, () => { m_CharacterLayout.Build(); });

		// ============
		// [選取器]
		// ============
		m_CharacterLayoutSelect = ComSelect.Build<ComMultiCharSelect>(m_CharacterLayout.gameObject);
		m_CharacterLayoutSelect.selectLimit = m_FormationCharacterCount;
		m_CharacterLayoutSelect.onCheckCanInclude = (iconView) =>
		{
			CharacterData charData = (CharacterData)iconView.obj;
			int battlePointLimit = GameData.GetInstance().GetChallengeArenaBattlePointLimit();
			return charData.battlePoint >= battlePointLimit;
		};
		m_CharacterLayoutSelect.onSelectIconFinish = (iconView, bSelect) =>
		{
			if (bSelect)
			{
				for (int i = 0, iMax = m_FormationList.Count; i < iMax; ++i)
				{
					if (m_FormationList[i] == null)
					{
						m_FormationList[i] = (CharacterData)iconView.obj;
						break;
					}
				}
			}
			else
			{
				for (int i = 0, iMax = m_FormationList.Count; i < iMax; ++i)
				{
					if (m_FormationList[i] != null &&
						m_FormationList[i].Equals((CharacterData)iconView.obj))
					{
						m_FormationList[i] = null;
						break;
					}
				}
			}

			RefreshFormation();
		};

		m_CharacterLayout.SetSelectHandler(m_CharacterLayoutSelect);
		m_CharacterLayout.SetIconData(LegendCharIcon.Create(GameData.GetInstance().GetCharacterList()));
		m_CharacterLayout.SetFilterHandler(charFilter);
		m_CharacterLayout.SetSortHandler(charSort);
		m_CharacterLayout.Build();

		RefreshFormation();
	}

	private void RefreshFormation()
	{
		for (int i = 0, iMax = m_IconList.Length; i < iMax; ++i)
		{
			bool hasCharacter = m_FormationList[i] != null;

			if (hasCharacter)
			{
				SetupFormationIcon(m_FormationList[i], m_IconList[i]);
				m_IconList[i].gameObject.GetComponent<DragMe>().enabled = true;
			}
			else
			{
				m_IconList[i].ClearIcon();
				m_IconList[i].gameObject.GetComponent<DragMe>().enabled = false;
			}
		}
	}

	private void SetupFormationIcon(CharacterData characterData, ComIcon comIcon)
	{
		LegendCharIcon iconView = (LegendCharIcon)LegendCharIcon.Create(characterData);
		iconView.enableLongTouchForDetail = false;
		comIcon.SetupIcon(iconView);
		comIcon.AddSubView("bp", new LegendSubBPIcon(characterData));

		var touchCtrl = ComTapObject.SetupTouch(comIcon.gameObject);
		touchCtrl.onTap = (_) =>
		{
			m_CharacterLayoutSelect.ClearSelect(characterData);
		};
	}

	void Awake()
	{
		this.m_BtnSetFormation.onClick.AddListener(() =>
		{
			int nonEmptyCnt = 0;
			foreach (var charData in m_FormationList)
			{
				if (charData != null)
					++nonEmptyCnt;
			}

			//至少要有一個
			if (nonEmptyCnt > 0)
				onSetFormation(m_FormationList);
		});

		this.m_TxtCondition.text = LocalizationManager.GetInstance().GetString("${LOC_TRIALROAD_2}", GameData.GetInstance().GetChallengeArenaBattlePointLimit());

		for (int i = 0; i < m_FormationCharacterCount; ++i)
		{
			m_FormationList.Add(null);
		}

		for (int i = 0, iMax = m_IconList.Length; i < iMax; ++i)
		{
			SetupDrop(m_IconList[i]);
		}
	}

	private void SetupDrop(ComIcon comIcon)
	{
		DragMe dragMe = comIcon.gameObject.GetComponent<DragMe>();
		dragMe.onDrop = (obj) =>
		{
			int dstIdx = -1;
			int srcIdx = -1;

			ComIcon srcIcon = obj.GetComponent<ComIcon>();
			if (srcIcon != null)
			{
				for (int i = 0, iMax = m_IconList.Length; i < iMax; ++i)
				{
					if (srcIcon.Equals(m_IconList[i]))
					{
						srcIdx = i;
					}

					if (comIcon.Equals(m_IconList[i]))
					{
						dstIdx = i;
					}
				}

				if (dstIdx > -1 && srcIdx > -1)
				{
					var tempData = m_FormationList[dstIdx];
					m_FormationList[dstIdx] = m_FormationList[srcIdx];
					m_FormationList[srcIdx] = tempData;

					RefreshFormation();
				}
			}
		};
	}

	#region Filter & Sort

	private class ChallengeArenaCharSort : CharSort
	{
		public override List<IconView> Sort(List<IconView> list)
		{
			List<IconView> retList = base.Sort(list);
			List<IconView> tempList = new List<IconView>();

			int battlePointLimit = GameData.GetInstance().GetChallengeArenaBattlePointLimit();

			foreach (var iconView in retList)
			{
				CharacterData charData = (CharacterData)iconView.obj;
				if (charData.battlePoint < battlePointLimit)
				{
					tempList.Add(iconView);
				}
			}

			foreach (var iconView in tempList)
			{
				retList.Remove(iconView);
				retList.Add(iconView);
			}

			return retList;
		}
	}
	#endregion
}
