/*
 * Drives the gacha screen: it loads the UIGacha prefab, wires the view's buttons to network
 * requests and navigation, and turns server responses into view updates. On creation it reads a
 * cached MD5 and JSON pair from a persistent file and sends that MD5 in a GetGachaRequest.
 * OnGetGachaResponse either keeps that cache or replaces and re-saves it, then builds gachaList
 * for the banner. Buy and use-item replies become draw animations or a gift dialog. The three
 * receivers registered in OnCreate, and the character-get handler started there, are released in
 * OnDestroy.
 */
using Libra.Unity;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Libra.Unity.UI;
using Libra.Series;
using UnityEngine.Events;

public class LogicGacha : LIBUnityUIObj<UIGacha> 
{
    /// <summary>
    /// Persistent file holding the MD5 string followed by the JSON string; loading and saving use
    /// that same order.
    /// </summary>
    const string k_GachaInfoFile = "gachainfo";

    public List<GachaData> gachaList;

    /// <summary>
    /// Cached MD5 sent with the get request and with both buy requests; it stays empty until the
    /// file load or a server reply sets it.
    /// </summary>
    string m_NativeGachaMD5 = string.Empty;
    string m_NativeGachaJson = string.Empty;

    protected override void OnCreate()
	{
        base.OnCreate();

		UIRootScript.SetScreenScale(1136,640);
        SetPrefab("UI/Gacha/UIGacha",string.Empty);

        UIScript.onTapEsc = () =>
        {
            LegendRoot.GetInstance().GotoCity();
        };

        UIScript.onTapPlay = (GachaPlayData data) =>
        {
            Debug.Log("抽" + data.playType);
            // Sends the play type enum as an int, together with the cached MD5 and the chosen
            // gacha id.
            NetworkManager.GetHandler().SendRequest(new BuyGachaRequest(m_NativeGachaMD5,data.gachaId, (int)data.playType));
        };

        UIScript.onTapAgain = () =>
        {
            // Repeats the last play by asking the view for its current play data instead of taking
            // it as an argument.
            GachaPlayData data = UIScript.GetCurrentPlayData();
            NetworkManager.GetHandler().SendRequest(new BuyGachaRequest(m_NativeGachaMD5, data.gachaId, (int)data.playType));
        };

        UIScript.onUseTicket = (NormalItemData data) =>
        {
            // Uses one ticket; the server's reply is handled in OnMsg_UseItem.
            NetworkManager.GetHandler().SendRequest(new UseItemRequest(data, 1));
        };

        UIScript.onTapDetail = (CharacterData data) =>
        {
            LegendRoot.GetInstance().ActiveObj(new LogicGachaDetail(data));
        };

        m_GetHandler = new LegendIconDialogView.NewCharacterGetHandler();
        // Started here and destroyed in OnDestroy; OnMsg_UseItem passes this same handler to the
        // gift dialog.
        m_GetHandler.Start();

        UIScript.onTapBackToFirstUI = () =>
        {
            UIScript.ClearNameLabel();
            // Sets the main camera Animator's back flag. It then restores the first UI with wheel
            // dragging off and refreshes the banner with false instead of the true used after a
            // get response.
            Camera.main.GetComponent<Animator>().SetBool("back", true);
            UIScript.EnableFirstUI();
            UIScript.EnableDragZhuanPan(false);
            UIScript.RefreshBanner(gachaList, false);
        };

        UIScript.onTapSkip = () =>
        {
            UIScript.Skip();
        };

        UIScript.EnableFirstUI();

        // Reads the two strings in the same order OnGetGachaResponse writes them.
        LIBFile.LoadPersistentFile(k_GachaInfoFile, (BinaryReader br) =>
        {
            m_NativeGachaMD5 = br.ReadString();
            m_NativeGachaJson = br.ReadString();
        });		
        
        // Receivers are registered before the request below is sent, so its reply has a handler.
        NetworkManager.GetHandler().RegisterResponseReceiver((ushort)CommandList.MsgBuyGachaResponse,OnBuyGachaResponse);
        NetworkManager.GetHandler().RegisterResponseReceiver((ushort)CommandList.MsgGetGachaResponse, OnGetGachaResponse);
        NetworkManager.GetHandler().RegisterResponseReceiver((ushort)CommandList.MsgUseItem, OnMsg_UseItem);

        Debug.Log("gacha " + m_NativeGachaMD5);
        // The server's reply to this MD5 decides, in OnGetGachaResponse, whether the loaded cache
        // is kept.
        NetworkManager.GetHandler().SendRequest(new GetGachaRequest(m_NativeGachaMD5));
    }



    LegendIconDialogView.NewCharacterGetHandler m_GetHandler;


