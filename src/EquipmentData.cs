/*
 * Models one equipment instance: its level and exp come from the server record, and its stats come
 * from table base values scaled by level and rarity plus secondary attributes. RefreshValue must
 * run whenever the record or level changes, because it rebuilds the main and secondary ability
 * lists and the cached hp, str, int, def, res and spd totals. Upgrade works on a copy of the
 * record: it adds the exp from the materials, raises the level and returns a new object. The
 * nested ability classes read the owning equipment's current level to compute values and lock
 * state.
 */
using System.Collections.Generic;
using static g.txt.TXTFactory;
using legend.battle.logic;
using g.formula;
using com.tellaren.legend.net.protocol;

/// <summary>
/// Keeps its own reference to the same PItem the base receives, so level and exp reads see every
/// edit made to that record.
/// </summary>
public class EquipmentData : BaseTxtItemData
{
	private TXTequipment m_TxtEquipment;
	private PItem m_PItem;
	private List<MainAbilityData> m_MainAbilityList;
	private List<SubAbilityData> m_SubAbilityList;
	private SubAbilityData m_SpecialAbility;
	private int m_Hp;
	private int m_Mp;
	private int m_Str;
	private int m_Int;
	private int m_Def;
	private int m_Res;
	private int m_Spd;
	private bool m_IsNew;
	

	public EquipmentData(PItem pItem)
		: base(pItem)
	{
		m_PItem = pItem;
		m_IsNew = GameData.GetInstance().IsThisEquipmentNew(pItem.id);
		RefreshValue();
	}

	public byte lv
	{
		get {
			return (byte)m_PItem.lv;
		}
	}

	/// <summary>
	/// Read from the upgrade-exp table, the same for every equipment regardless of rarity.
	/// </summary>
	public byte maxlv
	{
		get {
			return (byte)EquipmentUpgradeExpReader.GetInstance().GetEquipmentMaxLevel();
		}
	}

	public bool isMaxlv
	{
		get {
			return lv == maxlv;
		}
	}

	public short exp
	{
		get {
			return m_PItem.exp;
		}
	}

	/// <summary>
	/// Exp needed to leave the current level, looked up by level and rarity.
	/// </summary>
	public short maxExp
	{
		get {
			return GetMaxExp(lv);
		}
	}

	public List<MainAbilityData> mainAbility
	{
		get {
			return m_MainAbilityList;
		}
	}

	public List<SubAbilityData> subAbility
	{
		get {
			return m_SubAbilityList;
		}
	}

	public SubAbilityData specialAbility
	{
		get {
			return m_SpecialAbility;
		}
	}

	/// <summary>
	/// Returns an empty string for any item type other than the four equipment slots.
	/// </summary>
	public string signIconSpriteName
	{
		get {
			switch (itemType)
			{
                case ConstantItemType.Helmet:
                return "icon_equipf";

                case ConstantItemType.Weapon:
                return "icon_equipw";

                case ConstantItemType.Armor:
                return "icon_equipa";

                case ConstantItemType.Accessory:
                return "icon_equipd";

                default:
				return string.Empty;
			}
		}
	}

    public PassiveSkillData skill
    {
        get
        {
            return PassiveSkillData.CreateSkillData(m_TxtEquipment.skill_1);
        }
    }

	public int hp
	{
		get {
			return m_Hp;
		}
	}

	public int mp
	{
		get {
			return m_Mp;
		}
	}

	public int str
	{
		get {
			return m_Str;
		}
	}

	public int def
	{
		get {
			return m_Def;
		}
	}

	public int inte
	{
		get {
			return m_Int;
		}
	}

	public int res
	{
		get {
			return m_Res;
		}
	}

	public int spd
	{
		get {
			return m_Spd;
		}
	}

	/// <summary>
	/// Exp this item gives when consumed as material: all exp spent to reach the current level plus
	/// current exp, scaled by a percent formula, plus the table base exp. For example, at level 3
	/// with level costs 100 and 200 and exp 50 the sum is 350; with a scale of 80 and a base of 10
	/// the result is 10 + 350*80/100 = 290.
	/// </summary>
	public override short expSupply
	{
		get
		{
			short totleExp = 0;
			for (int i = 1; i < lv; i++)
			{
				totleExp += GetMaxExp(i);
			}
			totleExp += exp;

			totleExp = (short)(m_TxtEquipment.exp + (totleExp * GFormula.runFormula(ConstantData.Frm_Equip_Exp_Transfer_Scale)) / 100d);
			return totleExp;
		}
	}

	public override bool isNew
	{
		get {
			return m_IsNew;
		}
	}

    public CharacterData owner
    {
        get {
			return GameData.GetInstance().GetEquipmentOwner(id);
        }
    }

	public void RefreshNew()
	{
		m_IsNew = GameData.GetInstance().IsThisEquipmentNew(m_PItem.id);
	}

