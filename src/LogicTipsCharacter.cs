/*
 * Opens the character tip panel. For a friend's character, it asks the server for that character
 * by owner id and character id, then fills the panel when the response with id 1089 arrives. For
 * any other ownership, it shows the data passed in right away.
 */
using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;
using legend;
using legend.battle.logic;

public class LogicTipsCharacter : LIBUnityUIObj<UITipsCharacter>
{
    private CharacterData m_CharacterData;

    public LogicTipsCharacter(CharacterData charData) {
        m_CharacterData = charData;
    }

    protected override void OnCreate() {
        base.OnCreate();
        
        SetPrefab("UI/Tips/UITipsCharacter");
        UIScript.onTapEsc = Finish;

        if (m_CharacterData.characterOwnership == CharacterOwnership.Friend) {
            Debug.Log("xxxxxxxxxxx m_CharacterData.id "+m_CharacterData.id+" "+m_CharacterData.characterId);
            NetworkManager.GetHandler().SendRequest(new GetTargetCharacterRequest(m_CharacterData.ownerId, m_CharacterData.id));
        }
        else {
            UIScript.Refresh(m_CharacterData);
        }

        // Registered for every ownership. OnDestroy cancels the same id and method pair, so the
        // two calls must stay matched.
        NetworkManager.GetHandler().RegisterResponseReceiver(1089, OnGetTargetCharacter);
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        NetworkManager.GetHandler().CancelResponseReceiver(1089, OnGetTargetCharacter);
    }

    private void OnGetTargetCharacter(LResponse response) {
        GetTargetCharacterResponse getTargetCharacterResponse = response as GetTargetCharacterResponse;
        // Builds new data from the response. It keeps Friend ownership and the owner id from the
        // data it replaces.
        m_CharacterData = new CharacterData(getTargetCharacterResponse.FriendCharacter, CharacterOwnership.Friend,m_CharacterData.ownerId);
        Debug.Log("yyyyyyyyyyyyyyyyyyyyyyyyyyyyyy m_CharacterData.id "+m_CharacterData.id+" "+m_CharacterData.characterId);
        UIScript.Refresh(m_CharacterData);
    }

    protected override bool GetPop() {
        return true;
    }
}
