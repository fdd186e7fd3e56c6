/*
 * Shows the level-up panel for one LevelUpInfo and closes it from the panel's escape button. When
 * it is destroyed after reaching a level above 5, it asks for the comment box.
 */
using Libra.Unity.UI;

public class LogicLevelUp : LIBUnityUIObj<UILevelUp>
{
    private LevelUpInfo m_LevelInfo;

    public LogicLevelUp(LevelUpInfo info)
    {
        this.m_LevelInfo = info;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        base.SetPrefab("UI/UILevelUp", string.Empty);
        UIScript.onTapEsc = base.Finish;
        UIScript.Refresh(this.m_LevelInfo);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Strictly greater: reaching level 6 triggers the comment box, reaching level 5 does not.
        if (this.m_LevelInfo.nextLv > 5)
        {
            ComentBoxManager.NeedPopComentBox();
        }
    }

    protected override bool GetPop()
    {
        return true;
    }
}
