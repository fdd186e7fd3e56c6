/*
 * Wraps the character list screen and chooses which characters to show from the game data, from a
 * given CharacterData list, or by wrapping raw PCharacter records. It forwards the caller's
 * select, exit and Esc callbacks to the UI, and it fills the UI one frame after creation.
 */
using System.Collections;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;

public class LogicCharacterList : Libra.Unity.UI.LIBUnityUIObj<UICharacterList>
{
    public UIBaseCharacterList.SelectCharacter onSelectCharacter;
    public UICharacterList.ExitUI onEixtFormation;
    public UICharacterList.ExitUI onEscEvents;

    private List<CharacterData> m_NeedShowCharacters;

    public LogicCharacterList()
    {
        m_NeedShowCharacters = GameData.GetInstance().GetCharacterList();
    }

    public LogicCharacterList(List<CharacterData> charDataList)
    {
        m_NeedShowCharacters = charDataList;
    }

    /// <summary>
    /// Each PCharacter is wrapped as a Self-owned CharacterData. The clicked id is stored globally
    /// and is reset to -1 in OnDestroy.
    /// </summary>
    public LogicCharacterList(List<PCharacter> chars, int clickedId = -1)
    {
        m_NeedShowCharacters = new List<CharacterData>();

        foreach (var c in chars)
        {
            m_NeedShowCharacters.Add(new CharacterData(c, legend.battle.logic.CharacterOwnership.Self, null));
        }

        BattleOriginalInfo.GetInstance().ChangingCharacterID = clickedId;
    }

    public void RefreshData()
    {
        // The coroutine runs on the LegendRoot instance rather than on this object.
        LegendRoot.GetInstance().StartCoroutine(RefreshUI());
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacterList");

        UIScript.onTapEsc = () =>
        {
            // Any caller-supplied Esc handler runs before the screen finishes.
            if (onEscEvents != null)
            {
                onEscEvents();
            }
            Finish();
        };
        UIScript.onSelectCharacter = onSelectCharacter;
        UIScript.onExitFormation = onEixtFormation;

        RefreshData();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        BattleOriginalInfo.GetInstance().ChangingCharacterID = -1;
    }

    private IEnumerator RefreshUI()
    {
        // This waits one frame before pushing data into the UI script.
        yield return 0;

        // A null list leaves the UI unrefreshed.
        if (m_NeedShowCharacters != null)
        {
            UIScript.Refresh(m_NeedShowCharacters);
        }
    }

    public void ShowExitFormationBtn()
    {
        UIScript.ShowExitFormationBtn();
    }
}
