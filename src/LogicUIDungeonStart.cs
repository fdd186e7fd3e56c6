/*
 * Drives the dungeon start screen, where the player fills a ten-slot team from a character list.
 * Setting off uploads the team, then saves its first six slots as a battle formation before the
 * screen closes. Picks from the UI callbacks go into dungeonFormation, and their ids are mirrored
 * into GameData's tempInFormationChars. OnSetoff stores the picked characters in
 * BattleOriginalInfo and sends an upload request chosen by dungeonType. The upload response
 * handler updates the player data and calls SendSaveDefaultDungeonFormation, whose response in
 * OnSaveFormation stores the formation, fires setOffHandle and calls Finish.
 */
using System.Collections.Generic;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using g.formula;
using legend.battle.logic;
using static g.txt.TXTFactory;
using g.save;
using com.tellaren.legend.net.protocol;
using UnityEngine;
using UnityEngine.Events;

public class LogicUIDungeonStart : LIBUnityUIObj<UIDungeonStart>
{
    /// <summary>
    /// Ten slots are created in OnCreate, and null means empty. Removals and swaps keep the count
    /// at ten, and only slots 0–5 go into the saved formation.
    /// </summary>
    private List<CharacterData> dungeonFormation; //副本阵容
    public delegate void SetOffHandle();
    /// <summary>
    /// Called at most once per screen, from OnSaveFormation after the formation is stored.
    /// </summary>
    public SetOffHandle setOffHandle = null;

    /// <summary>
    /// The characters offered for picking; they are handed to UIScript.Refresh only when not null.
    /// </summary>
    private List<CharacterData> needShowCharacters;

    /// <summary>
    /// Keeps setOffHandle from firing twice if more than one save response arrives.
    /// </summary>
    private bool isEnterDungeoning = false;

    /// <summary>
    /// Called after Finish when the player leaves through the escape action.
    /// </summary>
    public SetOffHandle escEvent = null;

    /// <summary>
    /// Blocks a second save request for two seconds; ResetIsSavingFormation clears it.
    /// </summary>
    private bool isSavingFormation = false;

    /// <summary>
    /// Only 1 and 2 send an upload in SendSetoffCommand; the list-based constructor leaves this at
    /// 0.
    /// </summary>
    private int dungeonType;//1 大西洋第三计划 2 活动副本
    /// <summary>
    /// This ftype is matched against stored battle formations and written into the saved one. It is
    /// 1 for type 1, 6 for type 2, and left at 1 for any other type.
    /// </summary>
    private sbyte currentFormationType = 1;

    /// <summary>
    /// Lets the type-1 upload response trigger the formation save only once per screen.
    /// </summary>
    private bool isSendedSaveFormationRequest = false;

    /// <summary>
    /// Offers every character from GameData; a dungeonType other than 1 or 2 keeps formation type
    /// 1.
    /// </summary>
    public LogicUIDungeonStart(int type = 1)
    {
        this.needShowCharacters = GameData.GetInstance().GetCharacterList();
        this.dungeonType = type;
        if (this.dungeonType == 1)
        {
            this.currentFormationType = 1;
        }
        else if (this.dungeonType == 2)
        {
            this.currentFormationType = 6;
        }
    }

    /// <summary>
    /// Offers only the given characters; dungeonType stays 0 and currentFormationType stays 1.
    /// </summary>
    public LogicUIDungeonStart(List<CharacterData> chars)
    {
        this.needShowCharacters = chars;
    }

