/*
 * Runs a formation-editing screen where the player arranges up to six characters in a 3D scene,
 * picks a leader and saves the result. OnCreate picks a formation type from the current battle
 * type and connects the FormationScript scene callbacks to Switch, OnCharacter and
 * OnChangeCharacter. It then loads the player's saved formations of that type and shows the one at
 * DefaultArmy. armyIDArray (six character ids, 0 for empty) is the shared state; m_SelfArmy,
 * m_SelfArmyLv, leaderIndex and sixManIndex are kept in step with it, and every edit updates them
 * before redrawing slots. Saving copies the arrays into BattleOriginalInfo and sends a
 * SaveFormationRequest; OnMsg_SaveFormation merges the reply into the player's formation list.
 */
using System;

using Libra;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Libra.Unity;
using Libra.Unity.UI;


using legend.battle.logic;
using g.save;
using legend.network.client;


/// <summary>
/// Its view is the UIFormationNew instance reached through UIScript, which is usable only after
/// SetPrefab in OnCreate.
/// </summary>
public class UIFormationNewController : LIBUnityUIObj<UIFormationNew>
{
    /// <summary>
    /// Holds a PBattleFormationType value chosen in OnCreate from the battle type. It filters the
    /// saved formations in GetDefaultIndex and is written as an sbyte into the formation sent on
    /// save.
    /// </summary>
    public int currentFormationType;

    /// <summary>
    /// The scene script on the object tagged "Formation". It draws the six slots and reports drags,
    /// taps on characters and taps on stone bases back to this controller.
    /// </summary>
    public FormationScript m_FormationScript;
    /// <summary>
    /// Character type drawn in each of the six slots, parallel to armyIDArray. None marks a slot
    /// with nothing to draw.
    /// </summary>
    protected CharacterType[] m_SelfArmy = { CharacterType.None, CharacterType.None, CharacterType.None, CharacterType.None, CharacterType.None, CharacterType.None };
    /// <summary>
    /// Level drawn in each slot, parallel to m_SelfArmy; 0 for empty slots.
    /// </summary>
    protected int[] m_SelfArmyLv = new int[6];

    /// <summary>
    /// Saved formations whose ftype matches the current formation type, in the order they appear in
    /// the player's battleFormation list. DefaultArmy indexes into this list.
    /// </summary>
    protected List<com.tellaren.legend.net.protocol.PBattleFormation> characterInfos = new List<com.tellaren.legend.net.protocol.PBattleFormation>();

    /// <summary>
    /// Characters the player owns. Slots are resolved by matching PCharacter.id against
    /// armyIDArray, not by characterId.
    /// </summary>
    public List<com.tellaren.legend.net.protocol.PCharacter> ownCharacters = new List<com.tellaren.legend.net.protocol.PCharacter>();

    /// <summary>
    /// Extra character shown in the six-man slot. When it is non-null and sixManIndex points at an
    /// empty slot, SetCharType draws it there. ProcessFriendID returns its playerId.
    /// </summary>
    public com.tellaren.legend.net.protocol.PCharacter sixManCharacter = null;
    /// <summary>
    /// Index of the first empty slot as found by SetSixManIndex, or -1 when all six slots hold
    /// characters.
    /// </summary>
    public int sixManIndex = -1;

    //初始角色阵型默认是0
    public int DefaultArmy = 0;

    /// <summary>
    /// Character ids for the six slots, with 0 for empty. This is what gets saved; the drawing
    /// arrays are rebuilt from it.
    /// </summary>
    public int[] armyIDArray = new int[6];
    /// <summary>
    /// Leader id read from the loaded formation. It is used only to locate leaderIndex and is
    /// refreshed by SetDefaultLeader.
    /// </summary>
    public int leaderID = 0;

    public int formationNum;

    /// <summary>
    /// Character detail panel opened from a tapped slot; AfterEDUCreate polls it.
    /// </summary>
    private LogicCharacterEDU m_LogicCharacterEDU;

    /// <summary>
    /// Character picker opened for clickedIndex. Its select and exit callbacks come back to
    /// OnSelectCharacter and OnCharacterExitFormation.
    /// </summary>
    private LogicCharacterList mModifyFormation;

    /// <summary>
    /// Slot being edited through the picker, or -1 when no edit is pending. OnSelectCharacter
    /// returns early on -1.
    /// </summary>
    private int clickedIndex = 0;

    /// <summary>
    /// Slot index of the leader. It stays at the slot even when that slot is emptied, until
    /// SetDefaultLeader or a save moves it.
    /// </summary>
    private int leaderIndex;

    private List<ComCharacter3D> m_ComCharacter3D = new List<ComCharacter3D>();

    private GameObject formationObj;

    private bool leaderflag = false;

    /// <summary>
    /// Number of filled slots at which CheckIsTeamFull disables the empty slots. With the default
    /// of 5, editing can fill at most five of the six slots.
    /// </summary>
    private int maxCharacter = 5;

    private LightmapData[] originalLightMap;

    /// <summary>
    /// Sum of the battle points of the six slots, recomputed by SetAllBattlePoint.
    /// </summary>
    public int allBattlePoint = 0;

