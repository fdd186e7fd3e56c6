/*
 * Builds a list of ten candidate characters and passes it to a picker UI together with the item
 * being bought. On creation it fills ten empty slots, loads the prefab, forwards the owner's
 * SelectCharacter and EscEvent callbacks to the UI, and lets the UI's close callback finish this
 * object. Those two callbacks are read once in OnCreate, so they must be assigned beforehand. The
 * first six slots follow the saved formation for the fight type matching dungeonType, and later
 * slots take other dungeon characters in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Libra.Unity.UI;
using Libra.Unity;
using com.tellaren.legend.net.protocol;
using legend.battle.logic;
using g.txt;
public class LogicDungeonTreviChooseCharacter : LIBUnityUIObj<UIDungeonTreviChooseCharacter>
{
    private PDungeonTrevi dungeonTrevi;
    public UIDungeonTreviChooseCharacter.OneIntParamFunc SelectCharacter;
    public UIDungeonTreviChooseCharacter.OneIntParamFunc EscEvent;
    private int dungeonType;
    /// <summary>
    /// Slots 0 to 5 mirror the formation members and slots 6 to 9 hold extra characters. Any slot
    /// without a match stays null.
    /// </summary>
    List<PDungeonCharacter> dungeonFormation = new List<PDungeonCharacter>();
    public LogicDungeonTreviChooseCharacter(PDungeonTrevi pDungeonTrevi,int _dungeonType)
    {
        dungeonTrevi = pDungeonTrevi;
        dungeonType = _dungeonType;

    }
    protected override void OnCreate()
    {
        base.OnCreate();
        // The list must already hold ten entries, because GetSelfFormationData writes into it by
        // index.
        for (int i = 0; i < 10; i++)
        {
            dungeonFormation.Add(null);
        }
        SetPrefab("UI/Dungeon/UIDungeonTreviChooseCharacter", string.Empty);
        UIScript.escEvent = EscEvent;
        UIScript.onSelectCharacter = SelectCharacter;
        UIScript.closeUI = (a) => { Finish(); };
        GetSelfFormationData();
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    /// <summary>
    /// 获得角色阵型
    /// </summary>
    private void GetSelfFormationData()
    {
        PBattleFormation pBattleFormation = new PBattleFormation();
        int fightType;
        // dungeonType 1 reads the formation whose ftype is 1, and any other value reads ftype 6.
        // If no formation matches, the freshly constructed one is used.
        if (dungeonType == 1)
        {
            fightType = 1;
        }
        else
        {
            fightType = 6;
        }
        for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)//获取角色阵型
        {
            if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == fightType)
            {
                pBattleFormation = GameData.GetInstance().Player.playerFight.battleFormation[i];
                break;
            }

        }
        // A member id of 0 leaves its slot null, and so does a non-zero id that is not found in
        // DungeonCharacters.
        if (pBattleFormation.member0 != 0)
        {
            dungeonFormation[0] = SearchDungeonCharById(pBattleFormation.member0);
        }
        if (pBattleFormation.member1 != 0)
        {
            dungeonFormation[1] = SearchDungeonCharById(pBattleFormation.member1);
        }
        if (pBattleFormation.member2 != 0)
        {
            dungeonFormation[2] = SearchDungeonCharById(pBattleFormation.member2);
        }
        if (pBattleFormation.member3 != 0)
        {
            dungeonFormation[3] = SearchDungeonCharById(pBattleFormation.member3);
        }
        if (pBattleFormation.member4 != 0)
        {
            dungeonFormation[4] = SearchDungeonCharById(pBattleFormation.member4);
        }
        if (pBattleFormation.member5 != 0)
        {
            dungeonFormation[5] = SearchDungeonCharById(pBattleFormation.member5);
        }
        // num is the next free slot, starting at 6, and the loop stops when it reaches 10, so at
        // most four extras are added. For example, suppose the list holds A (already in slot 1), B
        // and C: B goes to slot 6 and C to slot 7.
        int num = 6;

        List<PCharacter> characters = BattleOriginalInfo.GetInstance().DungeonCharacterList;
        for (int i = 0; i < characters.Count; ++i)
        {
            if (num == dungeonFormation.Count)
            {
                break;
            }
            bool isStay = false;
            // A character found in any slot, including the extras placed earlier, is skipped, so
            // no id appears twice.
            for (int j = 0; j < dungeonFormation.Count; j++)
            {
                if (dungeonFormation[j] == null)
                    continue;
                if (dungeonFormation[j].id == characters[i].id)
                {
                    isStay = true;
                }
            }
            if (!isStay)
            {
                dungeonFormation[num] = SearchDungeonCharById(characters[i].id);
                num++;
            }
        }
        for (int i = 0; i < dungeonFormation.Count; i++)
        {
            if (dungeonFormation[i] != null)
            {
                UnityEngine.Debug.Log(dungeonFormation[i].id + " " + dungeonFormation[i].hpPct);
            }
            else
            {
                UnityEngine.Debug.Log("dungeonFormation " + i + " is null");
            }
        }

        UIScript.SetForamtionData(dungeonFormation, dungeonTrevi);
    }
    /// <summary>
    /// Scans DungeonCharacters in a straight line and returns the first character whose id matches,
    /// or null if there is none.
    /// </summary>
    private PDungeonCharacter SearchDungeonCharById(int id)
    {
        PDungeonCharacter result = null;
        foreach (PDungeonCharacter character in BattleOriginalInfo.GetInstance().DungeonCharacters.Values())
        {
            if (character.id == id)
            {
                result = character;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// 购买特雷维
    /// </summary>
    /// <param name="lResponse"></param>
    private void OnBuyDungeonTrevi(LResponse lResponse)
    {
        // Keeps the last character returned by the response's dungeonCharacterList. The item's
        // table type then decides the next step: 1 goes to UpHp, 3 to Resurrect, 9 to UpMp, and 10
        // and 11 do nothing.
        BuyDungeonTreviGoodsResponse response = lResponse as BuyDungeonTreviGoodsResponse;
        PDungeonCharacter recoveredC = null;
        foreach (PDungeonCharacter dungeonChar in response.Player.playerFight.dungeon.dungeonCharacterList.Values())
        {
            recoveredC = dungeonChar;
        }

        switch (DungeonTreviReader.GetInstance().GetTable(dungeonTrevi.bufId).type)
        {
            case 1:
                UpHp(recoveredC);
                break;
            case 3:
                Resurrect(recoveredC);
                break;
            case 9:
                UpMp(recoveredC);
                break;
            case 10:
                break;
            case 11:
                break;
        }
    }
    public void UpHp(PDungeonCharacter dChar)
    {
        // Hands the character to the UI so it can show the health increase.
        UIScript.HpUp(dChar);
    }
    public void UpMp(PDungeonCharacter dChar)
    {
    }
    public void Resurrect(PDungeonCharacter dChar)
    {
    }
}
