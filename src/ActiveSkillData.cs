/*
 * Wraps one row of the active-skill table at a given level and exposes it through ISkillData for
 * skill display and upgrade screens. Instances come only from CreateSkillData, which looks the row
 * up by id and level and returns null when none exists. Description text is built by substituting
 * placeholder tokens in localized strings with values from the row, its buffs and their
 * conditions. The static helpers turn the chosen material items into an upgrade success percentage
 * and a money cost, with list overloads and dictionary overloads where the value is a stack count.
 */
using UnityEngine;
using static g.txt.TXTFactory;
using System.Collections.Generic;
using legend.battle.logic;

public class ActiveSkillData : ISkillData
{
    /// <summary>
    /// Table row for this skill at m_SkillLv; every table-backed getter reads from it, and
    /// CreateSkillData only builds an instance when the row exists.
    /// </summary>
    TXTskill m_TxtSkill;

    /// <summary>
    /// Level the row was fetched for; it is also passed to buff upgrading so that buff values shown
    /// in descriptions follow the skill level.
    /// </summary>
    int m_SkillLv = 0;

    bool m_IsUnlock = false;

    /// <summary>
    /// Rarity supplied by the caller; it is only handed back through unlockRare and nothing here
    /// checks it.
    /// </summary>
    ConstantCharacterRare m_UnlockRare;

    private ActiveSkillData(TXTskill txtSkill, int skillLv, ConstantCharacterRare unlockRare, bool isUnlock)
    {
        this.m_TxtSkill = txtSkill;
        this.m_SkillLv = skillLv;
        this.m_IsUnlock = isUnlock;
        this.m_UnlockRare = unlockRare;
    }

    #region ISkillData接口实现

    public int skillId
    {
        get { return m_TxtSkill.id; }
    }

    /// <summary>
    /// Casts the raw attribute column to AttributeType; the material ids and sprite names below all
    /// switch on this value.
    /// </summary>
    public AttributeType attrilbuteType
    {
        get { return (AttributeType)m_TxtSkill.attrribute; }
    }

    public int lv
    {
        get { return m_SkillLv; }
    }

    public int maxlv
    {
        get { return m_TxtSkill.skill_max; }
    }

    /// <summary>
    /// True only when the level equals skill_max exactly.
    /// </summary>
    public bool isMaxLv
    {
        get { return m_TxtSkill.skill_max == this.lv; }
    }

    public ConstantCharacterRare unlockRare
    {
        get { return m_UnlockRare; }
    }

    #endregion ISkillData接口实现

    public string nextLvDesc
    {
        // Builds a temporary skill one level higher and returns its full description, so the
        // preview reads the next level's row; at max level the fixed text is returned instead.
        // Rarity does not matter because the temporary object is only described.
        get
        {
            if (isMaxLv)
            {
                return "无";
            }
            return CreateSkillData(skillId, lv + 1, ConstantCharacterRare.Normal).GetSkillDesc();
        }
    }

    

    /// <summary>
    /// Material template id chosen by attribute; any attribute other than the five listed gives 0.
    /// The second and third material properties follow the same pattern with their own ids.
    /// </summary>
    public int upgradeMaterial1TemplateId
    {
        get
        {
            switch (attrilbuteType)
            {
                case AttributeType.Physical:
                    return 17001;
                case AttributeType.Magic:
                    return 17004;
                case AttributeType.Health:
                    return 17007;
                case AttributeType.Buff:
                    return 17010;
                case AttributeType.PhysicalAndMagic:
                    return 17014;
                default:
                    return 0;
            }
        }
    }

    public int upgradeMaterial2TemplateId
    {
        get
        {
            switch (attrilbuteType)
            {
                case AttributeType.Physical:
                    return 17002;
                case AttributeType.Magic:
                    return 17005;
                case AttributeType.Health:
                    return 17008;
                case AttributeType.Buff:
                    return 17011;
                case AttributeType.PhysicalAndMagic:
                    return 17015;
                default:
                    return 0;
            }
        }
    }

