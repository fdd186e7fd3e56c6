/// <summary>
/// Shows a popup for a failed skill level-up, filled from the given ISkillData. Esc finishes it,
/// and GetPop reports true to the base class.
/// </summary>
public class LogicCharacterSkillLevelUpFailure : Libra.Unity.UI.LIBUnityUIObj<UICharacterSkillLevelUpFailure>
{
    private ISkillData m_SkillData;

    public LogicCharacterSkillLevelUpFailure(ISkillData skillData)
    {
        m_SkillData = skillData;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacterSkillLevelUpFailure");

        UIScript.onTapEsc = Finish;
        UIScript.Refresh(m_SkillData);
    }

    protected override bool GetPop()
    {
        return true;
    }
}