    /// <summary>
    /// Redraws through the RefreshUI coroutine, started on the shared LegendRoot.
    /// </summary>
    public void RefreshData()
    {
        LegendRoot.GetInstance().StartCoroutine(this.RefreshUI());
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        this.isEnterDungeoning = false;
        this.isSavingFormation = false;
        this.isSendedSaveFormationRequest = false;
        // Ten null slots let every index from 0 to 9 be read, set and removed without growing the
        // list.
        this.dungeonFormation = new List<CharacterData>();
        for (int i = 0; i < 10; i++)
        {
            this.dungeonFormation.Add(null);
        }
        SetPrefab("UI/Dungeon/UIDungeonStart", string.Empty);
        // Each receiver registered here is cancelled in OnDestroy with the same ID and handler
        // pair.
        NetworkManager.GetHandler().RegisterResponseReceiver(1036, OnUploadDungeonFormation);
        NetworkManager.GetHandler().RegisterResponseReceiver(1118, OnUploadDungeonActivityFormation);
        NetworkManager.GetHandler().RegisterResponseReceiver(1011, OnSaveFormation);
        this.UIScript.onTapEsc = OnExitUI;
        this.UIScript.onSetOff = OnSetoff;
        this.UIScript.onSelectCharacter = OnSelectCharacter;
        this.UIScript.onRemoveCharacter = OnRemoveCharacter;
        this.UIScript.onExchangeChar = OnExchangeChar;
        this.UIScript.isGridIsNull = IsGridIsNull;
        this.RefreshData();
        // Reloads tempInFormationChars from GameData; OnSelectCharacter and OnRemoveCharacter then
        // add and remove ids in it as slots change.
        GameData.GetInstance().SetDataToTempInFormationChars();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1036, OnUploadDungeonFormation);
        NetworkManager.GetHandler().CancelResponseReceiver(1118, OnUploadDungeonActivityFormation);
        NetworkManager.GetHandler().CancelResponseReceiver(1011, OnSaveFormation);
    }

    /// <summary>
    /// Lets the view ask whether slot i (0–9) is empty; an index outside that range throws from the
    /// list indexer.
    /// </summary>
    private bool IsGridIsNull(int i)
    {
        if (this.dungeonFormation[i] == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Both redraws run before the single yield, so the view is updated as soon as the coroutine
    /// starts.
    /// </summary>
    private IEnumerator<int> RefreshUI()
    {
        if (this.needShowCharacters != null)
        {
            this.UIScript.Refresh(this.needShowCharacters);
        }
        if (this.dungeonFormation != null)
        {
            this.UIScript.RefreshDungeonFormation(this.dungeonFormation);
        }
        yield return 0;
    }

    private void OnExitUI()
    {
        this.Finish();
        if (this.escEvent != null)
        {
            this.escEvent();
        }
    }

    private void OnSelectCharacter(CharacterData charData)
    {
        // When all ten slots are filled, the pick is only logged and then ignored.
        if (ValidNumOfDungeonFormation() >= 10)
        {
            UnityEngine.Debug.Log("已满员");
            return;
        }

        // A character sharing a group with a team member is refused, with the dialog raised inside
        // the check. Otherwise the pick goes into the lowest empty slot: with slots 0 and 2
        // filled, it lands in slot 1.
        if (!IsRepeatedCharacterInFormation(charData))
        {
            for (int i = 0; i < this.dungeonFormation.Count; i++)
            {
                if (this.dungeonFormation[i] == null)
                {
                    GameData.GetInstance().tempInFormationChars.Add(charData.id);
                    this.dungeonFormation[i] = charData;
                    break;
                }
            }

            this.UIScript.RefreshDungeonFormation(this.dungeonFormation);
        }
    }

    /// <summary>
    /// Counts filled slots across all ten; OnSelectCharacter refuses picks once this reaches 10.
    /// </summary>
    private int ValidNumOfDungeonFormation()
    {
        int num = 0;
        for (int i = 0; i < 10; i++)
        {
            if (this.dungeonFormation[i] != null)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Counts filled slots among 0–5, the part of the team that SendSaveDefaultDungeonFormation
    /// writes into the formation; OnSetoff needs at least one.
    /// </summary>
    private int NumOfFirstFormation()
    {
        int num = 0;
        for (int i = 0; i < 6; i++)
        {
            if (this.dungeonFormation[i] != null)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Compares table group values rather than ids, so picking the same character again matches,
    /// and so does a different character of the same group. The warning dialog is shown on the
    /// first match, before true is returned.
    /// </summary>
    private bool IsRepeatedCharacterInFormation(CharacterData character)
    {
        TXTcharacter t1 = CharacterReader.GetInstance().GetTable(character.characterId);
        for (int i = 0; i < this.dungeonFormation.Count; i++)
        {
            if (this.dungeonFormation[i] == null)
            {
                continue;
            }
            TXTcharacter t2 = CharacterReader.GetInstance().GetTable(this.dungeonFormation[i].characterId);
            if (t1.group == t2.group)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_4}"), null);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clears one slot in place so the other slots keep their positions, and drops the character's
    /// id from tempInFormationChars.
    /// </summary>
    private void OnRemoveCharacter(int index)
    {
        if (this.dungeonFormation[index] != null)
        {
            GameData.GetInstance().tempInFormationChars.Remove(dungeonFormation[index].id);
        }
        this.dungeonFormation[index] = null;
        this.UIScript.RefreshDungeonFormation(this.dungeonFormation);
    }

    /// <summary>
    /// Swaps two slots while keeping the count at ten. With i=2 and j=7: remove index 7, insert it
    /// at 2, remove the old index 2 (now at 3), then insert the old 2 at 7. With i==j the team is
    /// left as it is, so nothing changes.
    /// </summary>
    private void OnExchangeChar(int i, int j)
    {
        if (i == j)
        {
            return;
        }
        int bigger = i > j ? i : j;
        int smaller = i < j ? i : j;
        CharacterData biggerCharacter = this.dungeonFormation[bigger];
        CharacterData smallerCharacter = this.dungeonFormation[smaller];
        this.dungeonFormation.RemoveAt(bigger);
        this.dungeonFormation.Insert(smaller, biggerCharacter);
        this.dungeonFormation.RemoveAt(smaller + 1);
        this.dungeonFormation.Insert(bigger, smallerCharacter);
        this.UIScript.RefreshDungeonFormation(this.dungeonFormation);
    }

    private void OnSetoff()
    {
        // With slots 0–5 all empty (for example, only slot 7 filled), the warning is shown and
        // nothing is sent.
        if (this.NumOfFirstFormation() <= 0)
        {
            // The dialog's button only closes it.
            LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_2}"), (alertDialog, whichBtn, dialogID) =>  {
                alertDialog.Cancel();
            });
            return;
        }
        g.utils.HashSet<PDungeonCharacter> dungeonCharacters = new g.utils.HashSet<PDungeonCharacter>();
        List<PCharacter> cList = new List<PCharacter>();
        // Filled slots are collected in slot order: their ids go into a set, and the full
        // character data is looked up from GameData.
        for (int i = 0; i < this.dungeonFormation.Count; i++)
        {
            if (this.dungeonFormation[i] == null)
            {
                continue;
            }
            PDungeonCharacter dungeonCharacter = new PDungeonCharacter();
            dungeonCharacter.id = this.dungeonFormation[i].id;
            dungeonCharacters.Add(dungeonCharacter);
            cList.Add(GameData.GetInstance().GetCharacterByID(this.dungeonFormation[i].id));
        }

        // SendSetoffCommand reads DungeonCharacters back from here, so both must be set before it
        // runs.
        BattleOriginalInfo.GetInstance().DungeonCharacterList = cList;
        BattleOriginalInfo.GetInstance().DungeonCharacters = dungeonCharacters;

        SendSetoffCommand();
    }

    /// <summary>
    /// Chooses the request by dungeonType; any other value sends nothing, so no response arrives to
    /// lead on to the formation save.
    /// </summary>
    private void SendSetoffCommand()
    {
        if (dungeonType == 1)
        {
            NetworkManager.GetHandler().SendRequest(new UploadDungeonCharactersRequest(BattleOriginalInfo.GetInstance().DungeonCharacters));
        }
        else if (this.dungeonType == 2)
        {
            NetworkManager.GetHandler().SendRequest(new UploadDungeonActivityCharactersRequest(BattleOriginalInfo.GetInstance().DungeonCharacters));
        }
    }

    /// <summary>
    /// Started with each accepted save; two seconds later it reopens
    /// SendSaveDefaultDungeonFormation.
    /// </summary>
    IEnumerator<WaitForSeconds> ResetIsSavingFormation()
    {
        yield return new WaitForSeconds(2);
        this.isSavingFormation = false;
    }
    /// <summary>
    /// Builds a PBattleFormation from slots 0–5 and sends it for saving. It reuses the id of the
    /// stored formation whose ftype equals currentFormationType, so that entry is overwritten. With
    /// no stored list or no match, it sends id 0.
    /// </summary>
    private void SendSaveDefaultDungeonFormation()
    {
        if (this.isSavingFormation)
        {
            return;
        }

        this.isSavingFormation = true;

        LegendRoot.GetInstance().StartCoroutine(ResetIsSavingFormation());

        var chars = this.dungeonFormation;
        PBattleFormation formation = new PBattleFormation();
        int targetId = 0;
        if (GameData.GetInstance().Player.playerFight.battleFormation == null)
        {
            targetId = 0;
        }
        else
        {
            bool isfind = false;
            for (int index = 0; index < GameData.GetInstance().Player.playerFight.battleFormation.Count; index++)
            {
                if (GameData.GetInstance().Player.playerFight.battleFormation[index].ftype == this.currentFormationType)
                {
                    targetId = GameData.GetInstance().Player.playerFight.battleFormation[index].id;
                    isfind = true;
                    break;
                }
            }

            if (!isfind)
            {
                targetId = 0;
            }
        }

        
        // Empty slots leave 0 here, and slots past 5 are not read. Slots 0 and 3 holding ids 12
        // and 40 give {12,0,0,40,0,0}.
        var memberAry = new int[6];
        for (int i = 0; i < chars.Count; i++)
        {
            if (i >= memberAry.Length)
            {
                break;
            }

            if (chars[i] == null)
            {
                continue;
            }
            memberAry[i] = chars[i].id;
        }
        formation.member0 = memberAry[0];
        if (memberAry[1] != 0)
        {
            formation.member1 = memberAry[1];
        }
        formation.member2 = memberAry[2];
        formation.member3 = memberAry[3];
        formation.member4 = memberAry[4];
        formation.member5 = memberAry[5];
        // The leader is the first non-zero id in slot order: with {0,0,57,0,9,0} it is 57. With
        // all six empty, no leader is assigned.
        for (int i = 0; i < 6; i++)
        {
            if (memberAry[i] != 0)
            {
                formation.leader = memberAry[i];
                break;
            }
        }
        formation.ftype = this.currentFormationType;

        formation.id = targetId;

        Debug.Log("dungeonFormationID:" + targetId);
        NetworkManager.GetHandler().SendRequest(new SaveFormationRequest(formation));

    }

    /// <summary>
    /// Clears the stored dungeon characters and buffs before PlayerReplace2 applies the returned
    /// player. Only the first such response per screen goes on to save the formation.
    /// </summary>
    private void OnUploadDungeonFormation(LResponse lResponse)
    {
        UploadDungeonCharactersResponse response = (UploadDungeonCharactersResponse)lResponse;
        GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList = null;
        GameData.GetInstance().Player.playerFight.dungeon.dungeonBufList.Clear();
        GameData.GetInstance().PlayerReplace2(response.Player);
        if (!this.isSendedSaveFormationRequest)
        {
            isSendedSaveFormationRequest = true;
            SendSaveDefaultDungeonFormation();
        }
    }

    /// <summary>
    /// Resets the event dungeon's characters, buffs and enemy list before applying the returned
    /// player. It then asks for a save on every response, and isSavingFormation limits that to one
    /// per two seconds.
    /// </summary>
    private void OnUploadDungeonActivityFormation(LResponse lResponse)
    {
        UploadDungeonActivityCharactersResponse response = (UploadDungeonActivityCharactersResponse)lResponse;
        GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonCharacterList = null;
        GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonBufList.Clear();
        GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList = new List<PDungeonEnemy>();
        GameData.GetInstance().PlayerReplace2(response.Player);

        SendSaveDefaultDungeonFormation();
    }


    /// <summary>
    /// Stores the saved formation in the player's list: it creates the list if there is none,
    /// replaces the entry with the same id, or appends it. It then applies the returned player,
    /// reloads tempInFormationChars, fires setOffHandle once and closes the screen.
    /// </summary>
    private void OnSaveFormation(LResponse lResponse)
    {
        SaveFormationResponse response = (SaveFormationResponse)lResponse;
        if (GameData.GetInstance().Player.playerFight.battleFormation == null)
        {
            GameData.GetInstance().Player.playerFight.battleFormation = new List<PBattleFormation>();
            GameData.GetInstance().Player.playerFight.battleFormation.Add(response.BattleFormation);
        }
        else
        {
            bool isbool = false;
            for (int index = 0; index < GameData.GetInstance().Player.playerFight.battleFormation.Count; index++)
            {
                if (GameData.GetInstance().Player.playerFight.battleFormation[index].id == response.BattleFormation.id)
                {
                    UnityEngine.Debug.LogError("存在");
                    GameData.GetInstance().Player.playerFight.battleFormation[index] = response.BattleFormation;
                    isbool = true;
                    break;
                }
            }
            if(!isbool)
            {
				UnityEngine.Debug.LogError("不存在");
                GameData.GetInstance().Player.playerFight.battleFormation.Add(response.BattleFormation);
            }
        }
        
        GameData.GetInstance().PlayerReplace2(response.player);
        GameData.GetInstance().SetDataToTempInFormationChars();

        if (this.setOffHandle != null && !this.isEnterDungeoning)
        {
            this.setOffHandle();
            this.isEnterDungeoning = true;
        }
        if (dungeonType == 1)
        {
            // Only type-1 dungeons write this value, the text of false.
            SaveDataByKeyValue.SetStringWithPid("IsShowDungeonOver", false.ToString());
        }
        this.Finish();
    }
}
