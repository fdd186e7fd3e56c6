/*
 * Wraps one passive-skill table row behind ISkillData, adding which of a character's passive slots
 * it fills and the character's upgrade bonus so that lock state and unlock text can be worked out.
 * Instances come from the two CreateSkillData overloads, which return null when the table has no
 * row for the id. The level is fixed at 1 and all sprite names are empty. The description
 * substitutes row values into localized text and passes buff tokens to BuffReader.
 */
using UnityEngine;
using static g.txt.TXTFactory;
using g.formula;
using legend.battle.logic;

public class PassiveSkillData : ISkillData
{
    TXTpassivity m_TxtPassivity;

    /// <summary>
    /// Slot index; 1, 2 and 3 select the unlock rule in isUnlock and GetUnlockDesc, and any other
    /// value leaves the skill locked with no unlock text.
    /// </summary>
    int m_IndexSkill;

    /// <summary>
    /// 角色升级加成
    /// </summary>
    int m_CharacterPlus;

    private PassiveSkillData(TXTpassivity txtPassivity, int indexSkill, int characterPlus)
    {
        this.m_TxtPassivity = txtPassivity;
        this.m_IndexSkill = indexSkill;
        this.m_CharacterPlus = characterPlus;
    }

    /// <summary>
    /// Defaults to slot 1 with no bonus, so a skill built this way is always unlocked.
    /// </summary>
    private PassiveSkillData(TXTpassivity txtPassivity)
    {
        this.m_TxtPassivity = txtPassivity;
        this.m_IndexSkill = 1;
        this.m_CharacterPlus = 0;
    }

    #region ISkillData接口实现
    public int skillId
    {
        get { return m_TxtPassivity.id; }
    }
    #endregion ISkillData接口实现

    #region ISkillData Method

    public string GetSkillName()
    {
        return LocalizationManager.GetInstance().GetString(m_TxtPassivity.name);
    }

    public string GetSkillDesc()
    {
        // Each token is replaced by a single row column, checked in order on the text produced so
        // far.
        string tempResult = LocalizationManager.GetInstance().GetString(m_TxtPassivity.description);
        if (tempResult.Contains("%dX"))
        {
            int numResult = m_TxtPassivity.x;
            tempResult = tempResult.Replace("%dX", string.Empty + numResult);
        }
        if (tempResult.Contains("%dY"))
        {
            int numResult = m_TxtPassivity.y;
            tempResult = tempResult.Replace("%dY", string.Empty + numResult);
        }
        if (tempResult.Contains("%dZ"))
        {
            int numResult = m_TxtPassivity.z;
            tempResult = tempResult.Replace("%dZ", string.Empty + numResult);
        }
        // %dRH must be replaced before %dR because %dR is its prefix; in the other order '%dRH'
        // would become the rate followed by 'H'.
        if (tempResult.Contains("%dRH"))
        {
            int numResult = m_TxtPassivity.rate_hero;
            tempResult = tempResult.Replace("%dRH", string.Empty + numResult);
        }
        if (tempResult.Contains("%dR"))
        {
            int numResult = m_TxtPassivity.rate;
            tempResult = tempResult.Replace("%dR", string.Empty + numResult);
        }
        if (tempResult.Contains("%dT"))
        {
            int numResult = m_TxtPassivity.turns;
            tempResult = tempResult.Replace("%dT", string.Empty + numResult);
        }
        if (tempResult.Contains("%dB"))
        {
            // Buff tokens go to BuffReader, which receives only the text.
            tempResult = BuffReader.GetInstance().ReplaceString(tempResult);
        }

        return tempResult;

    }

    public int GetSkillLevel()
    {
        return 1;
    }

    public string GetIconSpriteName()
    {
        return string.Empty;
    }

    public string GetElementSpriteName()
    {
        return string.Empty;
    }

    public string GetTypeSpriteName()
    {
        return string.Empty;
    }

    public string GetRangeSpriteName()
    {
        return string.Empty;
    }

    public bool isUnlock()
    {
        bool isUnlock = false;
        // Slot 1 is always unlocked; slots 2 and 3 unlock once the bonus reaches the formula
        // threshold, so a threshold of 5 with bonus 5 unlocks and bonus 4 does not.
        switch (m_IndexSkill)
        {
            case 1:
                isUnlock = true;
                break;
            case 2:
                isUnlock = (m_CharacterPlus >= GFormula.runIntFormula(ConstantData.Frm_Second_P_Skill_Unlock_Plus_Lv));
                break;
            case 3:
                isUnlock = (m_CharacterPlus >= GFormula.runIntFormula(ConstantData.Frm_Third_P_Skill_Unlock_Plus_Lv));
                break;
        }
        return isUnlock;
    }

    public string GetUnlockDesc()
    {
        string unlockDesc = string.Empty;
        // Slot 1 and unknown indexes give an empty string; slots 2 and 3 format the same localized
        // text with their own threshold.
        switch (m_IndexSkill)
        {
            case 1:
                break;
            case 2:
                unlockDesc = LocalizationManager.GetInstance().GetString("${UI_CHA_38}", GFormula.runIntFormula(ConstantData.Frm_Second_P_Skill_Unlock_Plus_Lv));
                break;
            case 3:
                unlockDesc = LocalizationManager.GetInstance().GetString("${UI_CHA_38}", GFormula.runIntFormula(ConstantData.Frm_Third_P_Skill_Unlock_Plus_Lv));
                break;
        }
        return unlockDesc;
    }


    #endregion ISkillData Method

    #region Extern Method

    public static PassiveSkillData CreateSkillData(int skillId, int indexSkill, int characterPlus)
    {
        // Returns null when no row exists for the id; the slot and bonus are stored as given
        // without range checks.
        TXTpassivity txtPassivity = legend.battle.logic.PassivityReader.GetInstance().GetTable(skillId);
        if (txtPassivity != null)
        {
            PassiveSkillData skillData = new PassiveSkillData(txtPassivity, indexSkill, characterPlus);
            return skillData;
        }
        return null;
    }

    public static PassiveSkillData CreateSkillData(int skillId)
    {
        // Same lookup, building the slot-1, zero-bonus form.
        TXTpassivity txtPassivity = legend.battle.logic.PassivityReader.GetInstance().GetTable(skillId);
        if (txtPassivity != null)
        {
            PassiveSkillData skillData = new PassiveSkillData(txtPassivity);
            return skillData;
        }
        return null;
    }

    #endregion Extern Method
}