    public int upgradeMaterial3TemplateId
    {
        get
        {
            switch (attrilbuteType)
            {
                case AttributeType.Physical:
                    return 17003;
                case AttributeType.Magic:
                    return 17006;
                case AttributeType.Health:
                    return 17009;
                case AttributeType.Buff:
                    return 17012;
                case AttributeType.PhysicalAndMagic:
                    return 17016;
                default:
                    return 0;
            }
        }
    }

    /// <summary>
    /// The fourth material id is the same for every attribute.
    /// </summary>
    public int upgradeMaterial4TemplateId
    {
        get
        {
            return 17013;
        }
    }

    #region ISkillData Method

    public string GetSkillName()
    {
        return LocalizationManager.GetInstance().GetString(m_TxtSkill.name);
    }

    public string GetSkillDesc()
    {
        // Joins the two description parts with no separator.
        return GetSkillDesc1() + GetSkillDesc2();
    }

    /// <summary>
    /// Replaces tokens kind by kind, each check running on the result of the previous replacement:
    /// %d1 and %d2 take damage and health factor, %dBn_1 and %dBn_2 take the range and percent
    /// values of buff n, %dCn the condition text, %dTn the buff turns and %dR the times_1 column.
    /// </summary>
    public string GetSkillDesc1()
    {
        string tempResult = LocalizationManager.GetInstance().GetString(m_TxtSkill.description);
        if (tempResult.Contains("%d1"))
        {
            tempResult = tempResult.Replace("%d1", string.Empty + m_TxtSkill.damage);
        }
        if (tempResult.Contains("%d2"))
        {
            tempResult = tempResult.Replace("%d2", string.Empty + m_TxtSkill.health_factor);
        }
        // A buff is only built when its token prefix appears, so texts without buff tokens skip
        // the buff table lookups. For example, '%dB1_2' with a buff whose percent value is 15
        // becomes '15'.
        if (tempResult.Contains("%dB1"))
        {
            Buff buffOne = CreateBuff(m_TxtSkill.buff_1);           
            if(tempResult.Contains("%dB1_1"))
            {tempResult = tempResult.Replace("%dB1_1", string.Empty + buffOne.buffRangeValue);}
            if (tempResult.Contains("%dB1_2"))
            { tempResult = tempResult.Replace("%dB1_2", string.Empty + buffOne.buffPercentValue);}
        }
        if (tempResult.Contains("%dB2"))
        {
            Buff buffTwo = CreateBuff(m_TxtSkill.buff_2);
            if (tempResult.Contains("%dB2_1"))
            { tempResult = tempResult.Replace("%dB2_1", string.Empty + buffTwo.buffRangeValue); }
            if (tempResult.Contains("%dB2_2"))
            { tempResult = tempResult.Replace("%dB2_2", string.Empty + buffTwo.buffPercentValue); } 
        }
        if (tempResult.Contains("%dB3"))
        {
            Buff buffThree = CreateBuff(m_TxtSkill.buff_3);
            if (tempResult.Contains("%dB3_1"))
            { tempResult = tempResult.Replace("%dB3_1", string.Empty + buffThree.buffRangeValue); }
            if (tempResult.Contains("%dB3_2"))
            { tempResult = tempResult.Replace("%dB3_2", string.Empty + buffThree.buffPercentValue); } 
        }
        if (tempResult.Contains("%dC1"))
        {
            tempResult = tempResult.Replace("%dC1", string.Empty + ConditionReader.GetInstance().GetConditionDesc(m_TxtSkill.buff_1_condition));
        }
        if (tempResult.Contains("%dC2"))
        {
            tempResult = tempResult.Replace("%dC2",string.Empty + ConditionReader.GetInstance().GetConditionDesc(m_TxtSkill.buff_2_condition));
        }
        if (tempResult.Contains("%dC3"))
        {
            tempResult = tempResult.Replace("%dC3", string.Empty + ConditionReader.GetInstance().GetConditionDesc(m_TxtSkill.buff_3_condition));
        }
        if (tempResult.Contains("%dT1"))
        {
            tempResult = tempResult.Replace("%dT1", string.Empty + m_TxtSkill.buff_1_turns);
        }
        if (tempResult.Contains("%dT2"))
        {
            tempResult = tempResult.Replace("%dT2", string.Empty + m_TxtSkill.buff_2_turns);
        }
        if (tempResult.Contains("%dT3"))
        {
            tempResult = tempResult.Replace("%dT3", string.Empty + m_TxtSkill.buff_3_turns);
        }
        if (tempResult.Contains("%dR"))
        {
            tempResult = tempResult.Replace("%dR", string.Empty + m_TxtSkill.times_1);
        }

        return tempResult;
    }

