/// <summary>
/// Runs the character plus-up screen. On request it snapshots the character, then applies the
/// plus-up locally during the CharacterEDU1 tutorial or sends a CharacterPlusUpRequest. Both paths
/// reach OnMsg_CharacterPlusUp, which refreshes the view and plays the success animation. When the
/// animation finishes, a LogicCharacterPlusUpFinish popup opens with the before and after data. On
/// destroy the screen re-enables buttons on sibling EDU panels found by name under the same parent.
/// </summary>
public class LogicCharacterPlusUp : ComCharacterEDU<UICharacterPlusUp>
{
    private CharacterData m_LastCharData;

    public LogicCharacterPlusUp(CharacterData charData) : base(charData)
    {
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacterPlusUp");

        UIScript.onTapCloseAll = Finish;
        UIScript.onCharacterPlusUp = () =>
        {
            UnityEngine.Debug.Log("觉醒 ");
            // The copy keeps the pre-upgrade state for the result popup, since characterData
            // itself is changed afterwards.
            m_LastCharData = CharacterData.Copy(characterData);
            if (TutorialManagerHelper.IsTutorialRunning(TutorialType.CharacterEDU1)) {
                GameData.GetInstance().Player.goldCoin -= characterData.plusMoney;
                characterData.PCharacter.plus += 1;
                // The tutorial path deducts plusMoney and raises plus by one locally, then calls
                // the handler with a null response.
                OnMsg_CharacterPlusUp(null);
            } else {
                Libra.Unity.NetworkManager.GetHandler ().SendRequest (new CharacterPlusUpRequest (characterData));
            }
        };

        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1026, OnMsg_CharacterPlusUp);

        RefreshUI();
    }

    protected override void OnDestroy()
    {
        UnityEngine.Transform charEDUBG;
        // These sibling lookups run before base.OnDestroy while UIScript's transform is still
        // reachable. A missing panel is skipped.
        charEDUBG = UIScript.gameObject.transform.parent.Find("UICharacterEDUBG");
        if (charEDUBG != null)
        {
            charEDUBG.GetComponent<UICharacterEDUBG>().EnableVoiceAnd2DBtns(true);
        }

        UnityEngine.Transform charDetail;
        charDetail = UIScript.gameObject.transform.parent.Find("UICharacterEDU");
        if (charDetail != null)
        {
            charDetail.GetComponent<UICharacterEDUBase>().SetLeftBtn(true);
            charDetail.GetComponent<UICharacterEDUBase>().SetRightBtn(true);
        }

        base.OnDestroy();

        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1026, OnMsg_CharacterPlusUp);
    }

    private void OnMsg_CharacterPlusUp(Libra.Unity.LResponse response)
    {
        characterData.UpdateAtrribute();
        RefreshUI();
        UIScript.PlayPlusUpSuccess(()=>
        {
            // When the popup is destroyed, the UI resumes from the success animation.
            LogicCharacterPlusUpFinish logic = new LogicCharacterPlusUpFinish(m_LastCharData, characterData);
            logic.onObjDestroy = () =>
            {
                UIScript.ResumeFromPlay();
            };
            LegendRoot.GetInstance().ActiveObj(logic);
        });
    }

    private void RefreshUI()
    {
        UIScript.Refresh(characterData);
    }
}