    protected override void OnDestroy()
    {
        base.OnDestroy();

        NetworkManager.GetHandler().CancelResponseReceiver((ushort)CommandList.MsgBuyGachaResponse, OnBuyGachaResponse);
        NetworkManager.GetHandler().CancelResponseReceiver((ushort)CommandList.MsgGetGachaResponse, OnGetGachaResponse);
        NetworkManager.GetHandler().CancelResponseReceiver((ushort)CommandList.MsgUseItem, OnMsg_UseItem);

        m_GetHandler.Destroy();
    }

    private void OnGetGachaResponse(LResponse response)
    {
        var res = response as GetGachaResponse;
        Debug.Log("Use Native Gacha " + res.useNative);
        // When useNative is false, the server's md5 and json replace the cache; otherwise the
        // cache loaded from the file is used as it is.
        if(false == res.useNative)
        {
            m_NativeGachaMD5 = res.md5;
            m_NativeGachaJson = res.json;

            if(false == string.IsNullOrEmpty(m_NativeGachaJson))
            {
                var gachaList = GachaData.CreateListFromJson(m_NativeGachaJson);
                // Deletes the persistent files named by each new gacha's button image and by each
                // of its detail pools' images.
                foreach(var gacha in gachaList)
                {
                    LIBFile.DeletePersistentFile(gacha.btnImgName);
                    foreach(var pool in gacha.gachaDetailList)
                    {
                        LIBFile.DeletePersistentFile(pool.imgName);
                    }
                }
            }

            // The new pair is saved even when the json is empty.
            LIBFile.SavePersistentFile(k_GachaInfoFile, (BinaryWriter bw) =>
            {
                bw.Write(m_NativeGachaMD5);
                bw.Write(m_NativeGachaJson);
            });
        }

        gachaList = GachaData.CreateListFromJson(m_NativeGachaJson);
        // The ticket entry is appended after the parsed gachas, so it is always the last banner.
        gachaList.Add(GachaData.CreateTicket());
        UIScript.RefreshBanner(gachaList,true);
    }

    private void OnBuyGachaResponse(LResponse response)
    {
        var res = response as BuyGachaResponse;

        var cardList = new List<DrawCardData>();
        // Character i takes charlinkIds[i], and every card shares the response's linkIndex.
        // Characters go into cardList first, followed by items.
        for (int i = 0; i < res.CharacterIds.Length; i++)
        {
            var card = new DrawCardData();
            card.charData = new CharacterData(res.CharacterIds[i], 1, legend.battle.logic.CharacterOwnership.Self, 0);
            card.charData.linkId = res.charlinkIds[i];
            card.charData.linkIndex = res.linkIndex;
            cardList.Add(card);
        }

        if (res.ItemIds != null)
        {
            for (int i = 0; i < res.ItemIds.Length; i++)
            {
                DrawCardData card = new DrawCardData();
                // A positive equipIds[i] takes item data from GameData by that equipment id;
                // otherwise a text item is created from ItemIds[i] with count 1. Both branches
                // copy itemlinkIds[i] and linkIndex.
                if (res.equipIds[i] > 0)
                {
                    card.itemData = GameData.GetInstance().GetItemData(res.equipIds[i]);
                    card.itemData.linkId = res.itemlinkIds[i];
                    card.itemData.linkIndex = res.linkIndex;
                    cardList.Add(card);
                }
                else
                {
                    card.itemData = BaseTxtItemData.Create(res.ItemIds[i], 1);
                    card.itemData.linkId = res.itemlinkIds[i];
                    card.itemData.linkIndex = res.linkIndex;
                    cardList.Add(card);
                }
            }
        }

        // Two or more cards play the ten-draw animation. A single card, for example one character
        // with ItemIds null, plays the one-draw animation.
        if(cardList.Count > 1)
        {
            UIScript.EnableDraw10Animation(cardList);
        }
        else
        {
            UIScript.EnableDraw1Animation(cardList[0]);
        }
		UIScript.RefreshAfterBuy ();
	}

    void OnMsg_UseItem(LResponse response)
    {
        var res = response as UseItemResponse;

        // The current gacha panel is refreshed whether or not the item gave gifts.
        UIScript.RefreshCurrentGachaPanel();

        if (res.Gifts != null)
        {
            // Gifts appear in a confirm icon dialog that uses two localized strings, the shared
            // character-get handler and the Cheers sound.
            GiftData giftData = new GiftData(res.Gifts);

            LegendRoot.GetInstance().PopConfirmIconDialog(
                LocalizationManager.GetInstance().GetString("${UI_EQU_36}"),
                LocalizationManager.GetInstance().GetString("${UI_EQU_35}"),
                giftData.BuildDataIconList(),
                m_GetHandler,
                null,
                string.Empty,
                (int)AudioList.Cheers);
        }
    }
}
