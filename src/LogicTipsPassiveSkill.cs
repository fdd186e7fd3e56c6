/*
 * Opens the passive-skill tip panel: loads its prefab, makes the close button call Finish, and
 * fills the panel with the skill passed to the constructor.
 */
using UnityEngine;
using Libra.Unity.UI;

public class LogicTipsPassiveSkill : LIBUnityUIObj<UITipsPassiveSkill>
{
    private ISkillData m_SkillData;

    public LogicTipsPassiveSkill(ISkillData skillData) {
        m_SkillData = skillData;
    }

    protected override void OnCreate() {
        base.OnCreate();

        SetPrefab("UI/Tips/UITipsPassiveSkill");
        UIScript.onTapEsc = Finish;
        UIScript.Refresh(m_SkillData);
    }

    protected override bool GetPop() {
        return true;
    }
}