    public string GetSkillDesc2()
    {
        // The second part hands any %dB tokens to BuffReader, which receives only the text,
        // instead of using the buffs built from this skill.
        string tempResult = LocalizationManager.GetInstance().GetString(m_TxtSkill.description2);
        if (tempResult.Contains("%dB"))
        {
            tempResult = BuffReader.GetInstance().ReplaceString(tempResult);
        }
        return tempResult;
    }

    public int GetSkillLevel()
    {
        return m_SkillLv;
    }

    public string GetIconSpriteName()
    {
        // Pads the icon number to three digits, so icon 7 gives 'skill007'.
        return "skill" + m_TxtSkill.icon.ToString("000");
    }

    public string GetElementSpriteName()
    {
        // Frame sprite per attribute; an unlisted attribute gives an empty string, as does
        // GetTypeSpriteName below.
        switch (attrilbuteType)
        {
            case AttributeType.Physical:
                return "iconframe_armer";
            case AttributeType.Magic:
                return "iconframe_magic";
            case AttributeType.Health:
                return "iconframe_curer";
            case AttributeType.Buff:
                return "iconframe_priest";
            case AttributeType.PhysicalAndMagic:
                return "iconframe_enchant";
            default:
                return string.Empty;
        }
    }

    public string GetTypeSpriteName()
    {
        switch (attrilbuteType)
        {
            case AttributeType.Physical:
                return "skillicon_action";
            case AttributeType.Magic:
                return "skillicon_magicattack";
            case AttributeType.Health:
                return "skillicon_curer";
            case AttributeType.Buff:
                return "skillicon_priestattack";
            case AttributeType.PhysicalAndMagic:
                return "skillicon_enchantattack";
            default:
                return string.Empty;
        }
    }

    public string GetRangeSpriteName()
    {
        // Maps the single-letter range codes A, F, L, M and S to sprite names; any other code
        // gives an empty string.
        if (m_TxtSkill.range.Equals("A"))
        {
            return "skillicon_a";
        }
        else if (m_TxtSkill.range.Equals("F"))
        {
            return "skillicon_f";
        }
        else if (m_TxtSkill.range.Equals("L"))
        {
            return "skillicon_l";
        }
        else if (m_TxtSkill.range.Equals("M"))
        {
            return "skillicon_m";
        }
        else if (m_TxtSkill.range.Equals("S"))
        {
            return "skillicon_s";
        }
        return string.Empty;
    }

    public bool isUnlock()
    {
        return m_IsUnlock;
    }

    public string GetUnlockDesc()
    {
        // Returns the same localized text for every active skill, whatever its lock state.
        return LocalizationManager.GetInstance().GetString("${UI_CHA_50}");
    }


    #endregion ISkillData Method

    #region Extern Method

    /// <summary>
    /// Sums the counts of all entries regardless of which items they are; six or more in total is
    /// enough. Counts 2 and 4 give true, 2 and 3 give false, and an empty dictionary gives false.
    /// </summary>
    public bool IsTheseMaterialCountEnough(Dictionary<NormalItemData, int> materialDic)
    {
        int sum = 0;
        foreach (KeyValuePair<NormalItemData, int> kv in materialDic)
        {
            sum += kv.Value;
        }
        return sum >=6 ? true : false;
    }

