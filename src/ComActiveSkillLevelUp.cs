/*
 * Lets the player pick materials for levelling up one active skill and submit them. SetSkill loads
 * a skill, resets the selection and redraws everything. Tapping one of the four material icons
 * adds a single unit to a list capped at six. Tapping a selected icon removes it, and each change
 * recomputes chance, price and both icon grids. The upgrade button groups the picks by template,
 * fetches item data for them from GameData, checks level, money and emptiness, then hands the
 * items to onLevelUpSkill. SetSkill must run before any tap or click, because it creates
 * m_SelectMaterialList.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class ComActiveSkillLevelUp : MonoBehaviour,
	ComIconLayoutGroup.ISupplementalIcon,
	ComIconLayoutGroup.IUpdateHandler
{
	[SerializeField]
	private Libra.Unity.UI.ComIcon m_SkillIcon;
	[SerializeField]
	private ComLabel m_NameLabel;
	[SerializeField]
	private ComExp m_SkillLv;
	[SerializeField]
	private ComLabel m_PrevLvSkillIntro;
	[SerializeField]
	private ComLabel m_NextLvSkillIntro;
	[SerializeField]
	private ComIconLayoutGroup m_ComMaterialLayout;
	[SerializeField]
	private ComLabel m_PriceLabel;
	[SerializeField]
	private ComLabel m_UpgradeChanceLabel;
	[SerializeField]
	private Image m_ImgUpgradeChance;
	[SerializeField]
	private Button m_BtnUpgrade;
	[SerializeField]
	private GameObject m_GoDisbaleUpgrade;

	[SerializeField]
	private GameObject[] m_GoNextLv;
	[SerializeField]
	private ComIconLayoutGroup m_SelectedMaterialLayout;

	private const int MaxSelectedMaterial = 6;
	private ActiveSkillData m_SelectedSkillData;
	/// <summary>
	/// Holds one entry per picked unit, so a template picked twice appears twice.
	/// </summary>
	private List<NormalItemData> m_SelectMaterialList;

	public delegate void LevelUpSkill(ActiveSkillData skillData, List<NormalItemData> list);

	/// <summary>
	/// Starts as an empty lambda, so it can be invoked even when no listener has been assigned.
	/// </summary>
	public LevelUpSkill onLevelUpSkill =
		(skillData, list) => { };

	public void Init()
	{
	}

	private void Awake()
	{
		ComSingleSelectOnlyTap selectHandler;

		selectHandler = ComSelect.Build<ComSingleSelectOnlyTap>(m_SelectedMaterialLayout.gameObject);
		selectHandler.onSelect = (iconView) =>
		{
			// Removes the first entry that Equals the tapped icon's data. Redrawing both grids
			// then frees that unit's count again.
			m_SelectMaterialList.Remove((NormalItemData)iconView.obj);
			RefreshPriceAndChance();
			RefreshMaterial();
			RefreshSelectedMaterial();
		};
		m_SelectedMaterialLayout.SetSelectHandler(selectHandler);
		m_SelectedMaterialLayout.SetSupplementalIcon(this);

		selectHandler = ComSelect.Build<ComSingleSelectOnlyTap>(m_ComMaterialLayout.gameObject);
		selectHandler.onSelect = (iconView) =>
		{
			// A tap is silently ignored once six units are selected.
			if (m_SelectMaterialList.Count < MaxSelectedMaterial)
			{
				NormalItemData itemData = (NormalItemData)iconView.obj;
				// Adds only while owned count exceeds units already picked. Owning 3 with 3 picked
				// gives 0, so the tap does nothing.
				if (itemData.GetCount() - GetSelectedMaterialCountById(itemData.itemid) > 0)
				{
					// Stores a fresh single-unit item of the template rather than the tapped
					// icon's data, passing the current list size as the last argument.
					m_SelectMaterialList.Add((NormalItemData)BaseTxtItemData.Create(itemData.itemid, (short)1, false, m_SelectMaterialList.Count));
					RefreshPriceAndChance();
					RefreshMaterial();
					RefreshSelectedMaterial();
				}
			}
		};
		m_ComMaterialLayout.SetSelectHandler(selectHandler);
		m_ComMaterialLayout.SetUpdateHandler(this);

		m_BtnUpgrade.onClick.AddListener(() =>
		{
			List<NormalItemData> list = new List<NormalItemData>();
			// Tallies picks per template, so A, A, B gives {A: 2, B: 1}, and each template is
			// fetched once with its count.
			Dictionary<int, int> countMap = new Dictionary<int, int>();

			foreach (var data in m_SelectMaterialList)
			{
				if (!countMap.ContainsKey(data.itemid))
				{
					countMap.Add(data.itemid, 0);
				}

				countMap[data.itemid] = countMap[data.itemid] + 1;
			}

			foreach (var pair in countMap)
			{
				var templateId = pair.Key;
				var count = pair.Value;
				var itemList = GameData.GetInstance().GetSelectedItemDataListByTemplateId(templateId, count);

				foreach (var item in itemList)
				{
					list.Add((NormalItemData)item);
				}
			}

			int money = ActiveSkillData.CalUpgradeMoney(m_SelectMaterialList);
			// Checks run in order: max level, then funds, then an empty fetched list. Only when
			// all three pass does the callback fire.
			if (m_SelectedSkillData.isMaxLv)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_62}"));
			}
			else if (GameData.GetInstance().money < money)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_6}"));
			}
			else if (list.Count == 0)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_60}"));
			}
			else
			{
				onLevelUpSkill(m_SelectedSkillData, list);
			}
		});
	}

	public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
	{
		foreach (var pair in dic)
		{
			NormalItemData itemData = (NormalItemData)pair.Key.obj;
			// Shows owned minus already picked. Zero is coloured red and any other number white.
			int itemCount = itemData.GetCount() - GetSelectedMaterialCountById(itemData.itemid);
			pair.Value.AddSubView("count", new LegendSubNumIcon(itemCount, itemCount != 0 ? "FFFFFFFF" : "FF3B31FF"));
		}
	}

	// Function
	public int GetMinIconCount()
	{
		// Same value as the selection cap.
		return MaxSelectedMaterial;
	}

	public IconView CreateSupplementalIcon()
	{
		return new LegendItemGridIcon();
	}

	public void SetSkill(ActiveSkillData skillData)
	{
		this.m_SelectedSkillData = skillData;

		// Replacing the list drops every pick made for a previous skill.
		m_SelectMaterialList = new List<NormalItemData>();
		m_NameLabel.SetLabel(m_SelectedSkillData.GetSkillName());
		m_SkillIcon.SetupIcon(LegendSkillIcon.Create(m_SelectedSkillData, true, false, 20));
		m_SkillLv.RefreshLv(m_SelectedSkillData.lv, m_SelectedSkillData.lv + 1);
		m_PrevLvSkillIntro.SetLabel(m_SelectedSkillData.GetSkillDesc());
		m_NextLvSkillIntro.SetLabel(m_SelectedSkillData.nextLvDesc);
		// 技能昇級後內容及其他欄位都改變
		foreach (GameObject go in m_GoNextLv)
		{
			// 改變其內部物件的狀態，確保第二排的文字與其他欄位狀態改變
			go.SetActive(!skillData.isMaxLv);
		}

		m_BtnUpgrade.gameObject.SetActive(!skillData.isMaxLv);
		m_GoDisbaleUpgrade.SetActive(skillData.isMaxLv);
		RefreshPriceAndChance();
		RefreshMaterial();
		RefreshSelectedMaterial();
	}

	private IconView CreateMaterialIcon(int templateId)
	{
		// The icon's count is the total owned of the template, narrowed to short.
		IconView icon = LegendItemIcon.Create(BaseTxtItemData.Create(
			templateId,
			(short)GameData.GetInstance().GetItemTotalByTemplateId(templateId),
			false, 0),
			false
		);
		return icon;
	}

	private void RefreshPriceAndChance()
	{
		// Chance
		int chance = ActiveSkillData.CalUpgradeChance(m_SelectedSkillData, m_SelectMaterialList);
		m_UpgradeChanceLabel.SetLabel(chance + "%");
		// Maps a percent to the 0–1 fill, so 35 becomes 0.35.
		m_ImgUpgradeChance.fillAmount = chance / 100f;

		// Price
		int price = ActiveSkillData.CalUpgradeMoney(m_SelectMaterialList);
		m_PriceLabel.SetLabelCompare(price, GameData.GetInstance().money);
	}

	private void RefreshMaterial()
	{
		List<IconView> iconViewList = new List<IconView>();
		// Always shows exactly four material slots, in the skill's fixed order.
		iconViewList.Add(CreateMaterialIcon(m_SelectedSkillData.upgradeMaterial1TemplateId));
		iconViewList.Add(CreateMaterialIcon(m_SelectedSkillData.upgradeMaterial2TemplateId));
		iconViewList.Add(CreateMaterialIcon(m_SelectedSkillData.upgradeMaterial3TemplateId));
		iconViewList.Add(CreateMaterialIcon(m_SelectedSkillData.upgradeMaterial4TemplateId));

		m_ComMaterialLayout.SetIconData(iconViewList);
		m_ComMaterialLayout.Build();
	}

	private void RefreshSelectedMaterial()
	{
		List<IconView> iconViewList = new List<IconView>();
		foreach (NormalItemData data in m_SelectMaterialList)
		{
			iconViewList.Add(LegendItemIcon.Create(data, true));
		}

		m_SelectedMaterialLayout.SetIconData(iconViewList);
		m_SelectedMaterialLayout.Build();
	}

	private int GetSelectedMaterialCountById(int itemId)
	{
		int count = 0;
		foreach (NormalItemData data in m_SelectMaterialList)
		{
			if (data.itemid == itemId)
			{
				count++;
			}
		}

		return count;
	}
}
