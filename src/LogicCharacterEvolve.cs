/*
 * Drives the evolve screen for one character. An evolve tap snapshots the character, then either
 * applies the evolution locally during the CharacterEDU1 tutorial or sends a request. Both paths
 * end in OnMsg_CharacterUpdate, which plays the animation and then opens the finish screen with
 * the before and after data.
 */
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using com.tellaren.legend.net.protocol;

public class LogicCharacterEvolve : LIBUnityUIObj<UICharacterEvolve>
{
    private CharacterData m_CharData;

    /// <summary>
    /// Copy taken just before evolving, so the finish screen can show the previous state.
    /// </summary>
    private CharacterData m_LastCharData;

    public LogicCharacterEvolve(CharacterData charData)
    {
        m_CharData = charData;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacterEvolve", string.Empty);
        UIScript.onTapEsc = delegate
        {
            Finish();
        };
        UIScript.onCharacterEvolve = delegate()
        {
            Debug.Log("进化");
            m_LastCharData = CharacterData.Copy(m_CharData);
            // Tutorial path: the evolve cost is taken from gold, and only the evolved character id
            // is copied into the current PCharacter before it is re-initialised. Player.portrait
            // is also increased by one.
            if (TutorialManagerHelper.IsTutorialRunning(TutorialType.CharacterEDU1))
            {
                GameData.GetInstance().Player.goldCoin -= m_CharData.evolveCost;
                PCharacter temp = m_CharData.evolvedCharacter.PCharacter;
                this.m_CharData.PCharacter.characterId = temp.characterId;
                this.m_CharData.Init(this.m_CharData.PCharacter);
                GameData.GetInstance().Player.portrait += 1;
                OnMsg_CharacterUpdate(null);
            }
            else
            {
                NetworkManager.GetHandler().SendRequest(new CharacterEvolveRequest(m_CharData));
            }
        };
        NetworkManager.GetHandler().RegisterResponseReceiver(1025, OnMsg_CharacterUpdate);
        RefreshUI();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1025, OnMsg_CharacterUpdate);
    }

    private void OnMsg_CharacterUpdate(LResponse response)
    {
        m_CharData.UpdateAtrribute(0);
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME20");
        UIScript.PlayEvolve(new UnityEngine.Events.UnityAction(() =>
        {
            var temp = new LogicCharacterEvolveFinish(m_LastCharData, m_CharData);
            temp.onObjDestroy = () =>
            {
                // When the finish screen closes, a character with no further evolution closes this
                // screen. Otherwise the screen is reset and redrawn for the next step.
                if (m_CharData.evolvedCharacter == null)
                    Finish();
                else
                {
                    UIScript.ResetEvolve();
                    RefreshUI();
                }
            };
            LegendRoot.GetInstance().ActiveObj(temp);
        }));
    }

    private void RefreshUI()
    {
        UIScript.Refresh(m_CharData);
    }
}