    /// <summary>
    /// Builds a battle Buff from the buff table row and its type row plus fields of the skill row,
    /// then lets BuffFactory adjust it for this skill's level before its values are read into
    /// descriptions.
    /// </summary>
    private Buff CreateBuff(int buffId)
    {
        TXTbuff tgBuff = BuffReader.GetInstance().GetTable(buffId);
        TXTbuff_type tgBuffType = BuffTypeReader.GetInstance().GetTable(tgBuff.buff_type);

        Buff buff = BuffFactory.GetInstance().CreateBuff((BuffType)tgBuff.buff_type);
        buff.buffID = m_TxtSkill.buff_1;
        buff.skillID = skillId;
        buff.buffCondition = (BuffCondition)m_TxtSkill.buff_1_condition;
        buff.buffRangeValue = tgBuff.range_value;
        buff.buffPercentValue = tgBuff.per_value;
        buff.effectType = tgBuffType.effect_type;
        buff.buffEffect = tgBuffType.buff_effect;
        buff.duration = m_TxtSkill.buff_1_turns;
        buff.buffTarget = (BuffTarget)m_TxtSkill.buff_1_target;
        BuffFactory.GetInstance().UpgradeBuff(tgBuff, buff, lv);
        return buff;
    }


    /// <summary>
    /// Returns null when the table has no row for this id and level, so callers must check the
    /// result.
    /// </summary>
    public static ActiveSkillData CreateSkillData(int skillId, int skillLv = 1,
        ConstantCharacterRare unlockRare = ConstantCharacterRare.Normal, bool isUnlock = true)
    {
        TXTskill txtSkill = SkillReader.GetInstance().GetTable(skillId, skillLv);
        if (txtSkill != null )
        {
            ActiveSkillData skillData = new ActiveSkillData(txtSkill, skillLv, unlockRare, isUnlock);
            return skillData;            
        }
        return null;
    }

    public static int CalUpgradeChance(ActiveSkillData skillData, List<NormalItemData> materialList)
    {
        // Success percentage: the listed items' total skill points times 100, divided by the
        // points needed at the current level with integer division, capped at 100. Needing 200
        // with items worth 50 and 100 gives 150 * 100 / 200 = 75. A repeated item counts once per
        // entry, and needed points of 0 give 0.
        int lvUpNeedPoint = SkillLvUpReader.GetInstance().GetLvUpPoint(skillData.lv);
        int oldskillLvOutPoint = 0;
        foreach (NormalItemData item in materialList)
	    {
		    oldskillLvOutPoint += item.skillPoint;
	    }

        return lvUpNeedPoint != 0 ? Mathf.Min(oldskillLvOutPoint * 100 / lvUpNeedPoint, 100) : 0;
    }

    public static int CalUpgradeChance(ActiveSkillData skillData, Dictionary<NormalItemData, int> materialDic)
    {
        // Same as the list overload, but each item's points are multiplied by its count; one item
        // worth 40 with count 3 adds 120.
        int lvUpNeedPoint = SkillLvUpReader.GetInstance().GetLvUpPoint(skillData.lv);
        int oldskillLvOutPoint = 0;
        foreach (KeyValuePair<NormalItemData, int> kv in materialDic)
        {
            oldskillLvOutPoint += kv.Key.skillPoint * kv.Value;
        }
        return lvUpNeedPoint != 0 ? Mathf.Min(oldskillLvOutPoint * 100 / lvUpNeedPoint, 100) : 0;
    }

    public static int CalUpgradeMoney(List<NormalItemData> itemList)
    {
        // Cost is the sum of item prices, one per list entry.
        int allPrice = 0;
        foreach (NormalItemData item in itemList)
        {
            allPrice += item.price;
        }
        return allPrice;
    }

    public static int CalUpgradeMoney(Dictionary<NormalItemData, int> materialDic)
    {
        // Adds price times count per entry; price 100 with count 2 adds 200.
        int allPrice = 0;
        foreach (KeyValuePair<NormalItemData, int> kv in materialDic)
        {
            allPrice += kv.Key.price * kv.Value;
        }
        return allPrice;
    }

    #endregion Extern Method
}