	public void RefreshValue()
	{
		m_TxtEquipment = (TXTequipment)ItemReader.GetInstance().GetTable(m_PItem.itemId);

		m_MainAbilityList = new List<MainAbilityData>();
		// The totals are zeroed so that repeated refreshes do not accumulate.
		m_Hp = m_Mp = m_Str = m_Int = m_Def = m_Res = m_Spd = 0;
		// Only stats with a positive table value get a main ability entry; mp is never filled here
		// and stays 0.
		if (m_TxtEquipment.hp > 0)
		{
			MainAbilityData mad = new MainAbilityData(this, ConstantAbility.Hp, m_TxtEquipment.hp);
			m_MainAbilityList.Add(mad);
			m_Hp = mad.GetValue();
		}

		if (m_TxtEquipment.str > 0)
		{
			MainAbilityData mad = new MainAbilityData(this, ConstantAbility.Str, m_TxtEquipment.str);
			m_MainAbilityList.Add(mad);
			m_Str = mad.GetValue();
		}

		if (m_TxtEquipment.inte > 0)
		{
			MainAbilityData mad = new MainAbilityData(this, ConstantAbility.Int, m_TxtEquipment.inte);
			m_MainAbilityList.Add(mad);
			m_Int = mad.GetValue();
		}

		if (m_TxtEquipment.def > 0)
		{
			MainAbilityData mad = new MainAbilityData(this, ConstantAbility.Def, m_TxtEquipment.def);
			m_MainAbilityList.Add(mad);
			m_Def = mad.GetValue();
		}


		if (m_TxtEquipment.res > 0)
		{
			MainAbilityData mad = new MainAbilityData(this, ConstantAbility.Res, m_TxtEquipment.res);
			m_MainAbilityList.Add(mad);
			m_Res = mad.GetValue();
		}


		if (m_TxtEquipment.spd > 0)
		{
			MainAbilityData mad = new MainAbilityData(this, ConstantAbility.Spd, m_TxtEquipment.spd);
			m_MainAbilityList.Add(mad);
			m_Spd = mad.GetValue();
		}

		m_SubAbilityList = new List<SubAbilityData>();
		// The id array sets how many secondaries exist; if the value array is null or shorter, the
		// remaining base values are 0.
		int idLength = m_PItem.secondaryId != null ? m_PItem.secondaryId.Length : 0;
		int valueLength = m_PItem.secondaryValue != null ? m_PItem.secondaryValue.Length : 0;
		for (int i = 0; i < idLength; i++)
		{
			byte id = (byte)m_PItem.secondaryId[i];
			short baseValue = i >= valueLength ? (short)0 : m_PItem.secondaryValue[i];
			// Slot indexes start at 1 and decide each secondary's unlock level.
			SubAbilityData sad = new SubAbilityData(this, id, baseValue, (byte)(i + 1));
			// Only these six types add to the stat totals; other types are still listed but add
			// nothing.
			switch(sad.abilityType)
			{
				case ConstantSubAbility.Hp:
					m_Hp += sad.GetValue();
					break;
				
				case ConstantSubAbility.Str:
					m_Str += sad.GetValue();
					break;

				case ConstantSubAbility.Int:
					m_Int += sad.GetValue();
					break;

				case ConstantSubAbility.Def:
					m_Def += sad.GetValue();
					break;

				case ConstantSubAbility.Res:
					m_Res += sad.GetValue();
					break;

				case ConstantSubAbility.Spd:
					m_Spd += sad.GetValue();
					break;
			}
			m_SubAbilityList.Add(sad);
		}

		// Passing index 0 gives an unlock level of 0, so the special ability never counts as
		// locked.
		if (m_TxtEquipment.specific_secondary_attribute_id > 0)
		{
			m_SpecialAbility = new SubAbilityData(this, (byte)m_TxtEquipment.specific_secondary_attribute_id, 
				m_PItem.specificSecondaryAttributeValue, 0);
		}


	}

	/// <summary>
	/// At max level this returns the same object unchanged; otherwise it returns a new object and
	/// leaves this one as it is.
	/// </summary>
	public EquipmentData Upgrade(List<BaseTxtItemData> materialList)
	{
		if (isMaxlv)
		{
			return this;
		}
		PItem pItem = new PItem();
		pItem.copyfrom(m_PItem);
		// expData wraps the same pItem, so the exp and level edits below are read back through
		// expData's properties.
		EquipmentData expData = new EquipmentData(pItem);
		foreach (BaseTxtItemData data in materialList)
		{
			pItem.exp += data.expSupply;
		}
		// Each pass spends one level's cost. For example, exp 250 at level 1 with costs 100 and
		// 200 reaches level 2 with 150 left, then stops because 150 < 200.
		while(expData.lv < maxlv && expData.exp >= expData.maxExp)
		{
			pItem.exp -= expData.maxExp;
			pItem.lv += 1;
		}
		// Any exp left over at max level is discarded.
		if (expData.lv == maxlv)
		{
			pItem.exp = 0;
		}
		// Rebuilds the stats for the new level, since the constructor computed them at the old
		// level.
		expData.RefreshValue();
		return expData;
	}

