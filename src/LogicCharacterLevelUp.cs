/// <summary>
/// Runs the character level-up screen on a ComCharacterEDU base and connects its UI callbacks to
/// the network or tutorial paths. When the UI asks to level up, it records the current level.
/// During the CharacterEDU1 tutorial it applies gold cost, level and exp locally. Otherwise it
/// sends a CharacterLvUpRequest. Both paths end in OnMsg_CharacterUpdate, which refreshes the view
/// and picks the feedback by comparing the new level with the recorded one.
/// </summary>
public class LogicCharacterLevelUp : ComCharacterEDU<UICharacterLevelUp>
{
    private int m_PrevCharacterLv;

    public LogicCharacterLevelUp(CharacterData charData) : base(charData)
    {
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacterLevelUp");

        UIScript.onTapEsc = Finish;

        UIScript.onCharacterLevelUp = (expGainList) =>
        {
            // This must be captured before either path changes the data, because
            // OnMsg_CharacterUpdate compares against it.
            m_PrevCharacterLv = characterData.lv;
            UnityEngine.Debug.Log("培养 " + expGainList.Count);
            if (TutorialManagerHelper.IsTutorialRunning(TutorialType.CharacterEDU1)) {
                GameData.GetInstance().Player.goldCoin -= CharacterData.CalUpgradeMoney(expGainList);
                var upgraded = CharacterData.UpgradeNewCharacter(characterData, expGainList).PCharacter;
                characterData.PCharacter.lv = upgraded.lv;
                characterData.PCharacter.exp = upgraded.exp;
                // The tutorial path has no server reply, so it calls the response handler directly
                // with a null response.
                OnMsg_CharacterUpdate(null);
            } else {
                Libra.Unity.NetworkManager.GetHandler().SendRequest (new CharacterLvUpRequest (characterData, expGainList));
            }
        };

        // The receiver is registered for message 1010 here and cancelled in OnDestroy.
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1010, OnMsg_CharacterUpdate);

        RefreshUI();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1010, OnMsg_CharacterUpdate);
    }

    private void OnMsg_CharacterUpdate(Libra.Unity.LResponse response)
    {
        characterData.UpdateAtrribute();
        RefreshUI();

        // For example, if the recorded level is 10 and the level is 12 after the update, the
        // success notice plays. If the level stays 10 (exp gained only), the sound plays instead.
        if (characterData.lv > m_PrevCharacterLv)
        {
            UIScript.NotifyLevelUpSuccess();
        }
        else
        {
            AudioManager.GetInstance().PlaySound("Audio/UISFX/ME24");
        }
    }

    private void RefreshUI()
    {
        UIScript.Refresh(characterData);
    }
}