    protected override void OnCreate()
    {
        Debug.LogError("city bt:" + BattleOriginalInfo.GetInstance().BattleType);
        base.OnCreate();

        // Battle type 70 maps to SMUGGLE, 71 and 72 map to REVIEW, and every other type maps to
        // NORMAL. GetCharactersInfo uses the same mapping to filter formations.
        switch (BattleOriginalInfo.GetInstance().BattleType)
        {
            case 70:
                this.currentFormationType = (int)com.tellaren.legend.net.protocol.PBattleFormationType.SMUGGLE;
                break;
            case 71:
            case 72:
                this.currentFormationType = (int)com.tellaren.legend.net.protocol.PBattleFormationType.REVIEW;
                break;
            default:
                this.currentFormationType = (int)com.tellaren.legend.net.protocol.PBattleFormationType.NORMAL;
                break;
        }
        formationObj = GameObject.FindGameObjectWithTag("Formation");
        if (formationObj == null)
        {
            Debug.LogError("阵容模型不存在");
        }
        // ScriptObj is activated before the lookup because GetComponentInChildren without
        // arguments skips components on inactive objects.
        formationObj.transform.Find("ScriptObj").gameObject.SetActive(true);
        m_FormationScript = formationObj.GetComponentInChildren<FormationScript>();
        // Assigning with = drops any handlers already attached to the callback. The sound handler
        // is then added with += so it runs after Switch.
        m_FormationScript.onChangeFormation = Switch;
        m_FormationScript.onChangeFormation += (int a, int b) =>
        {
            AudioManager.GetInstance().PlaySound("Audio/UISFX/ME8");
        };
        m_FormationScript.onCheckCharacter = OnCharacter;
        m_FormationScript.onCheckStoneBase = OnChangeCharacter;

        // UIScript is used from here on, so SetPrefab must come before it.
        SetPrefab("UI/Formation/UIFormationNew", string.Empty);

        UIScript.transform.root.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 100);

        UIScript.SetController(this);
        
        m_FormationScript.ActiveM_Camera(true);
        m_FormationScript.SetActorNameUIParentTransform(UIScript.transform.Find("BackGround/Actor3DNameParent"));

        // The order matters. GetDefaultIndex needs currentFormationType, and GetCharactersInfo
        // fills characterInfos, which SetNowShowFormation then indexes with DefaultArmy.
        GetDefaultIndex();
        GetCharactersInfo();
        SetNowShowFormation();   
        Debug.Log("defaultArmy" + DefaultArmy);


        // Cancelled in OnDestroy with the same method, so save replies reach this controller only
        // while it exists.
        NetworkManager.GetHandler().RegisterResponseReceiver(ProtocolType.SaveFormationRequest, OnMsg_SaveFormation);

        // Hides every other UI object except this screen; OnDestroy restores them with
        // ResumeAllUIFromHide.
        UIRootPlayerScript.HideAllUI(new GameObject[] {this.UIScript.gameObject });
		GameData.GetInstance ().SetDataToTempInFormationChars ();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
		GameData.GetInstance().SetDataToTempInFormationChars();
        // The closing flag is set on the scene script before its asset bundle is cleared.
        m_FormationScript.closing = true;
        m_FormationScript.ClearFormationAssetBundle();

        NetworkManager.GetHandler().CancelResponseReceiver(ProtocolType.SaveFormationRequest, OnMsg_SaveFormation);

