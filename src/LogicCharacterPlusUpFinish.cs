/// <summary>
/// Shows a popup comparing a character before and after plus-up, using the two CharacterData
/// objects supplied by the caller. Esc finishes it, and GetPop reports true to the base class.
/// </summary>
public class LogicCharacterPlusUpFinish : Libra.Unity.UI.LIBUnityUIObj<UICharacterPlusUpFinish>
{
    private CharacterData m_PrevCharacter;
    private CharacterData m_NextCharacter;

    public LogicCharacterPlusUpFinish(CharacterData prev, CharacterData next)
    {
        m_PrevCharacter = prev;
        m_NextCharacter = next;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacterPlusUpFinish");

        UIScript.onTapEsc = Finish;
        UIScript.Refresh(m_PrevCharacter, m_NextCharacter);
    }

    protected override bool GetPop()
    {
        return true;
    }
}
