/// <summary>
/// Shows a popup for a completed skill level-up, passing the skill together with its previous and
/// new levels to the UI. Esc finishes it, and GetPop returns true.
/// </summary>
public class LogicCharacterSkillLevelUpFinish : Libra.Unity.UI.LIBUnityUIObj<UICharacterSkillLevelUpFinish>
{
    private ISkillData m_SkillData;
    private int m_PrevLv;
    private int m_NextLv;

    public LogicCharacterSkillLevelUpFinish(ISkillData skillData, int prevLv, int nextLv)
    {
        m_SkillData = skillData;
        m_PrevLv = prevLv;
        m_NextLv = nextLv;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacterSkillLevelUpFinish");

        UIScript.onTapEsc = Finish;
        UIScript.Refresh(m_SkillData, m_PrevLv, m_NextLv);
    }

    protected override bool GetPop()
    {
        return true;
    }
}
