/*
 * Shows the reward chest offered in a dungeon and closes it through the server. The constructor's
 * dungeon type picks the data source: type 1 reads the player's regular dungeon state, and any
 * other value reads the dungeon event state. The same choice decides which exit request is sent.
 * On create the view is loaded, the chest cost and current chest content are shown, and both exit
 * response handlers are registered; OnDestroy cancels them. Leaving sends an exit request, and the
 * matching response replaces the player data and finishes the view.
 */
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using g;
using g.txt;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity;
using Libra.Unity.UI;
using LitJson;
using Libra;
using com.tellaren.legend.net.protocol;
using UnityEngine.Events;
using legend.battle;

public class LogicDungeonChest : LIBUnityUIObj<UIDungeonChest>
{
    public delegate void RefeshMoney();
    /// <summary>
    /// Raised at the start of OnBuyDungeonChest, before the response is read; skipped when nothing
    /// is assigned.
    /// </summary>
    public RefeshMoney onRefeshMoney;
    /// <summary>
    /// 1 selects the regular dungeon data and requests; every other value selects the dungeon event
    /// ones.
    /// </summary>
    private int dungeonType = 1;
    

    public LogicDungeonChest(int dungeonType = 1)
    {
        this.dungeonType = dungeonType;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Dungeon/UIDungeonChest",string.Empty);
        UIScript.onExitUI = OnExitUI;
        UIScript.onBuyChestUI = OnBuyChestUI;
        // Both exit opcodes are registered whatever the type, so either response closes this view;
        // OnDestroy must cancel the same pair.
        NetworkManager.GetHandler().RegisterResponseReceiver((int)opcodekey.DUNGEON_EXIT_CHEST, OnExitDungeonChest);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)opcodekey.DUNGEON_ACTIVITY_EXIT_CHEST, OnExitDungeonActivityChest);

        // The cost shown comes from the chest count of the selected dungeon source.
        if (dungeonType == 1)
        {
            UIScript.RefreshCost(GameData.GetInstance().Player.playerFight.dungeon.chestCount);
        }
        else
        {
            UIScript.RefreshCost(GameData.GetInstance().Player.playerFight.dungeonEvent.chestCount);
        }
        GetData();
        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver((int)opcodekey.DUNGEON_EXIT_CHEST, OnExitDungeonChest);
        NetworkManager.GetHandler().CancelResponseReceiver((int)opcodekey.DUNGEON_ACTIVITY_EXIT_CHEST, OnExitDungeonActivityChest);

    }

    private void OnExitUI()
    {
        OnExitChest();
    }

    private void OnBuyChestUI()
    {
        
    }

    private void OnExitChest()
    {
        if (dungeonType == 1)
        {
            // The exit request carries the level id of the current battle; the view stays open
            // until a response handler calls Finish.
            NetworkManager.GetHandler().SendRequest(new ExitDungeonChestRequest(BattleOriginalInfo.GetInstance().LevelID));
        }
        else
        {
           NetworkManager.GetHandler().SendRequest(new ExitDungeonActivityChestRequest(BattleOriginalInfo.GetInstance().LevelID));
        }
    }

    private void GetData()
    {
        if (dungeonType == 1)
        {
            // An id of 0 means the chest holds nothing, so no prize is shown.
            if (GameData.GetInstance().Player.playerFight.dungeon.dungeonChestContent.id == 0)
            {
                return;
            }
            // Type 1 is shown as a character at level 1; every other type is shown as an item at
            // level 1.
            if (GameData.GetInstance().Player.playerFight.dungeon.dungeonChestContent.type == 1)
            {
                PCharacter character = new PCharacter();
                character.characterId = GameData.GetInstance().Player.playerFight.dungeon.dungeonChestContent.id;
                character.lv = 1;
                List<PCharacter> pCharacters = new List<PCharacter>();
                pCharacters.Add(character);
                UIScript.ShowChestPrize(pCharacters);
            }
            else
            {
                PItem item = new PItem();
                item.itemId = GameData.GetInstance().Player.playerFight.dungeon.dungeonChestContent.id;
                item.lv = 1;
                List<PItem> pItems = new List<PItem>();
                pItems.Add(item);
                UIScript.ShowChestPrize(pItems);
            }
        }
        else
        {
            if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonChestContent.id == 0)
            {
                return;
            }
            if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonChestContent.type == 1)
            {
                PCharacter character = new PCharacter();
                character.characterId = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonChestContent.id;
                character.lv = 1;
                List<PCharacter> pCharacters = new List<PCharacter>();
                pCharacters.Add(character);
                UIScript.ShowChestPrize(pCharacters);
            }
            else
            {
                PItem item = new PItem();
                item.itemId = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonChestContent.id;
                item.lv = 1;
                // Only the event branch copies the content's count onto the item; the regular
                // branch leaves num as new PItem sets it.
                item.num = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonChestContent.num;
                List<PItem> pItems = new List<PItem>();
                pItems.Add(item);
                UIScript.ShowChestPrize(pItems);
            }
        }
    }

    private void OnBuyDungeonChest(LResponse lResponse)
    {
        if(onRefeshMoney!=null)
        {
            onRefeshMoney();
        }

        BuyDungeonChestResponse response = lResponse as BuyDungeonChestResponse;

        List<PItem> resultItems = new List<PItem>();
        if (response.Player.items != null)
        {
            for (int i = 0; i < response.Player.items.Count; i++)
            {
                // Both counts must be read before PlayerReplace2 below overwrites the player's
                // items. Each shown count is the gain, e.g. 3 held before and 5 in the response
                // shows 2.
                int beforeNum = GameData.GetInstance().GetItemNum(response.Player.items[i].itemId, GameData.GetInstance().Player.items);
                int afterNum = GameData.GetInstance().GetItemNum(response.Player.items[i].itemId, response.Player.items);
                PItem item = new PItem();
                item.Replace1(response.Player.items[i]);
                item.num = (short)(afterNum - beforeNum);
                resultItems.Add(item);
            }
            UIScript.ShowChestPrize(resultItems);
        }
        else
        {
            // With no item list in the response, its character list is shown as the prize.
            UIScript.ShowChestPrize(response.Player.character);
        }

        GameData.GetInstance().PlayerReplace2(response.Player);
        // The cost is refreshed from the regular dungeon's chest count after the new player data
        // is in place.
        UIScript.RefreshCost(GameData.GetInstance().Player.playerFight.dungeon.chestCount);

        // After the player data is replaced, the response's item list is swapped for the gain list
        // built above.
        if (response.Player.items != null)
        {
            response.Player.items = resultItems;
        }
    }

    private void OnExitDungeonChest(LResponse lResponse)
    {
        ExitDungeonChestResponse response = lResponse as ExitDungeonChestResponse;
        // The response player replaces the local data before Finish closes the view.
        GameData.GetInstance().PlayerReplace2(response.Player);
        Finish();
    }

    private void OnExitDungeonActivityChest(LResponse lResponse)
    {
        ExitDungeonActivityChestResponse response = lResponse as ExitDungeonActivityChestResponse;
        GameData.GetInstance().PlayerReplace2(response.Player);
        Finish();
    }

}