        UIRootPlayerScript.ResumeAllUIFromHide();
        UnloadDefaultFormationAssetBundle();
    }

    /// <summary>
    /// Chooses the formation to show first. DefaultArmy becomes the position of
    /// lastBattleFormationId among formations of the current type, in list order, or stays 0 if it
    /// isn't found. For example, with matching ids [12, 30, 45] and a last id of 30, DefaultArmy
    /// becomes 1. This position lines up with characterInfos, which is filtered from the same list
    /// in the same order.
    /// </summary>
    private void GetDefaultIndex()
    {
        DefaultArmy = 0;
        List<int> formationId = new List<int>();
        for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
        {
            if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == currentFormationType)
            {
                formationId.Add(GameData.GetInstance().Player.playerFight.battleFormation[i].id);
            }
        }

        for (int id = 0; id < formationId.Count; id++)
        {
            if (GameData.GetInstance().Player.playerFight.lastBattleFormationId == formationId[id])
            {
                DefaultArmy = id;
            }
        }

        // With exactly one formation of this type there is nothing to switch to, so the left and
        // right buttons are hidden.
        if (formationId.Count == 1)
        {
            UIScript.rightBtn.SetActive(false);
            UIScript.leftBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Walks every asset bundle config's global dependencies and logs each dependency name and
    /// count, plus every entry whose ref count is above zero. It changes nothing.
    /// </summary>
    private void UnloadDefaultFormationAssetBundle()
    {
        foreach (var kv in FrAssetBundleManager.GetInstance().AssetbundleConfigs)
        {
            foreach (var kv2 in kv.Value.m_globalDependency.m_dependency)
            {
                Debug.Log(kv2.Key + " " + kv2.Value.Count);
                foreach (var dm in kv2.Value)
                {
                    if (dm.m_refCount > 0)
                        Debug.Log(dm.m_name + " " + dm.m_refCount);
                }
            }
        }
        
    }

    protected override void Finish()
    {
        base.Finish();
        UIPrefab.GetComponent<Animator>().Play("OpenToClosed");
    }
    protected override void OnGetFocus()
    {
        base.OnGetFocus();
        // The prefab's first child is shown again and scene taps are allowed once this screen
        // regains focus. OnLoseFocus reverses both while another panel is on top.
        UIPrefab.transform.GetChild(0).gameObject.SetActive(true);
        Debug.LogError("OnGetFocus");
        m_FormationScript.IsCouldClicked = true;
    }

    protected override void OnLoseFocus()
    {
        base.OnLoseFocus();
        UIPrefab.transform.GetChild(0).gameObject.SetActive(false);
        m_FormationScript.IsCouldClicked = false;
    }

    /// <summary>
    /// Rebuilds characterInfos from the player's battleFormation list, keeping only entries whose
    /// ftype matches the battle-type mapping used in OnCreate. It also points ownCharacters at the
    /// player's character list itself, not a copy. The three branches differ only in the ftype they
    /// keep. It is called again after a save reply so the list reflects the updated player data.
    /// </summary>
    private void GetCharactersInfo()
    {

        switch (BattleOriginalInfo.GetInstance().BattleType)
        {
            case 70:
                ownCharacters = GameData.GetInstance().Player.character;
                characterInfos.Clear();
                characterInfos = new List<com.tellaren.legend.net.protocol.PBattleFormation>();
                Debug.Log(GameData.GetInstance().Player.playerFight.battleFormation.Count);
                foreach (var a in GameData.GetInstance().Player.playerFight.battleFormation)
                {
                    if (a.ftype == (int)com.tellaren.legend.net.protocol.PBattleFormationType.SMUGGLE)
                    {
                        characterInfos.Add(a);
                    }
                    else
                    {
                        Debug.Log("dungeon or arena formation ID：" + a.id);
                    }
                }
                Debug.Log("一般阵容：" + characterInfos.Count);
                break;
            case 71:
            case 72:
                ownCharacters = GameData.GetInstance().Player.character;
                characterInfos.Clear();
                characterInfos = new List<com.tellaren.legend.net.protocol.PBattleFormation>();
                Debug.Log(GameData.GetInstance().Player.playerFight.battleFormation.Count);
                foreach (var a in GameData.GetInstance().Player.playerFight.battleFormation)
                {
                    if (a.ftype == (int)com.tellaren.legend.net.protocol.PBattleFormationType.REVIEW)
                    {
                        characterInfos.Add(a);
                    }
                    else
                    {
                        Debug.Log("dungeon or arena formation ID：" + a.id);
                    }
                }
                Debug.Log("一般阵容：" + characterInfos.Count);
                break;
            default:
                {
                    ownCharacters = GameData.GetInstance().Player.character;
                    characterInfos.Clear();
                    characterInfos = new List<com.tellaren.legend.net.protocol.PBattleFormation>();
                    Debug.Log(GameData.GetInstance().Player.playerFight.battleFormation.Count);
                    foreach (var a in GameData.GetInstance().Player.playerFight.battleFormation)
                    {
                        if (a.ftype == (int)com.tellaren.legend.net.protocol.PBattleFormationType.NORMAL)
                        {
                            characterInfos.Add(a);
                        }
                        else
                        {
                            Debug.Log("dungeon or arena formation ID：" + a.id);
                        }
                    }
                    Debug.Log("一般阵容：" + characterInfos.Count);
                }
                break;

        }

    }

    /// <summary>
    /// Loads formation DefaultArmy into armyIDArray and redraws everything. If DefaultArmy is past
    /// the end of characterInfos (for example index 3 with two saved formations), all six slots
    /// become 0, which gives an empty formation to fill. In that case leaderID and leaderIndex keep
    /// their previous values.
    /// </summary>
    public void SetNowShowFormation()
    {

		GameData.GetInstance ().SetDataToTempInFormationChars ();
        if (characterInfos == null || DefaultArmy > characterInfos.Count - 1)
        {
            formationNum = characterInfos.Count;
            armyIDArray[0] = 0;
            armyIDArray[1] = 0;
            armyIDArray[2] = 0;
            armyIDArray[3] = 0;
            armyIDArray[4] = 0;
            armyIDArray[5] = 0;
        }
        else
        {
            formationNum = characterInfos.Count;
            leaderID = characterInfos[DefaultArmy].leader;
            Debug.Log("leaderID = characterInfos[DefaultArmy].leader; " + leaderID);
            armyIDArray[0] = characterInfos[DefaultArmy].member0;
            armyIDArray[1] = characterInfos[DefaultArmy].member1;
            armyIDArray[2] = characterInfos[DefaultArmy].member2;
            armyIDArray[3] = characterInfos[DefaultArmy].member3;
            armyIDArray[4] = characterInfos[DefaultArmy].member4;
            armyIDArray[5] = characterInfos[DefaultArmy].member5;

            // If the leader id appears in more than one slot, the last matching slot wins.
            for (int h = 0; h < armyIDArray.Length; h++)
            {
                if (leaderID == armyIDArray[h])
                {
                    leaderIndex = h;
                }
            }
        }
        
        // SetSixManIndex must run before SetFormation, because SetCharType reads sixManIndex to
        // decide where sixManCharacter is drawn.
        SetAllBattlePoint();
        ModifyFormationsIndex(DefaultArmy);
        SetSixManIndex();
        SetFormation();
    }

    /// <summary>
    /// Adds GetCharacterBattlePoint for all six slots and pushes the total to the view. Slots whose
    /// id GameData cannot resolve add 0.
    /// </summary>
    public void SetAllBattlePoint()
    {
        allBattlePoint = 0;
        for (int i = 0; i < armyIDArray.Length; i++)
            allBattlePoint += GetCharacterBattlePoint(armyIDArray[i]);
        UIScript.SetAllBattlePoint(allBattlePoint);
    }

    private int GetCharacterBattlePoint(int characterId)
    {
        com.tellaren.legend.net.protocol.PCharacter pc = GameData.GetInstance().GetCharacterByID(characterId);
        if (pc != null)
        {
            Debug.LogError("sfsafasfasfa" + pc.characterId);
            return legend.battle.logic.BattlePointUtil.GetCharacterBattlePoint(pc, GameData.GetInstance().Player.items, 1, 1, 1, 1, 1);
        }
        else
        {
            Debug.LogError("null====");
            return 0;
        }
    }

    /// <summary>
    /// Rebuilds both drawing arrays from armyIDArray and redraws all six slots. The leader index is
    /// passed to the scene only when the leader slot holds an id, otherwise -1. Slot availability
    /// is updated afterwards.
    /// </summary>
    private void SetFormation()
    {
        ClearCharType();
        SetCharType();

        if (armyIDArray[leaderIndex] != 0)
        {
            m_FormationScript.StartRefreshFormation(m_SelfArmy, m_SelfArmyLv, sixManIndex, leaderIndex);
        }
        else
        {
            m_FormationScript.StartRefreshFormation(m_SelfArmy, m_SelfArmyLv, sixManIndex, -1);
        }

        CheckIsTeamFull();
    }

    /// <summary>
    /// Redraws one slot, following the same leader rule as SetFormation. isSixMan marks a slot that
    /// shows sixManCharacter instead of an owned character.
    /// </summary>
    private void SetOneCharacter(int charIndex, CharacterType cType, int lv, bool isSixMan = false)
    {
        if (armyIDArray[leaderIndex] != 0)
        {
            m_FormationScript.StartRefreshOneCharacter(cType, charIndex, isSixMan, lv, leaderIndex);
        }
        else
        {
            m_FormationScript.StartRefreshOneCharacter(cType, charIndex, isSixMan, lv, -1);
        }
        CheckIsTeamFull();
    }

    private void ClearCharType()
    {
        for (int i = 0; i < armyIDArray.Length; i++)
        {
            m_SelfArmy[i] = CharacterType.None;
        }
    }

    /// <summary>
    /// For an empty slot: if it is the six-man slot and sixManCharacter is set, that character is
    /// drawn. A six-man slot without a sixManCharacter keeps its current entries, which are None
    /// after ClearCharType. Other empty slots become None with level 0. A filled slot whose id
    /// isn't among ownCharacters is drawn as None, but its id stays in armyIDArray.
    /// </summary>
    public void SetCharType()
    {
        for (int i = 0; i < armyIDArray.Length; i++)
        {
            if (armyIDArray[i] == 0)
            {
                if (sixManIndex == i)
                {                   
                    if (sixManCharacter != null)
                    {                       
                        m_SelfArmy[i] = (CharacterType)sixManCharacter.characterId;
                        m_SelfArmyLv[i] = sixManCharacter.lv;
                    }
                }
                else
                {
                    m_SelfArmy[i] = CharacterType.None;
                    m_SelfArmyLv[i] = 0;
                }

                continue;
            }
            com.tellaren.legend.net.protocol.PCharacter pc = searchCharacterInOwnCharacters(armyIDArray[i]);
            if (pc != null)
            {
                m_SelfArmy[i] = (CharacterType)pc.characterId;
                m_SelfArmyLv[i] = pc.lv;
            }
            else
            {
                m_SelfArmy[i] = CharacterType.None;
                m_SelfArmyLv[i] = 0;
            }
        }
    }

    /// <summary>
    /// Makes the first empty slot the six-man slot. For example, ids [5, 8, 0, 0, 9, 0] give index
    /// 2, and six filled slots give -1.
    /// </summary>
    public void SetSixManIndex()
    {
        sixManIndex = -1;
        for (int i = 0; i < 6; i++)
        {
            if (armyIDArray[i] == 0)
            {
                sixManIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// Saves only when at least one slot holds a character, because SaveToBattleOriginalInfo leaves
    /// leader at 0 only when all six ids are 0. The reply is handled by OnMsg_SaveFormation.
    /// </summary>
    public void ClickSaveFormation()
    {

        SaveToBattleOriginalInfo();

        Debug.Log("default" + DefaultArmy);
        if (BattleOriginalInfo.GetInstance().AttackerFormationList.leader == 0)
        {
            LegendRoot.GetInstance().PopAutoFadeTips("阵容为空，不能保存！");
            return;
        }
        BattleOriginalInfo.GetInstance().AttackerFormationList.ftype = (sbyte)currentFormationType;


        NetworkManager.GetHandler().SendRequest(new SaveFormationRequest(BattleOriginalInfo.GetInstance().AttackerFormationList));

    }

    /// <summary>
    /// Writes a new PBattleFormation into BattleOriginalInfo on every call, along with the six-man
    /// slot data used for battle.
    /// </summary>
    public void SaveToBattleOriginalInfo()
    {
        BattleOriginalInfo.GetInstance().AttackerFormationList = new com.tellaren.legend.net.protocol.PBattleFormation();

        if (sixManIndex != -1)
        {
            BattleOriginalInfo.GetInstance().SixManIndex = sixManIndex;
            BattleOriginalInfo.GetInstance().SixManCharacter = sixManCharacter;
        }
        else
        {
            BattleOriginalInfo.GetInstance().SixManIndex = -1;
            BattleOriginalInfo.GetInstance().SixManCharacter = null;
        }

        Debug.Log("DefaultArmy:)" + DefaultArmy);

        BattleOriginalInfo.GetInstance().AttackerFormationList.member0 = armyIDArray[0];
        BattleOriginalInfo.GetInstance().AttackerFormationList.member1 = armyIDArray[1];
        BattleOriginalInfo.GetInstance().AttackerFormationList.member2 = armyIDArray[2];
        BattleOriginalInfo.GetInstance().AttackerFormationList.member3 = armyIDArray[3];
        BattleOriginalInfo.GetInstance().AttackerFormationList.member4 = armyIDArray[4];
        BattleOriginalInfo.GetInstance().AttackerFormationList.member5 = armyIDArray[5];
        BattleOriginalInfo.GetInstance().AttackerFormationList.leader = 0;

        // If the leader slot has been emptied, the first filled slot becomes leader and
        // leaderIndex moves with it. With all slots empty, leader stays 0.
        if (armyIDArray[leaderIndex] != 0)
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.leader = armyIDArray[leaderIndex];
        }
        else
        {
            for (int h = 0; h < armyIDArray.Length; h++)
            {
                if (armyIDArray[h] != 0)
                {
                    BattleOriginalInfo.GetInstance().AttackerFormationList.leader = armyIDArray[h];
                    leaderIndex = h;
                    break;
                }
            }
        }

        //存储id
        if (characterInfos.Count > DefaultArmy)
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.id = characterInfos[DefaultArmy].id;
        }
        else
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.id = 0;
        }

        Debug.LogError("city formation ID:" + BattleOriginalInfo.GetInstance().AttackerFormationList.id);
    }

    //单位id
    public com.tellaren.legend.net.protocol.PCharacter searchCharacterInOwnCharacters(long id)
    {
        for (int i = 0; i < ownCharacters.Count; i++)
        {
            if (ownCharacters[i] == null)
            {
                Debug.Log("null");
                continue;
            }
            if (ownCharacters[i].id == id)
                return ownCharacters[i];
        }
        return null;
    }

    /// <summary>
    /// Same linear search by id as searchCharacterInOwnCharacters, but without skipping null
    /// entries.
    /// </summary>
    public com.tellaren.legend.net.protocol.PCharacter GetCharacterInOwnCharactersByID(long id)
    {
        for (int i = 0; i < ownCharacters.Count; i++)
        {
            if (ownCharacters[i].id == id)
                return ownCharacters[i];
        }
        return null;
    }

    /// <summary>
    /// Remembers the slot and opens the picker with the character currently in it.
    /// tempInFormationChars is reset to a copy of originalInFormationChar before the picker is
    /// activated.
    /// </summary>
    public void ClickModifyFormation(int index)
    {
        Debug.Log(" index " + index);
        clickedIndex = index;
        mModifyFormation = new LogicCharacterList(ownCharacters, armyIDArray[index]);
        mModifyFormation.onSelectCharacter = OnSelectCharacter;
        mModifyFormation.onSelectCharacter += (CharacterData a) =>
        {
            AudioManager.GetInstance().PlaySound("Audio/UISFX/ME8");
        };
        mModifyFormation.onEixtFormation = OnCharacterExitFormation;
        mModifyFormation.onEixtFormation += () =>
        {
            AudioManager.GetInstance().PlaySound("Audio/UISFX/ME8");
        };
        GameData.GetInstance().tempInFormationChars.Clear();
        for (int i = 0; i < GameData.GetInstance().originalInFormationChar.Count; i++)
        {
            GameData.GetInstance().tempInFormationChars.Add(GameData.GetInstance().originalInFormationChar[i]);
        }

        LegendRoot.GetInstance().ActiveObj(mModifyFormation);

    }

    public void GetNowArmy()
    {
        SetSixManIndex();
    }

    /// <summary>
    /// Counts the slots whose id is not 0.
    /// </summary>
    private int GetTeamNumOfPeople()
    {
        int peopleNum = 0;
        for (int i = 0; i < 6; ++i)
        {
            if (armyIDArray[i] != 0)
                peopleNum++;
        }
        return peopleNum;
    }

    /// <summary>
    /// Once the filled count reaches maxCharacter, empty slots lose their switch button and stone
    /// while filled slots keep both; below the limit all six are enabled. For example, with
    /// maxCharacter 5 and ids [1, 2, 3, 4, 5, 0], only slot 5 is disabled.
    /// </summary>
    public void CheckIsTeamFull()
    {
        int teamNumOfPeople = GetTeamNumOfPeople();
        if (teamNumOfPeople >= maxCharacter)
        {
            for (int i = 0; i < 6; ++i)
            {
                if (armyIDArray[i] == 0)
                {
                    UIScript.switchBtn[i].SetActive(false);
                    m_FormationScript.StoneSetInactive(i);
                }
                else
                {
                    UIScript.switchBtn[i].SetActive(true);
                    m_FormationScript.StoneSetActive(i);
                }
            }
        }
        else
        {
            for (int i = 0; i < 6; ++i)
            {
                UIScript.switchBtn[i].SetActive(true);
                m_FormationScript.StoneSetActive(i);
            }
        }
    }

    public void SetTemporayFormation()
    {
        
    }

    public void ModifyFormationsIndex(int index)
    {
        UIScript.ModifyItem(index);
    }

    #region 角色主面板

    /// <summary>
    /// pc stays null when the slot is empty or its id isn't owned, and it is still wrapped in
    /// CharacterData.
    /// </summary>
    public void OpenCharacterMain(int index)
    {
        com.tellaren.legend.net.protocol.PCharacter pc = null;
        for (int i = 0; i < ownCharacters.Count; i++)
        {
            if (armyIDArray[index] == ownCharacters[i].id)
            {
                pc = ownCharacters[i];
                break;
            }
        }

        m_LogicCharacterEDU = new LogicCharacterEDU(new CharacterData(pc, CharacterOwnership.Self));
        LegendRoot.GetInstance().ActiveObj(m_LogicCharacterEDU);
        Debug.Log("father");
    }

    #region 角色进化系统

    //角色进化系统关闭
    public virtual void OnCloseCharacterEDU()
    {
        CloseUI(m_LogicCharacterEDU);
    }

    private void CloseUI(LIBUIObj ui)
    {
        LegendRoot.GetInstance().CancelObj(ui);
    }

    //服务器返回保存阵型成功
    private void OnMsg_SaveFormation(LResponse response)
    {

        SaveFormationResponse resp = response as SaveFormationResponse;

        Debug.LogError("response formation id:"+resp.BattleFormation.id);

        if (GameData.GetInstance().Player.playerFight.battleFormation == null)
        {
            GameData.GetInstance().Player.playerFight.battleFormation = new List<com.tellaren.legend.net.protocol.PBattleFormation>();
            GameData.GetInstance().Player.playerFight.battleFormation.Add(resp.BattleFormation);
        }
        else
        {
            bool flag = false;
            for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
            {
                Debug.LogError("before update formation id:" + GameData.GetInstance().Player.playerFight.battleFormation[i].id);
            }
            for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
            {
                if (GameData.GetInstance().Player.playerFight.battleFormation[i].id == resp.BattleFormation.id)
                {
                    Debug.LogError("存在");
                    GameData.GetInstance().Player.playerFight.battleFormation[i] = resp.BattleFormation;
                    flag = true;
                    break;
                }
            }

            if (!flag)
            {
                Debug.LogError("不存在");
                GameData.GetInstance().Player.playerFight.battleFormation.Add(resp.BattleFormation);
            }

        }
        for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
        {
            Debug.LogError("after update formation id:" + GameData.GetInstance().Player.playerFight.battleFormation[i].id);
        }

        GameData.GetInstance().PlayerReplace2(resp.player);
		GameData.GetInstance ().SetDataToTempInFormationChars ();
        GetCharactersInfo();
    }
    /// <summary>
    /// Setting clickedIndex to -1 makes any later selection from the closed picker a no-op.
    /// </summary>
    public virtual void OnCloseCharacterList()
    {
        Debug.Log("father");
        clickedIndex = -1;
        LegendRoot.GetInstance().CancelObj(mModifyFormation);
    }

    /// <summary>
    /// Applies a character picked for clickedIndex, with three outcomes. A character already in
    /// another slot swaps with the clicked slot. The character already in the clicked slot is
    /// removed. A character not in the formation is placed, unless its group clashes. Afterwards a
    /// lone remaining character becomes leader, the picker closes and the battle points are
    /// recomputed.
    /// </summary>
    public virtual void OnSelectCharacter(CharacterData charData)
    {
        if (clickedIndex == -1)
        {
            return;
        }
        bool flag = false;
        int i;
        com.tellaren.legend.net.protocol.PCharacter pc;

        for (i = 0; i < 6; i++)
        {
            if (armyIDArray[i] == charData.id)
            {
                flag = true;
                if (i != clickedIndex)
                {
                    // The leader index follows the leader character. If the leader's slot 2 is
                    // clicked and the picked character sits in slot 4, the old occupant of slot 2
                    // moves to slot 4 and leaderIndex becomes 4.
                    if (clickedIndex == leaderIndex || i == leaderIndex)
                    {
                        if (leaderIndex == clickedIndex)
                            leaderIndex = i;
                        else
                            leaderIndex = clickedIndex;
                    }
                    Debug.Log("i:" + i + " clicked:" + clickedIndex);
                    Debug.LogError("sixMan " + sixManIndex);
                    // The clicked slot is the empty six-man slot, so moving the picked character
                    // into it empties slot i. The six-man character is therefore redrawn at slot i
                    // and sixManIndex moves there.
                    if (clickedIndex == sixManIndex && sixManCharacter != null)
                    {
                        armyIDArray[i] = 0;
                        armyIDArray[clickedIndex] = charData.id;

                        m_SelfArmy[i] = (CharacterType)sixManCharacter.characterId;

                        SetOneCharacter(i, m_SelfArmy[i], sixManCharacter.lv, true);
                        sixManIndex = i;
                        pc = searchCharacterInOwnCharacters(armyIDArray[clickedIndex]);
                        if (pc != null)
                        {
                            m_SelfArmy[clickedIndex] = (CharacterType)pc.characterId;
                            m_SelfArmyLv[clickedIndex] = pc.lv;
                        }
                        else
                        {
                            m_SelfArmy[clickedIndex] = CharacterType.None;
                            m_SelfArmyLv[clickedIndex] = 0;
                        }
                        SetOneCharacter(clickedIndex, m_SelfArmy[clickedIndex], m_SelfArmyLv[clickedIndex], false);
                    }
                    else
                    {
                        // A plain swap: both ids are exchanged, then each slot is resolved and
                        // redrawn in turn.
                        armyIDArray[i] = armyIDArray[clickedIndex];
                        armyIDArray[clickedIndex] = charData.id;

                        pc = searchCharacterInOwnCharacters(armyIDArray[i]);
                        if (pc != null)
                        {
                            m_SelfArmy[i] = (CharacterType)pc.characterId;
                            m_SelfArmyLv[i] = pc.lv;
                        }
                        else
                        {
                            m_SelfArmy[i] = CharacterType.None;
                            m_SelfArmyLv[i] = 0;
                        }

                        SetOneCharacter(i, m_SelfArmy[i], m_SelfArmyLv[i], false);



                        pc = searchCharacterInOwnCharacters(armyIDArray[clickedIndex]);
                        if (pc != null)
                        {
                            m_SelfArmy[clickedIndex] = (CharacterType)pc.characterId;
                            m_SelfArmyLv[clickedIndex] = pc.lv;
                        }
                        else
                        {
                            m_SelfArmy[clickedIndex] = CharacterType.None;
                            m_SelfArmyLv[clickedIndex] = 0;
                        }

                        SetOneCharacter(clickedIndex, m_SelfArmy[clickedIndex], m_SelfArmyLv[clickedIndex], false);
                    }
                }
                else
                {
                    // Picking the character that already fills the clicked slot removes it. Its id
                    // leaves originalInFormationChar, and a new leader is chosen if it was the
                    // leader.
                    GameData.GetInstance().originalInFormationChar.Remove(armyIDArray[clickedIndex]);
                    armyIDArray[clickedIndex] = 0;
                    m_SelfArmy[clickedIndex] = CharacterType.None;
                    SetOneCharacter(clickedIndex, m_SelfArmy[clickedIndex], 0);
                    if (clickedIndex == leaderIndex)
                    {
                        SetDefaultLeader();
                    }

                }
                break;
            }
        }
        bool repeatedLegendFlag = false;
        if (!flag)
        {
            Debug.Log("not in army");

            // A character whose group matches another occupied slot is rejected with a localized
            // warning, and the picker stays open.
            repeatedLegendFlag = IsRepeatedCharacterInFormation(charData);
            if (repeatedLegendFlag)//如果有同部落的角色
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_4}"));
                Debug.LogError("重复");
                return;
            }
            else
            {
                if (clickedIndex != sixManIndex)
                {
                    // The new id is added to originalInFormationChar and the replaced occupant's
                    // id is removed. That removal looks for 0 when the slot was empty.
                    GameData.GetInstance().originalInFormationChar.Add(charData.id);
                    GameData.GetInstance().originalInFormationChar.Remove(armyIDArray[clickedIndex]);
                    Debug.Log("!=six");
                    armyIDArray[clickedIndex] = charData.id;
                    pc = searchCharacterInOwnCharacters(armyIDArray[clickedIndex]);
                    if (pc != null)
                    {
                        m_SelfArmy[clickedIndex] = (CharacterType)pc.characterId;
                        m_SelfArmyLv[clickedIndex] = pc.lv;
                    }
                    else
                    {
                        m_SelfArmy[clickedIndex] = CharacterType.None;
                        m_SelfArmyLv[clickedIndex] = 0;
                    }

                    SetOneCharacter(clickedIndex, m_SelfArmy[clickedIndex], m_SelfArmyLv[clickedIndex],false);
                }
                else
                {
                    // The six-man slot was empty, so nothing is removed. After it is filled,
                    // SetSixManIndex moves the six-man slot to the next empty slot, where
                    // sixManCharacter is redrawn. For example, ids [5, 0, 0, 7, 8, 9] with the
                    // six-man slot at 1 move it to 2.
                    GameData.GetInstance().originalInFormationChar.Add(charData.id);
                    Debug.Log("== six");
                    armyIDArray[clickedIndex] = charData.id;
                    pc = searchCharacterInOwnCharacters(armyIDArray[clickedIndex]);
                    if (pc != null)
                    {
                        m_SelfArmy[clickedIndex] = (CharacterType)pc.characterId;
                        m_SelfArmyLv[clickedIndex] = pc.lv;
                    }
                    else
                    {
                        m_SelfArmy[clickedIndex] = CharacterType.None;
                        m_SelfArmyLv[clickedIndex] = 0;
                    }
                    SetOneCharacter(clickedIndex, m_SelfArmy[clickedIndex], m_SelfArmyLv[clickedIndex], false);

                    SetSixManIndex();
                    if (sixManCharacter != null && sixManIndex != -1)
                    {
                        Debug.Log("111111");
                        m_SelfArmy[sixManIndex] = (CharacterType)sixManCharacter.characterId;
                        SetOneCharacter(sixManIndex, m_SelfArmy[sixManIndex], sixManCharacter.lv, true);
                    }
                    
                }
            }
        }

        // With a single character in the formation, SetDefaultLeader makes that character the
        // leader.
        if (GetTeamNumOfPeople() == 1)
        {
            SetDefaultLeader();
        }

        clickedIndex = -1;
        LegendRoot.GetInstance().CancelObj(mModifyFormation);
        SetAllBattlePoint();
    }

    /// <summary>
    /// Empties the clicked slot and removes its id from originalInFormationChar. The leader is
    /// reassigned if it was in that slot, and the six-man data is dropped if that slot was the
    /// six-man slot.
    /// </summary>
    public void OnCharacterExitFormation()
    {
        GameData.GetInstance().originalInFormationChar.Remove(armyIDArray[clickedIndex]);
        armyIDArray[clickedIndex] = 0;
        m_SelfArmy[clickedIndex] = CharacterType.None;
        SetOneCharacter(clickedIndex, m_SelfArmy[clickedIndex], 0, false);
        if (leaderIndex == clickedIndex)
        {
            SetDefaultLeader();
        }
        if (clickedIndex == sixManIndex)
        {
            sixManIndex = -1;
            sixManCharacter = null;
        }
        clickedIndex = -1;

        LegendRoot.GetInstance().CancelObj(mModifyFormation);

        Debug.LogError("leader:" + leaderIndex);
    }

    /// <summary>
    /// Makes the first slot with a positive id the leader and redraws that slot, so the scene marks
    /// it. If no slot is filled, leaderIndex keeps its value and that slot is redrawn with level 0.
    /// </summary>
    private void SetDefaultLeader()
    {
        for (int i = 0; i < 6; i++)
        {
            if (armyIDArray[i] > 0)
            {
                leaderIndex = i;
                leaderID = armyIDArray[i];
                break;
            }
        }
        com.tellaren.legend.net.protocol.PCharacter leaderCharacter = searchCharacterInOwnCharacters(armyIDArray[leaderIndex]);
        SetOneCharacter(leaderIndex, m_SelfArmy[leaderIndex], leaderCharacter != null ? leaderCharacter.lv : 0);
    }

    public sbyte[] ProcessFriendID()//返回为空是没有启用6人阵型或者没有添加伙伴
    {
        if (sixManCharacter != null)
        {
            return sixManCharacter.playerId;
        }
        else
            return null;
    }
    #endregion

    /// <summary>
    /// Compares the picked character's group with the table group of every occupied slot. The
    /// six-man slot is skipped, and so is the clicked slot, because its occupant is being replaced.
    /// </summary>
    private bool IsRepeatedCharacterInFormation(CharacterData charData)
    {
        bool repeatedLegendFalg = false;
        for (int i = 0; i < m_SelfArmy.Length; i++)
        {
            if (sixManIndex == i)
                continue;
            if (m_SelfArmy[i] == CharacterType.None)
                continue;
            g.txt.TXTFactory.TXTcharacter tempTXT = legend.battle.logic.CharacterReader.GetInstance().GetTable((int)m_SelfArmy[i]);
            if (charData.group == tempTXT.group)
            {
                if (clickedIndex == i)
                {
                    //修改的位置，可能会重复，但是替换完成
                    continue;
                }
                repeatedLegendFalg = true;
            }
        }
        return repeatedLegendFalg;
    }

    /// <summary>
    /// While the view waits for a leader choice, a tap sets the leader instead of opening details.
    /// Tapping the six-man slot is refused with a dialog, and scene clicks stay off until
    /// OnReSetFormationClickedClick turns them back on. Otherwise a tap on the six-man slot is
    /// ignored.
    /// </summary>
    public void OnCharacter(int indexTouch)
    {

        if (UIScript.needChooseLeader)
        {
            if (indexTouch == sixManIndex)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_30}"), OnReSetFormationClickedClick);
                m_FormationScript.IsCouldClicked = false;
                return;
            }
            leaderIndex = indexTouch;
            Debug.Log("队长序号为" + leaderIndex);
            m_FormationScript.SetLeader(leaderIndex);
            UIScript.needChooseLeader = false;
            UIScript.LeaderbtnNoBlink();

            SetFormationScriptMoveActive(true);
            return;
        }

        if (indexTouch == sixManIndex)
        {
            Debug.Log("第六人或者为空，无法操作");
            return;
        }

        com.tellaren.legend.net.protocol.PCharacter pc = null;  //查询出点击角色的信息
        for (int i = 0; i < ownCharacters.Count; i++)
        {
            if (armyIDArray[indexTouch] == ownCharacters[i].id)
            {
                pc = ownCharacters[i];
                break;
            }
        }
        //设置临时表
        GameData.GetInstance().tempInFormationChars.Clear();
        // The detail panel's temporary list is the editable original list followed by the fixed
        // list.
        for (int i = 0; i < GameData.GetInstance().originalInFormationChar.Count; i++)//加旧的数据过来
        {
            GameData.GetInstance().tempInFormationChars.Add(GameData.GetInstance().originalInFormationChar[i]);
        }
        for (int i = 0; i < GameData.GetInstance().originalInFormationCharConst.Count; i++)//加不可替换的数据过来
        {
            GameData.GetInstance().tempInFormationChars.Add(GameData.GetInstance().originalInFormationCharConst[i]);
        }

        m_LogicCharacterEDU = new LogicCharacterEDU(new CharacterData(pc, CharacterOwnership.Self));       

        // The scene is hidden once the panel exists, through the AfterEDUCreate coroutine, and
        // shown again when the panel is destroyed.
        m_LogicCharacterEDU.onObjDestroy = () => { m_FormationScript.SetSceneActive(true); };
        LegendRoot.GetInstance().ActiveObj(m_LogicCharacterEDU);

        LegendRoot.GetInstance().StartCoroutine(AfterEDUCreate());


    }
    /// <summary>
    /// Waits one frame at a time until the detail panel reports it is created, then hides the
    /// formation scene.
    /// </summary>
    IEnumerator AfterEDUCreate()
    {
        while (!m_LogicCharacterEDU.IsCreate())
        {
            Debug.LogError("sdsdsdsdsdsd");
            yield return 0;
        }
        m_FormationScript.SetSceneActive(false);
    }

    private void OnReSetFormationClickedClick(AlertDialog alertDialog, byte whichButton, int dialogId)
    {
        alertDialog.Cancel();
        m_FormationScript.IsCouldClicked = true;
    }

    /// <summary>
    /// Swaps the ids of two slots after a drag in the scene and re-resolves both drawing entries.
    /// It updates data and slot availability only and makes no StartRefresh call.
    /// </summary>
    public void Switch(int indexTouch, int indexSwitched)
    {
        //交换数据
        Debug.Log(armyIDArray[indexTouch] + " " + armyIDArray[indexSwitched]);
        int temp = armyIDArray[indexTouch];
        armyIDArray[indexTouch] = armyIDArray[indexSwitched];
        com.tellaren.legend.net.protocol.PCharacter pc = searchCharacterInOwnCharacters(armyIDArray[indexTouch]);
        if (pc != null)
        {
            m_SelfArmy[indexTouch] = (CharacterType)pc.characterId;
            m_SelfArmyLv[indexTouch] = pc.lv;
        }
        else
        {
            m_SelfArmy[indexTouch] = CharacterType.None;
            m_SelfArmyLv[indexTouch] = 0;
        }
        armyIDArray[indexSwitched] = temp;

        pc = searchCharacterInOwnCharacters(armyIDArray[indexSwitched]);
        if (pc != null)
        {
            m_SelfArmy[indexSwitched] = (CharacterType)pc.characterId;
            m_SelfArmyLv[indexSwitched] = pc.lv;
        }
        else
        {
            m_SelfArmy[indexSwitched] = CharacterType.None;
            m_SelfArmyLv[indexSwitched] = 0;
        }

        // The leader and six-man indices follow their slots. For example, with the leader at 0,
        // swapping 0 and 3 moves leaderIndex to 3.
        if (leaderIndex == indexTouch)
            leaderIndex = indexSwitched;
        else if (leaderIndex == indexSwitched)
            leaderIndex = indexTouch;

        if (indexTouch == sixManIndex)
            sixManIndex = indexSwitched;
        else if (sixManIndex == indexSwitched)
            sixManIndex = indexTouch;

        CheckIsTeamFull();
        Debug.Log(armyIDArray[indexTouch] + " " + armyIDArray[indexSwitched]);
    }

    /// <summary>
    /// A tap on a stone base opens the picker for that slot. An index of -1 is ignored, and so is a
    /// tap on an empty slot once the team has reached maxCharacter.
    /// </summary>
    public void OnChangeCharacter(int index)
    {
        Debug.Log("点击" + index);
        if (GetTeamNumOfPeople() >= maxCharacter && index != -1 && armyIDArray[index] == 0)//队伍满人,点击了空的位置
        {
            Debug.Log("队伍满员，不能再增加人数");
            return;
        }
        if (index != -1)
            ClickModifyFormation(index);
    }

    #endregion

    public void ActiveOrHideFormationObj(bool aoh)
    {
        formationObj.SetActive(aoh);
    }

    /// <summary>
    /// Sets the limit CheckIsTeamFull compares against. The new value takes effect on its next
    /// call.
    /// </summary>
    public void ModifyMaxCharacter(int num)
    {
        maxCharacter = num;
    }

    /// <summary>
    /// Loads three lightmap textures from Resources by index 0 to 2 and installs them as the scene
    /// lightmaps. SetLightMapBack restores originalLightMap.
    /// </summary>
    void SetLightmap()
    {
        LightmapData[] tmp = new LightmapData[3];
        for (int i = 0; i < tmp.Length; i++)
        {
            if (i > 3)
                break;
            LightmapData d = new LightmapData();
            string path = string.Format("Formation/Level_zhengbei/Lightmap-{0}_comp_light", i);
            d.lightmapFar = Resources.Load<Texture2D>(path);
            tmp[i] = d;
        }
        LightmapSettings.lightmaps = tmp;
    }

    void SetLightMapBack()
    {
        LightmapSettings.lightmaps = originalLightMap;
    }

    public void SetFormationScriptMoveActive(bool isActive)
    {
        if (isActive)
        {
            m_FormationScript.isMoveActive = true;
        }
        else
        {
            m_FormationScript.isMoveActive = false;
        }
    }

    public void IsShowSaveBtn(bool showFlag)
    {
        UIScript.saveBtn.SetActive(showFlag);
    }

    /// <summary>
    /// 切换阵型操作
    /// </summary>
    public virtual void OnSwitchFormation(bool direction)
    {
        if (m_FormationScript.isCharLoading)
        {
        return;
        }

        if (!direction)
        {
            DefaultArmy--;
        }
        else
        {
            DefaultArmy++;
        }
        if (DefaultArmy < 0)
        {
            DefaultArmy += 5;
        }
        DefaultArmy %= 5;
        g.save.SaveDataByKeyValue.SetStringWithPid("NowIndexOFFormation", DefaultArmy.ToString());
        SetNowShowFormation();
        Debug.Log("阵容Index:" + DefaultArmy);
        UIScript.ModifyItem(DefaultArmy);
    }
}
