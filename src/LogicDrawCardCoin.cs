/*
 * Drives the gem draw screen. OnCreate binds the UI callbacks for one-card and ten-card draws,
 * checks the gem balance against formula costs and sends summon requests. Replies with id 1009
 * arrive in OnMsg_SummonCharacter, which builds a DrawCardData list and starts the draw animation.
 * OnDestroy cancels the receiver with the same id and method registered in OnCreate, so the two
 * must stay in step.
 */
using UnityEngine.Events;
using UnityEngine;
using Libra.Unity;
using System.Collections.Generic;
using g.formula;
using legend.battle.logic;

public class LogicDrawCardCoin : LogicDrawCardBase<UIDrawCardCoin>
{
    protected override void OnCreate()
    {
        base.OnCreate();
        UIScript.onTapShop = OpenShop;
        UIScript.onGotoFriendshipScene = LegendRoot.GetInstance().GotoFriendshipDrawCard;
        UIScript.onDraw1Card = () => {
            string timer = GameData.GetInstance().GetNextFreeDrawTime();
            // When GetNextFreeDrawTime returns string.Empty, the request goes out with true and no
            // gem check; any other value takes the gem-cost path.
            if (timer == string.Empty)
            {
                NetworkManager.GetHandler().SendRequest(new GemSummonCharacterRequest(1, true));
            }
            else
            {
                // The cost comes from a formula with no inputs; a balance below it shows the
                // warning dialog and sends nothing.
                int costGem = GFormula.runIntFormula(ConstantData.Frm_OneDrawCoinNum, new int[0]);
                if (GameData.GetInstance().gem < costGem)
                {
                    LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_5}"), null);//钻石不足
                }
                else
                {
                    NetworkManager.GetHandler().SendRequest(new GemSummonCharacterRequest(1, false));
                }
            }
        };
        UIScript.onDraw10Card = () => {
            int costGem = GFormula.runIntFormula(ConstantData.Frm_TenDrawCoinNum, new int[0]);
            if (GameData.GetInstance().gem < costGem)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_5}"), null);//钻石不足
            }
            else
            {
                NetworkManager.GetHandler().SendRequest(new GemSummonCharacterRequest(10, false));
            }
        };

        NetworkManager.GetHandler().RegisterResponseReceiver(1009, OnMsg_SummonCharacter);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1009, OnMsg_SummonCharacter);
    }

    void OnMsg_SummonCharacter(LResponse response)
    {
        SummonCharacterResponse resp = response as SummonCharacterResponse;
        List<DrawCardData> cardList = new List<DrawCardData>();
        // Characters go into the list first, in server order; the PCharacter at the same index is
        // attached only when the player's character list is long enough.
        for (int i = 0; i < resp.CharacterIds.Length; i++)
        {
            DrawCardData cardData = new DrawCardData();
            cardData.charData = new CharacterData(resp.CharacterIds[i], 1, legend.battle.logic.CharacterOwnership.Self);
            if (resp.Player.character != null && resp.Player.character.Count > i)
                cardData.charData.PCharacter = resp.Player.character[i];
            // charlinkIds is read at each CharacterIds index, so it must be at least that long.
            cardData.charData.linkId = resp.charlinkIds[i];
            cardData.charData.linkIndex = resp.linkIndex;
            cardList.Add(cardData);
        }
        if (resp.ItemIds != null)
        {
            for (int i = 0; i < resp.ItemIds.Length; i++)
            {
                DrawCardData itemCardData = new DrawCardData();
                // A positive equip id loads the item from GameData by that id; otherwise a new
                // item is built from the ItemIds entry with count 1. Both branches set the same
                // link fields.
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
        // The one-card branch reads cardList[0], so it needs at least one result.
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
