/*
 * Opens the active-skill tip panel: loads its prefab, makes the close button call Finish, and
 * fills the panel with the skill passed to the constructor.
 */
using UnityEngine;
using Libra.Unity.UI;

public class LogicTipsActiveSkill : LIBUnityUIObj<UITipsActiveSkill>
{
    private ISkillData m_SkillData;

    public LogicTipsActiveSkill(ISkillData skillData) {
        m_SkillData = skillData;
    }

    protected override void OnCreate() {
        base.OnCreate();

        SetPrefab("UI/Tips/UITipsActiveSkill");
        UIScript.onTapEsc = Finish;
        UIScript.Refresh(m_SkillData);
    }

    protected override bool GetPop() {
        return true;
    }
}