	/// <summary>
	/// A limit of 0 lets anyone equip, a limit of 1 needs the character's group to equal
	/// limit_value, and any other limit forbids equipping.
	/// </summary>
	public bool IsCanEquip(CharacterData charData)
	{
		return m_TxtEquipment.limit == 0 || 
			(m_TxtEquipment.limit == 1 && m_TxtEquipment.limit_value == charData.group);
	}

	private short GetMaxExp(int _lv)
	{
		return EquipmentUpgradeExpReader.GetInstance().GetUpgradeExp(_lv, (int)rare);
	}

	public static bool IsEquipmentData(PItem pItem)
	{
		TXTbaseitem txt = ItemReader.GetInstance().GetTable(pItem.itemId);
		return txt is TXTequipment;
	}

	/// <summary>
	/// A table base stat whose value is scaled by the owner's current level and rarity each time
	/// GetValue is read.
	/// </summary>
	public class MainAbilityData : IAbilityData
	{
		private EquipmentData m_EData;
		private ConstantAbility m_AbilityType;
		private int m_MaxValue;

		internal MainAbilityData(EquipmentData eData, ConstantAbility abilityType, int maxValue)
		{
			m_EData = eData;
			m_AbilityType = abilityType;
			m_MaxValue = maxValue;
		}
		public ConstantAbility abilityType
		{
			get {
				return m_AbilityType;
			}
		}
		public string GetIconSpriteName()
		{
			return ConstantData.GetAbilityIconSpriteName(m_AbilityType);
		}
		public string GetName()
		{
			return Localization.GetAbilityName(m_AbilityType);
		}
		/// <summary>
		/// Applies an integer percent scale and truncates: base 120 with a scale of 150 gives 180.
		/// </summary>
		public int GetValue()
		{
			return m_MaxValue * EquipmentUpgradeReader.GetInstance().GetEquipmentScale(m_EData.lv,
				(int)m_EData.rare) / 100;
		}

		public string GetTxtValue()
		{
			return string.Empty + GetValue();
		}
	}

	/// <summary>
	/// A secondary attribute given by a byte id, with its base value and slot index; index 0 marks
	/// the special attribute.
	/// </summary>
	public class SubAbilityData : IAbilityData
	{
		private EquipmentData m_EData;
		private byte m_Id;
		private byte m_IndexAttribute;
		private short m_BaseValue;

		internal SubAbilityData(EquipmentData eData, byte id, short baseValue, byte index)
		{
			m_EData = eData;
			m_Id = id;
			m_BaseValue = baseValue;
			m_IndexAttribute = index;
		}

		public byte id{ 
			get{return m_Id;}
		}

		public ConstantSubAbility abilityType
		{
			get {
				return (ConstantSubAbility)m_Id;
			}
		}

		public byte unlockLevel
		{
			get {
				if (m_IndexAttribute > 0)
				{
					return EquipmentUpgradeExpReader.GetInstance().GetUnlockSecondaryAttributeLevel(m_IndexAttribute);
				}
				return 0;
			}
		}

		/// <summary>
		/// Compared against the owner's current level, so the result changes after Upgrade and
		/// RefreshValue.
		/// </summary>
		public bool isLock
		{
			get {
				return m_EData.lv < unlockLevel;
			}
		}


		public string GetIconSpriteName()
		{
			return SecondaryAttributeReader.GetInstance().GetTable(m_Id).icon;
		}
		public string GetName()
		{
			return LocalizationManager.GetInstance().GetString(SecondaryAttributeReader.GetInstance().GetTable(m_Id).secondary_attribute_name);
		}
		/// <summary>
		/// Applies the attribute table's percent scale and truncates: base 40 with a scale of 250
		/// gives 100.
		/// </summary>
		public int GetValue()
		{
			return m_BaseValue * SecondaryAttributeReader.GetInstance().GetTable(m_Id).scale / 100;
		}


		public string GetTxtValue()
		{
			return string.Empty + GetValue();
		}

		/// <summary>
		/// For display type 1 the formula output is in tenths of a percent, so 125 becomes "12.5%";
		/// other types show the number unchanged.
		/// </summary>
		public string GetDisplayValue(int newValue)
		{
			TXTsecondary_attribute sa = SecondaryAttributeReader.GetInstance().GetTable(m_Id);
			if (sa.display_type == 1)
			{
				float d = (float)GFormula.runFormula(sa.formula, newValue) / 10f;
				return d.ToString("0.0") + "%";
			}
			return newValue.ToString();
		}

		/// <summary>
		/// Uses the same formatting as the overload above, applied to this attribute's own computed
		/// value.
		/// </summary>
		public string GetDisplayValue()
		{
			int value = GetValue();
			TXTsecondary_attribute sa = SecondaryAttributeReader.GetInstance().GetTable(m_Id);
			if (sa.display_type == 1)
			{
				string d = sa.formula;
				double[] formula = new double[]{value};
				float s=(float)GFormula.runFormula(d, formula) / 10f;
				return
					((float)s).ToString("0.0") + "%";
			}
			return value.ToString();
		}
	}

	

}
