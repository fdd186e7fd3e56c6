/*
 * Drives the character enchant screen. The chosen material items are sent in an enchant request,
 * and the 1027 response recomputes attributes, shows the success notice and redraws the screen.
 */
using Libra.Unity;
using System.Collections.Generic;
using UnityEngine;
using com.tellaren.legend.net.protocol;

public class LogicCharacterEnchantUp : ComCharacterEDU<UICharacterEnchantUp>
{
    public LogicCharacterEnchantUp(CharacterData charData) : base(charData)
    {
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacterEnchantUp", string.Empty);
        UIScript.onTapEsc = delegate
        {
            Finish();
        };
        UIScript.onCharacterEnchantUp = delegate(List<NormalItemData> list)
        {
            Debug.Log("强化 " + list.Count);
            // In the CharacterEDU2 tutorial the result is applied locally. A new character is
            // computed from the materials, its cost against the old one is taken from gold, and
            // its PCharacter replaces the current one. The materials are then removed and the
            // response handler runs with null.
            if (TutorialManagerHelper.IsTutorialRunning(TutorialType.CharacterEDU2))
            {
                CharacterData tempchar = CharacterData.EnchantUpNewCharacter(this.characterData, list);
                int cost = CharacterData.CalEnchantUpCost(this.characterData, tempchar);
                GameData.GetInstance().Player.goldCoin -= cost;
                PCharacter temp = tempchar.PCharacter;
                this.characterData.PCharacter = temp;
                GameData.GetInstance().RemoveNormalItems(list);
                OnMsg_CharacterUpdate(null);
            }
            else
            {
                NetworkManager.GetHandler().SendRequest(new CharacterEnchantUpRequest(characterData, list));
            }
        };
        NetworkManager.GetHandler().RegisterResponseReceiver(1027, OnMsg_CharacterUpdate);
        RefreshUI();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1027, OnMsg_CharacterUpdate);
    }

    private void OnMsg_CharacterUpdate(LResponse response)
    {
        this.characterData.UpdateAtrribute(0);
        this.UIScript.NotifyEnchantUpSuccess();
        RefreshUI();
    }

    private void RefreshUI()
    {
        UIScript.Refresh(this.characterData);
    }
}
