/*
 * Drives the friendship-point draw screen the same way as the gem screen. The draw callbacks
 * compare friendshipPoint with formula costs, show a warning when the player is short and
 * otherwise send friendship summon requests for 1 or 10. Replies with id 1008 go to
 * OnMsg_SummonCharacter, which turns character and item ids into DrawCardData and starts the
 * one-card or ten-card animation. The receiver is registered in OnCreate and cancelled in
 * OnDestroy with the same id.
 */
using UnityEngine.Events;
using UnityEngine;
using Libra.Unity;
using System.Collections.Generic;
using legend.battle.logic;
using LitJson;
using g.formula;

public class LogicDrawCardFriendshipPoint : LogicDrawCardBase<UIDrawCardFriendshipPoint>
{
    protected override void OnCreate()
    {
        base.OnCreate();
        UIScript.onGotoCoinScene = LegendRoot.GetInstance().GotoGemDrawCard;
        UIScript.onDraw1Card = () => {
            int costGem = GFormula.runIntFormula(ConstantData.Frm_OneDrawFriendNum, new int[0]);
            // Unlike the gem screen, the one-card draw always checks the cost; there is no timer
            // path.
            if (GameData.GetInstance().friendshipPoint < costGem)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${23}"), null);//友情点不足
            }
            else
            {
                NetworkManager.GetHandler().SendRequest(new FriendshipSummonCharacterRequest(1));
            }
        };
        UIScript.onDraw10Card = () => {
            int costGem = GFormula.runIntFormula(ConstantData.Frm_TenDrawFriendNum, new int[0]);
            if (GameData.GetInstance().friendshipPoint < costGem)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${23}"), null);//友情点不足
            }
            else
            {
                NetworkManager.GetHandler().SendRequest(new FriendshipSummonCharacterRequest(10));
            }
        };

        NetworkManager.GetHandler().RegisterResponseReceiver(1008, OnMsg_SummonCharacter);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1008, OnMsg_SummonCharacter);
    }


    void OnMsg_SummonCharacter(LResponse response)
    {
        SummonCharacterResponse resp = response as SummonCharacterResponse;
        List<DrawCardData> cardList = new List<DrawCardData>();
        // Each character entry takes the shared linkIndex and its own charlinkIds entry, which
        // must cover every CharacterIds index.
        for (int i = 0; i < resp.CharacterIds.Length; i++)
        {
            DrawCardData cardData = new DrawCardData();
            cardData.charData = new CharacterData(resp.CharacterIds[i], 1, legend.battle.logic.CharacterOwnership.Self);
            if (resp.Player.character != null && resp.Player.character.Count > i)
                cardData.charData.PCharacter = resp.Player.character[i];
            cardData.charData.linkId = resp.charlinkIds[i];
            cardData.charData.linkIndex = resp.linkIndex;
            cardList.Add(cardData);
        }
        if (resp.ItemIds != null)
        {
            for (int i = 0; i < resp.ItemIds.Length; i++)
            {
                DrawCardData itemCardData = new DrawCardData();
                // With equipIds [0, 7] and ItemIds [3, 5], the list gets a new item built from id
                // 3, then the GameData item for equip id 7; equipIds must be as long as ItemIds.
                if (resp.equipIds[i] > 0)
                {
                    itemCardData.itemData = GameData.GetInstance().GetItemData(resp.equipIds[i]);
                    itemCardData.itemData.linkId = resp.itemlinkIds[i];
                    itemCardData.itemData.linkIndex = resp.linkIndex;
                    cardList.Add(itemCardData);
                }
                else
                {
                    itemCardData.itemData = BaseTxtItemData.Create(resp.ItemIds[i], 1);
                    itemCardData.itemData.linkId = resp.itemlinkIds[i];
                    itemCardData.itemData.linkIndex = resp.linkIndex;
                    cardList.Add(itemCardData);
                }
            }
        }
        // Two or more results, such as one character plus one item, play the ten-card animation
        // even on a single draw.
        if (cardList.Count > 1)
        {
            UIScript.EnableDraw10Animation(cardList);
        }
        else
        {
            UIScript.EnableDraw1Animation(cardList[0]);
        }
    }   
}
