/*
 * Drives the dungeon shop screen for two paths: dungeonType 1 uses the dungeon fields and
 * requests, and any other value uses the dungeonEvent fields and the Activity requests. OnCreate
 * registers six server response handlers, loads the prefab and wires the UI callbacks, and
 * OnDestroy cancels the same six. When the UI asks to start, StartOpenTrevi either requests entry
 * from the server or shows the items already held in playerShop. BuyTrevi either opens a character
 * picker or asks for confirmation, then sends a purchase request. The purchase response handler
 * copies the new player state and buff list into GameData and BattleOriginalInfo, and the exit
 * response finishes this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Libra.Unity.UI;
using Libra.Unity;
using com.tellaren.legend.net.protocol;
using legend.battle.logic;
using g.txt;
public class LogicDungeonTrevi : LIBUnityUIObj<UIDungeonTrevi>
{
    /// <summary>
    /// Raised after a purchase response has replaced the player data, so a listener can refresh its
    /// own display.
    /// </summary>
    public delegate void RefeshMoney();
    public RefeshMoney onRefeshMoney;
    private int selectedId;
    /// <summary>
    /// Each method below branches on this value: 1 selects the dungeon fields and requests, and
    /// every other value selects the dungeonEvent fields and the Activity requests.
    /// </summary>
    private int dungeonType = 1;
    public LogicDungeonTrevi(int dType = 1)
    {
        dungeonType = dType;
    }
    protected override void OnCreate()
    {
        base.OnCreate();
        // Resets the dictionary that purchase responses merge into, so the buffs collected on this
        // screen start from an empty set each time it is created.
        BattleOriginalInfo.GetInstance().newDungeonBuff = new Dictionary<int, PDungeonBuf>();
        // Each receiver registered here is cancelled with the same id and handler in OnDestroy, so
        // the two lists must be kept in step.
        NetworkManager.GetHandler().RegisterResponseReceiver(1066, OnGoIntoDungeonTrevi);
        NetworkManager.GetHandler().RegisterResponseReceiver(1052, OnBuyDungeonTrevi);
        NetworkManager.GetHandler().RegisterResponseReceiver(1068, OnExitDungeonTrevi);

		NetworkManager.GetHandler().RegisterResponseReceiver(1127, OnGoIntoDungeonActivityTrevi);
		NetworkManager.GetHandler().RegisterResponseReceiver(1128, OnBuyDungeonActivityTrevi);
		NetworkManager.GetHandler().RegisterResponseReceiver(1126, OnExitDungeonActivityTrevi);

        SetPrefab("UI/Dungeon/UIDungeonTrevi", string.Empty);
        UIScript.SetDungeonType(dungeonType);
        // The UI calls back into OnExitUI, BuyTrevi and StartOpenTrevi, so every user action on
        // the screen enters this class through these three delegates.
        UIScript.onExitUI = OnExitUI;
        UIScript.buyTreviHandle = BuyTrevi;
        UIScript.startShowTrevi = StartOpenTrevi;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1066, OnGoIntoDungeonTrevi);
        NetworkManager.GetHandler().CancelResponseReceiver(1052, OnBuyDungeonTrevi);
        NetworkManager.GetHandler().CancelResponseReceiver(1068, OnExitDungeonTrevi);

		NetworkManager.GetHandler().CancelResponseReceiver(1127, OnGoIntoDungeonActivityTrevi);
		NetworkManager.GetHandler().CancelResponseReceiver(1128, OnBuyDungeonActivityTrevi);
		NetworkManager.GetHandler().CancelResponseReceiver(1126, OnExitDungeonActivityTrevi);
    }
    private void OnExitUI()
    {
        // The animator is torn down at once, but this object only finishes when the matching exit
        // response reaches OnExitDungeonTrevi or OnExitDungeonActivityTrevi.
        UIScript.DestroyUIAnimator();
        if (dungeonType == 1)
        {
            NetworkManager.GetHandler().SendRequest(new ExitDungeonTreviRequest(BattleOriginalInfo.GetInstance().LevelID));
        }
        else
        {
            NetworkManager.GetHandler().SendRequest(new ExitDungeonActivityTreviRequest(BattleOriginalInfo.GetInstance().LevelID));
        }
    }
    private void StartOpenTrevi(int useless)
    {
        if (dungeonType == 1)
        {
            // When dungeonLevelState is 1, the shop contents come from the entry response, whose
            // handler calls ShowTrevi itself. Any other state shows the list already in
            // playerShop, together with its bought markers.
            if (GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState == 1)
            {
                NetworkManager.GetHandler().SendRequest(new GoIntoDungeonTreviRequest(BattleOriginalInfo.GetInstance().LevelID));
            }
            else
            {
                if (GameData.GetInstance().Player.playerShop.dungeonTrevis != null)
                {
                    UnityEngine.Debug.Log(GameData.GetInstance().Player.playerShop.dungeonTrevis.Count);
                }
                UIScript.ShowTrevi(GameData.GetInstance().Player.playerShop.dungeonTrevis);
                UIScript.SetAlreadyBuy(GameData.GetInstance().Player.playerShop.dungeonTrevis);
            }
        }
        else
        {
            // The event path makes the same split, using dungeonEvent state and the Enter request
            // whose response is shown by OnGoIntoDungeonActivityTrevi.
            if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelState == 1)
            {
                NetworkManager.GetHandler().SendRequest(new EnterDungeonActivityTreviRequest(BattleOriginalInfo.GetInstance().LevelID));
            }
            else
            {
                if (GameData.GetInstance().Player.playerShop.dungeonEventTrevis != null)
                {
                    UnityEngine.Debug.Log(GameData.GetInstance().Player.playerShop.dungeonEventTrevis.Count);
                }
                UIScript.ShowTrevi(GameData.GetInstance().Player.playerShop.dungeonEventTrevis);
                UIScript.SetAlreadyBuy(GameData.GetInstance().Player.playerShop.dungeonEventTrevis);
            }
        }
    }
    #region BuyTrevi
    /// <summary>
    /// index is the slot position in the shop list for the current dungeon type and is sent to the
    /// server unchanged. It must fall inside that list, or the indexer below throws.
    /// </summary>
    public void BuyTrevi(int index)
    {
        UnityEngine.Debug.Log("点击：" + index);
        // This stays 0 and is the character id sent for items that target no character.
        int allCharacterID = 0;
        PDungeonTrevi pDungeonTrevi = new PDungeonTrevi();
        if (dungeonType == 1)
        {
            pDungeonTrevi = GameData.GetInstance().Player.playerShop.dungeonTrevis[index];
        }
        else
        {
            pDungeonTrevi = GameData.GetInstance().Player.playerShop.dungeonEventTrevis[index];
        }

       
        // The table row looked up by bufId decides the flow. Types 1, 3, 9, 10 and 11 need a
        // target, so SelectCharacter opens a picker, and every other type asks for confirmation
        // and then buys with character id 0.
        TXTFactory.TXTdungeontrevi trevi = DungeonTreviReader.GetInstance().GetTable(pDungeonTrevi.bufId);

        switch (trevi.type)
        {
            case 1:
                SelectCharacter(index);
                break;
            case 3:
                SelectCharacter(index);
                break;
            case 9:
                SelectCharacter(index);
                break;
            case 10:
                SelectCharacter(index);
                break;
            case 11:
                SelectCharacter(index);
                break;
            default:
                // The confirmation text wraps the localized item description. Button 1 sends the
                // purchase and starts the opening animation right away, without waiting for the
                // response. Any other button advances the UI's animation index instead, and the
                // dialog is cancelled in both cases.
                LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_16}", LocalizationManager.GetInstance().GetString(trevi.description)), (alertDialog, whichButton, dialogId) =>
                    {
                        if (whichButton == 1)
                        {
                            if (dungeonType == 1)
                            {
                                NetworkManager.GetHandler().SendRequest(new BuyDungeonTreviGoodsRequest(allCharacterID, index));
                            }
                            else
                            {
                                NetworkManager.GetHandler().SendRequest(new BuyDungeonActivityTreviGoodsRequest(allCharacterID, index));
                            }
                            UIScript.ShowOpenTreviAnimation(index);


                        }
                        else
                        {
                            UIScript.NowAnimationIndexUp();
                        }
                        alertDialog.Cancel();
                        return;
                    });
                break;
        }
    }
    /// <summary>
    /// 选择角色
    /// </summary>
    /// <param name="index"></param>
    private void SelectCharacter(int index)
    {
        // Reads the item at index from the same list BuyTrevi used, so the picker shows the item
        // the player clicked.
        PDungeonTrevi pDungeonTrevi = new PDungeonTrevi();
        if (dungeonType == 1)
        {
            pDungeonTrevi = GameData.GetInstance().Player.playerShop.dungeonTrevis[index];
        }
        else
        {
            pDungeonTrevi = GameData.GetInstance().Player.playerShop.dungeonEventTrevis[index];
        }
        int allCharacterID = 0;
        // The picker receives dungeonType so that it loads the formation for the matching fight
        // type.
        LogicDungeonTreviChooseCharacter logic = new LogicDungeonTreviChooseCharacter(pDungeonTrevi,dungeonType);
        //选择角色回调
        logic.SelectCharacter = (tempId) =>
        {
            // tempId is the id of the picked character and is sent in place of the 0 used on the
            // confirmation dialog path.
            if (dungeonType == 1)
            {
                NetworkManager.GetHandler().SendRequest(new BuyDungeonTreviGoodsRequest(tempId, index));
            }
            else
            {
                NetworkManager.GetHandler().SendRequest(new BuyDungeonActivityTreviGoodsRequest(tempId, index));
            }
            UIScript.ShowOpenTreviAnimation(index);
        };
        //找轻esc回调
        logic.EscEvent = (a) =>
        {
            // Cancelling the picker advances the animation index, just as the dialog's cancel
            // button does.
            UIScript.NowAnimationIndexUp();
        };
        // The picker's callbacks run later, after this method has already returned.
        LegendRoot.GetInstance().ActiveObj(logic);
    }

    /// <summary>
    /// Each buff in the returned list is written into newDungeonBuff by key, replacing entries with
    /// the same key and keeping the rest. This way the dictionary builds up every buff bought since
    /// OnCreate. After that the player is replaced, dungeonBuff is pointed at the new list, the
    /// shop is redrawn and onRefeshMoney is raised if it is set.
    /// </summary>
    private void OnBuyDungeonActivityTrevi(LResponse lResponse)
    {
        BuyDungeonActivityTreviGoodsResponse response = lResponse as BuyDungeonActivityTreviGoodsResponse;
        if (response.Player.playerFight.dungeonEvent.dungeonBufList != null)
        {
            List<int> typeKeys = new List<int>(response.Player.playerFight.dungeonEvent.dungeonBufList.Keys);
            foreach (int i in typeKeys)
            {
                BattleOriginalInfo.GetInstance().newDungeonBuff[i] = response.Player.playerFight.dungeonEvent.dungeonBufList[i];
            }
            foreach (PDungeonBuf pdb in BattleOriginalInfo.GetInstance().newDungeonBuff.Values)
            {
                UnityEngine.Debug.LogError("newdungeontrevi id:" + pdb.bufId + " charid:" + pdb.bufCid);
            }
        }
        // This must run before the lines below, since dungeonBuff and the redrawn shop list are
        // read from GameData and not from the response.
        GameData.GetInstance().PlayerReplace2(response.Player);
        UnityEngine.Debug.Log("地宫币:" + response.Player.playerFight.dungeonEvent.dungeonCoin);
        BattleOriginalInfo.GetInstance().dungeonBuff = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonBufList;
        if (response.Player.playerFight.dungeonEvent.dungeonBufList != null)
        {
            foreach (PDungeonBuf pdb in GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonBufList.Values)
            {
                UnityEngine.Debug.LogError("dungeontrevi id:" + pdb.bufId + " charid:" + pdb.bufCid);
            }

        }
        else
        {
            UnityEngine.Debug.LogError("dugeonBuff = null");
        }
        UIScript.ShowTrevi(GameData.GetInstance().Player.playerShop.dungeonEventTrevis);
        if (onRefeshMoney != null)
            onRefeshMoney();
    }
    /// <summary>
    /// Follows the same steps as OnBuyDungeonActivityTrevi, but reads dungeon instead of
    /// dungeonEvent and redraws from dungeonTrevis.
    /// </summary>
    private void OnBuyDungeonTrevi(LResponse lResponse)
    {
        BuyDungeonTreviGoodsResponse response = lResponse as BuyDungeonTreviGoodsResponse;
        if (response.Player.playerFight.dungeon.dungeonBufList != null)
        {
            List<int> typeKeys = new List<int>(response.Player.playerFight.dungeon.dungeonBufList.Keys);
            foreach (int i in typeKeys)
            {
                BattleOriginalInfo.GetInstance().newDungeonBuff[i] = response.Player.playerFight.dungeon.dungeonBufList[i];
            }
            foreach (PDungeonBuf pdb in BattleOriginalInfo.GetInstance().newDungeonBuff.Values)
            {
                UnityEngine.Debug.LogError("newdungeontrevi id:" + pdb.bufId + " charid:" + pdb.bufCid);
            }
        }
        GameData.GetInstance().PlayerReplace2(response.Player);
        UnityEngine.Debug.Log("地宫币:" + response.Player.playerFight.dungeon.dungeonCoin);
        BattleOriginalInfo.GetInstance().dungeonBuff = GameData.GetInstance().Player.playerFight.dungeon.dungeonBufList;
        if (response.Player.playerFight.dungeon.dungeonBufList != null)
        {
            foreach (PDungeonBuf pdb in GameData.GetInstance().Player.playerFight.dungeon.dungeonBufList.Values)
            {
                UnityEngine.Debug.LogError("dungeontrevi id:" + pdb.bufId + " charid:" + pdb.bufCid);
            }

        }
        else
        {
            UnityEngine.Debug.LogError("dugeonBuff = null");
        }
        UIScript.ShowTrevi(GameData.GetInstance().Player.playerShop.dungeonTrevis);
        if (onRefeshMoney != null)
            onRefeshMoney();
    }

    private void OnExitDungeonActivityTrevi(LResponse lResponse)
    {
        ExitDungeonActivityTreviResponse response = lResponse as ExitDungeonActivityTreviResponse;
        GameData.GetInstance().PlayerReplace2(response.Player);
        // The two exit handlers are the only callers of Finish in this class, so the screen closes
        // only after the server answers the exit request.
        this.Finish();
    }
    private void OnExitDungeonTrevi(LResponse lResponse)
    {
        ExitDungeonTreviResponse response = lResponse as ExitDungeonTreviResponse;
        GameData.GetInstance().PlayerReplace2(response.Player);
        this.Finish();
    }
    /// <summary>
    /// StartOpenTrevi sends this entry request only when dungeonLevelState is 1. The response
    /// replaces the player, and the shop is then drawn from the refreshed list.
    /// </summary>
    private void OnGoIntoDungeonTrevi(LResponse lResponse)
    {
        GoIntoDungeonTreviResponse response = lResponse as GoIntoDungeonTreviResponse;
        GameData.GetInstance().PlayerReplace2(response.Player);

        UIScript.ShowTrevi(GameData.GetInstance().Player.playerShop.dungeonTrevis);
    }
    /// <summary>
	/// 活动地宫
	/// </summary>
	/// <param name="lResponse"></param>
    private void OnGoIntoDungeonActivityTrevi(LResponse lResponse)
    {
        EnterDungeonActivityTreviResponse response = lResponse as EnterDungeonActivityTreviResponse;
        GameData.GetInstance().PlayerReplace2(response.Player);

        // The event path draws from dungeonEventTrevis, which is refreshed by the PlayerReplace2
        // call above.
        UIScript.ShowTrevi(GameData.GetInstance().Player.playerShop.dungeonEventTrevis);
    }
    #endregion
}
