/*
 * Popup showing a character before and after evolving. When it closes, the evolve screen's
 * onObjDestroy callback decides whether to close or reset.
 */
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using com.tellaren.legend.net.protocol;

public class LogicCharacterEvolveFinish : LIBUnityUIObj<UICharacterEvolveFinish>
{
    private CharacterData m_PrevCharacter;

    private CharacterData m_NextCharacter;

    public LogicCharacterEvolveFinish(CharacterData prev, CharacterData next)
    {
        m_PrevCharacter = prev;
        m_NextCharacter = next;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacterEvolveFinish", string.Empty);
        UIScript.onTapEsc = delegate
        {
            Finish();
        };
        UIScript.Refresh(m_PrevCharacter, m_NextCharacter);
    }

    protected override bool GetPop()
    {
        return true;
    }
}
