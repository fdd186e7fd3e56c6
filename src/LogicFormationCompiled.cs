/*
 * Drives a formation-editing screen with six slots and then hands off to battle. OnCreate maps the
 * battle type in BattleOriginalInfo to a formation type and loads the player's saved formations of
 * that type from GameData. It shows one of them in armyIDArray, whose type and level arrays and
 * slot widgets are kept in step with it. Clicks add, move, swap or remove characters, and a
 * borrowed "six man" character can sit in an empty slot. Escaping, switching formations and
 * starting a battle all first send the formation to the server. The save-response handler then
 * closes the screen, fires sendBattleRequestHandle, or shows the neighbouring formation, depending
 * on the isNeedEsc, isNeedBattle and direction flags. Battle-start listeners fill
 * BattleOriginalInfo and open the battle, and the tournament-rival listener also posts the match
 * to a separate battle server over HTTP.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;
using g;
using com.tellaren.legend.net.protocol;
using com.battle.check;
using legend.battle.logic;
using g.http;
using g.net;
using g.formula;
using g.txt;
using g.save;

/// <summary>
/// The generic argument is the view type exposed through UIScript, which holds the slot widgets,
/// buttons and callback fields wired in OnCreate.
/// </summary>
public class LogicFormationCompiled : LIBUnityUIObj<UIFormationCompiled>
{
    GHttpClient httpClient;
	/// <summary>
	/// Character type per slot, parallel to armyIDArray: None for an empty slot, or the six man's
	/// type at sixManIndex. IsRepeatedCharacterInFormation reads it for the group check, so it must
	/// be refreshed whenever a slot changes.
	/// </summary>
	protected	CharacterType[]		m_SelfArmy = new CharacterType[]{CharacterType.None,CharacterType.None,CharacterType.None,CharacterType.None,CharacterType.None,CharacterType.None};
	/// <summary>
	/// Level per slot, parallel to m_SelfArmy; 0 for an empty slot.
	/// </summary>
	protected   int[]               m_SelfArmyLv = new int[6];
	/// <summary>
	/// Only the formations whose ftype equals currentFormationType, in the player's list order, so
	/// DefaultArmy indexes into this list and not into the full one.
	/// </summary>
	protected   List<PBattleFormation> characterInfos = new List<PBattleFormation>();   //玩家的所有阵容信息
	public int		currentFormationType;    //当前阵容类型
	/// <summary>
	/// Slot that shows the six man. Its armyIDArray entry stays 0, so GetTeamNumOfPeople never
	/// counts it; -1 means no slot has been chosen.
	/// </summary>
	public int 		sixManIndex = -1;        //六神位置
	public PCharacter		sixManCharacter;	    //六神数据
	/// <summary>
	/// Character id per slot, with 0 meaning empty. Every edit on this screen works on this array,
	/// and SaveToBattleOriginalInfo copies it into member0 to member5.
	/// </summary>
	public int[]            armyIDArray = new int[6];     //存储阵容Index信息
	private List<ComCharacter3D> m_ComCharacter3D = new List<ComCharacter3D>();
	/// <summary>
	/// Cap on occupied slots, checked in OnChangeCharacter and used as the slot count in
	/// ClickRecommend. Battle types 21 and 32 raise it to 6, which also makes SetSixManIndex do
	/// nothing.
	/// </summary>
	private int					 maxCharacter = 5;  //默认比赛场可出5个单位（不包含六神位置）
    /// <summary>
    /// Index into GameData.SixManList read by GetSixManData; -1 leaves sixManCharacter null.
    /// </summary>
    public int sixManListIndex = -1;
    /// <summary>
    /// Position of the shown formation inside characterInfos. On a formation switch it moves by one
    /// and wraps modulo formationNum.
    /// </summary>
    public int DefaultArmy;
    public int leaderID;
    public int formationNum;
    private LogicCharacterEDU m_LogicCharacterEDU;
    private LogicCharacterList mModifyFormation;
    /// <summary>
    /// Slot of the leader. SaveToBattleOriginalInfo turns it into a leader id, falling back to the
    /// first occupied slot if this one is empty.
    /// </summary>
    private int leaderIndex;
    private bool leaderflag;
    private LightmapData[] originalLightMap;
    /// <summary>
    /// Set by ClickEsc so that the next save response closes the screen.
    /// </summary>
    private bool isNeedEsc;
    /// <summary>
    /// Set by ClickBttle so that the next save response calls sendBattleRequestHandle instead of
    /// switching formations.
    /// </summary>
    private bool isNeedBattle;
    public int nowLevelID;
    public sbyte[] friendID;
    /// <summary>
    /// Set by OnSwitchFormation: true steps DefaultArmy forward, false steps it back.
    /// </summary>
    private bool direction;
    /// <summary>
    /// Called after the screen finishes because of ClickEsc.
    /// </summary>
    public NoParamVoider escEvent;
    private bool isHideBattleButton;

    public delegate void NoParamVoider();

    /// <summary>
    /// A true argument hides the battle button once OnCreate has wired the UI.
    /// </summary>
    public LogicFormationCompiled(bool isHideBattleBtn = false)
    {
        isHideBattleButton = isHideBattleBtn;
    }

    #region 事件

    #endregion

    /// <summary>
    /// The order of work matters: the prefab is set before UIScript is used, the formation type is
    /// picked before formations are filtered, and the response handlers are registered after the
    /// first formation is drawn.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();
        Debug.LogError("time0:"+System.DateTime.Now.Ticks);
        this.SetPrefab("UI/Formation/UIFormationCompiled");
        Debug.LogError("time1:"+System.DateTime.Now.Ticks);
        isNeedEsc = false;
        isNeedBattle = false;

        nowLevelID = BattleOriginalInfo.GetInstance().LevelID;
        // Battle type 70 uses dungeon formations, 71 and 72 arena, 21 infinity and 32 main
        // character, and 21 and 32 allow six members. Any other type edits the city formation.
        switch (BattleOriginalInfo.GetInstance().BattleType)
        {
            case 70:
                currentFormationType =(int) PBattleFormationType.feDungeon;
                break;
            case 71:
            case 72:
                currentFormationType =(int) PBattleFormationType.feArena;
                break;
        	case 21:
                currentFormationType =(int) PBattleFormationType.feInfinity;
                ModifyMaxCharacter(6);
                break;
            case 32:
                currentFormationType = (int)PBattleFormationType.feMainCharacter;
                ModifyMaxCharacter(6);
                break;
            default:
                currentFormationType =(int) PBattleFormationType.feCity;
                break;
        }
        // ProcessHttpResp is the callback for every HTTP reply, which here is only the post made
        // by SendToBattleServer.
        httpClient = new GHttpClient(new GDefaultHttpCoder(ProcessHttpResp),LegendRoot.GetInstance(),6f);

        // Lifts the root of the screen by 100 units on y.
        UIScript.transform.root.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,100);
        // With TestNum 2, OnCreate stops here: no callbacks, no formation data and no response
        // handlers, although OnDestroy still cancels all of them.
        if(BattleOriginalInfo.GetInstance().TestNum == 2)
        {
            return;
        }


        // The view reports clicks back through these delegates; the slot index passed to them is
        // the same index used by armyIDArray.
        UIScript.onChangeCharacter = OnChangeCharacter;
        UIScript.onEscBtn = ClickEsc;
        UIScript.onBattleBtn = ClickBttle;
        UIScript.onRecommendBtn = ClickRecommend;
        UIScript.onLeftRightBtn = OnSwitchFormation;
        UIScript.onExchangeChar = OnExchangeChar;
        UIScript.onDetailInfo = OnDetailInfo;

        // The cheat button puts a fixed character into slot 2, see CheatSetOnCharacter.
        UIScript.cheatFunc = CheatSetOnCharacter;
        UIScript.onElementCorrelationBtn = delegate()
        {
            LegendRoot.GetInstance().ActiveObj(new LogicElementIntroPanel());
        };
        UIScript.onCharacter3D = delegate(CharacterData chardata)
        {
            LegendRoot.GetInstance().ActiveObj(new LogicFormationCharacter3D(chardata));
        };
        Debug.LogError("time8:" + System.DateTime.Now.Ticks);
        if (isHideBattleButton)
        {
            HideBattleBtn();
        }
        // The slot widgets are prepared before GetDefaultIndex and SetNowShowFormation change
        // arrows and slots.
        UIScript.SetComFormationCharacter();
        
       
        // GetSixManData must run before SetNowShowFormation, because SetFormation draws
        // sixManCharacter. GetDefaultIndex and GetCharactersInfo use the same ftype filter, so
        // DefaultArmy points at the right entry of characterInfos.
        GetSixManData();
        GetDefaultIndex();
        GetCharactersInfo();
        SetNowShowFormation();
        Debug.LogError("time9:" + System.DateTime.Now.Ticks);
        Debug.Log("defaultArmy" + DefaultArmy);

        // Each handler is keyed by a message id and is cancelled in OnDestroy with the same id and
        // method, so a closed screen stops receiving responses.
        NetworkManager.GetHandler().RegisterResponseReceiver(1011, OnMsg_SaveFormation);
        NetworkManager.GetHandler().RegisterResponseReceiver(1014, StartBattleListener);
        NetworkManager.GetHandler().RegisterResponseReceiver(1032, OnStartPropLevel);
        NetworkManager.GetHandler().RegisterResponseReceiver(1033, OnStartActivityLevel);
        NetworkManager.GetHandler().RegisterResponseReceiver(1048, StartInfinityBattleListener);
        NetworkManager.GetHandler().RegisterResponseReceiver(1031, OnStartDailyLevel);
        NetworkManager.GetHandler().RegisterResponseReceiver(1093, OnStartMainCharacterListener);
        NetworkManager.GetHandler().RegisterResponseReceiver(1097, OnStartFiendListener);
        NetworkManager.GetHandler().RegisterResponseReceiver(1100, OnGetTournamentRival);
        NetworkManager.GetHandler().RegisterResponseReceiver(8, BattleResultListener);
        NetworkManager.GetHandler().RegisterResponseReceiver(13, TournamentInfoUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(14, TournamentResult);
        GameData.GetInstance().SetDataToTempInFormationChars();
    }

    /// <summary>
    /// Resets the shared formation state that ClickModifyFormation filled, then removes every
    /// response handler registered in OnCreate.
    /// </summary>
    protected override void OnDestroy()
    {

        base.OnDestroy();
    	GameData.GetInstance().SetDataToTempInFormationChars();

    	// ClickModifyFormation copies the slots into currentFormationCharID, so it is zeroed here
    	// to leave no ids behind for the next screen.
    	for (int i=0;i<BattleOriginalInfo.GetInstance().currentFormationCharID.Length;i++)
		{
			BattleOriginalInfo.GetInstance().currentFormationCharID[i] = 0;
		}

        NetworkManager.GetHandler().CancelResponseReceiver(1011, OnMsg_SaveFormation);
        NetworkManager.GetHandler().CancelResponseReceiver(1014, StartBattleListener);
        NetworkManager.GetHandler().CancelResponseReceiver(1032, OnStartPropLevel);
        NetworkManager.GetHandler().CancelResponseReceiver(1033, OnStartActivityLevel);
        NetworkManager.GetHandler().CancelResponseReceiver(1048, StartInfinityBattleListener);
        NetworkManager.GetHandler().CancelResponseReceiver(1031, OnStartDailyLevel);
        NetworkManager.GetHandler().CancelResponseReceiver(1093, OnStartMainCharacterListener);
        NetworkManager.GetHandler().CancelResponseReceiver(1097, OnStartFiendListener);
        NetworkManager.GetHandler().CancelResponseReceiver(1100, OnGetTournamentRival);
        NetworkManager.GetHandler().CancelResponseReceiver(8, BattleResultListener);
        NetworkManager.GetHandler().CancelResponseReceiver(13, TournamentInfoUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(14, TournamentResult);
        UnloadDefaultFormationAssetBundle();
    }
    /// <summary>
    /// Walks every asset bundle config's global dependency lists and logs each list's size and
    /// every entry whose reference count is above zero; it changes no counts.
    /// </summary>
    void UnloadDefaultFormationAssetBundle()
    {
       foreach (var item in FrAssetBundleManager.GetInstance().AssetbundleConfigs)
       {
           foreach (var subItem in item.Value.m_globalDependency.m_dependency)
           {
               Debug.Log(subItem.Key + " " + subItem.Value.Count);
               foreach (var deItem in subItem.Value)
               {
                   if (deItem.m_refCount > 0)
                   {
                       Debug.Log(deItem.m_name + " " + deItem.m_refCount);
                   }
                   
               }
           }
       }
    }
    #region   界面初始化
    /// <summary>
    /// 获取当前的阵容  UIFORMATION上的ID
    /// </summary>
    private void GetDefaultIndex()
    {
        // DefaultArmy becomes the position of the last-used formation among formations of the
        // current type, not its id. For example, with formations (city 5, arena 7, city 9), type
        // city and last id 9, the filtered ids are [5, 9] and DefaultArmy is 1. If no id matches
        // it stays 0, and if ids repeat the last match wins.
        DefaultArmy = 0;
        List<int> refAllFormationID = new List<int>();
        for(int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
        {
            if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == currentFormationType)
            {
                refAllFormationID.Add(GameData.GetInstance().Player.playerFight.battleFormation[i].id);
            }
        }
        for (int i = 0; i < refAllFormationID.Count;i++)
        {
            if (GameData.GetInstance().Player.playerFight.lastBattleFormationId == refAllFormationID[i])
            {
                DefaultArmy = i;
            }
        }
        //当阵容只有1份时候 功能界面的点击退出会造成错误
        if(refAllFormationID.Count <= 1)
        {
            UIScript.rightBtn.gameObject.SetActive(false);
            UIScript.leftBtn.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Rebuilds characterInfos with the same ftype filter and order as GetDefaultIndex, which keeps
	/// DefaultArmy valid as an index. It runs again after each save response so that updated
	/// formations are picked up.
	/// </summary>
	private void GetCharactersInfo()
    {
        characterInfos.Clear();
        characterInfos = new List<PBattleFormation>();
        Debug.Log(GameData.GetInstance().Player.playerFight.battleFormation.Count);
        foreach (PBattleFormation item in GameData.GetInstance().Player.playerFight.battleFormation)
        {
            if (item.ftype == currentFormationType)
            {
                characterInfos.Add(item);
            }
            else
            {
                Debug.Log("dungeon or arena formation ID：" + item.id);
            }
        }
  		Debug.Log("一般阵容：" + characterInfos.Count);
    }

    /// <summary>
    /// 当前要显示的阵容
    /// </summary>
    public void SetNowShowFormation()
    {
        GameData.GetInstance().SetDataToTempInFormationChars();
        // An out-of-range DefaultArmy, for example 0 when no formation of this type exists (0 >
        // -1), gives a fresh layout: the player's first character in slot 0 and the other slots
        // empty. leaderID and leaderIndex keep their earlier values.
        if (characterInfos == null || DefaultArmy > characterInfos.Count - 1)
        {
            int firstCharacterId = GameData.GetInstance().Player.character[0].id;
            formationNum = characterInfos.Count;
            armyIDArray[0] = firstCharacterId;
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
            Debug.Log("leaderID = characterInfos[DefaultArmy].leader; "+leaderID);
            armyIDArray[0] = characterInfos[DefaultArmy].member0;
            armyIDArray[1] = characterInfos[DefaultArmy].member1;
            armyIDArray[2] = characterInfos[DefaultArmy].member2;
            armyIDArray[3] = characterInfos[DefaultArmy].member3;
            armyIDArray[4] = characterInfos[DefaultArmy].member4;
            armyIDArray[5] = characterInfos[DefaultArmy].member5;
            // leaderIndex is the slot whose id equals the stored leader. If the leader is in no
            // slot, leaderIndex keeps its previous value, and SaveToBattleOriginalInfo later falls
            // back to the first occupied slot.
            for (int i = 0; i < armyIDArray.Length; i++)
            {
                if (leaderID == armyIDArray[i])
                    leaderIndex = i;
            }
        }
        // SetSixManIndex runs before SetFormation because SetFormation draws the six man at
        // sixManIndex.
        ModifyFormationsIndex(DefaultArmy);
        SetSixManIndex();
        SetFormation();
    }
	//获取六神数据
    public void GetSixManData()
    {
        // sixManListIndex -1 means no six man, and SetFormation then draws an empty six-man slot.
        if (sixManListIndex != -1)
        {
            sixManCharacter = GameData.GetInstance().SixManList[sixManListIndex];
        }
        else
        {
            sixManCharacter = null;
        }
    }
	
	/// <summary>
    /// 由于都用索引来保存六神位置，那问题来了。当我们更改了阵容时六神位置应当保存到依附新阵容的数据中。所以当索引值改变时就需要来设置一下了。
    /// </summary>
    public void SetSixManIndex()
    {
        // With six members allowed there is no room kept for a six man, so sixManIndex is left
        // unchanged (-1 unless set elsewhere).
        if(maxCharacter == 6)
        {
            return;
        }
        // With no slot yet, the six man takes the first empty slot. For example, slots [11, 0, 12,
        // 0, 0, 0] give 1; with no empty slot it stays -1.
        if (sixManIndex == -1)
        {
            for (int i = 0; i < 6; i++)
            {
                if (armyIDArray[i] == 0)
                {
                    sixManIndex = i;
                    break;
                }
            }
        }
        else
        {
            // If a character now fills the six man's slot, the six man moves to the first empty
            // slot. If every slot is full, the index stays on the occupied slot.
            if (armyIDArray[sixManIndex] != 0)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (armyIDArray[i] == 0)
                    {
                        sixManIndex = i;
                        break;
                    }
                }
            }
        }
    }
	
    /// <summary>
    /// UI作用，让当前阵容显示出来。
    /// </summary>
    /// <param name="index"></param>
    public void ModifyFormationsIndex(int index)
    {
        // Passes DefaultArmy to the view so it marks which formation is shown.
        UIScript.ModifyItem(index);
    }



	/// <summary>
    /// 显示六大根据阵容的数据。
    /// </summary>
    private void SetFormation()
    {
        // Rebuilds the type and level arrays from armyIDArray, draws all slots, then draws the
        // six-man slot last so it replaces the empty widget that SetData drew there.
        ClearCharType();//清空之前的数据
        SetCharType();
        UIScript.SetData(armyIDArray);
        if (sixManCharacter != null)
        {
            this.UIScript.SetOneChar(this.sixManIndex, new CharacterData(this.sixManCharacter, CharacterOwnership.Sixman, this.sixManCharacter.playerId),true);
        }
        else
        {
            this.UIScript.SetOneChar(this.sixManIndex, null, true);
        }
    }

	/// <summary>
	/// Resets only the types; SetCharType refills levels for every slot except an empty six-man
	/// slot without a six man.
	/// </summary>
	private void ClearCharType()
    {
        for(int i = 0; i < armyIDArray.Length;i++)
        {
            m_SelfArmy[i] = CharacterType.None;
        }
    }

	public void SetCharType()
    {
        // An empty slot gets the six man's type and level only when it is sixManIndex and a six
        // man exists. An occupied slot whose id GameData cannot find becomes None with level 0.
        for (int i = 0; i < armyIDArray.Length; i++)
        {
            if (armyIDArray[i] == 0)
            {
                if(sixManIndex == i)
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
            }
            else
            {
                PCharacter pc = GameData.GetInstance().GetCharacterByID(armyIDArray[i]);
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
    }


    #endregion

    #region 更改人物方法
    /// <summary>
    /// Slot that the character list was opened for. OnSelectCharacter resets it to -1 after
    /// handling a choice, and its guard ignores choices while it is -1.
    /// </summary>
    int clickedIndex;
    /// <summary>
    /// Opens the character list for one slot. The list gets the player's characters and the id now
    /// in that slot, and reports the chosen character to OnSelectCharacter.
    /// </summary>
    public void ClickModifyFormation(int index)
    {
        Debug.Log(" index " + index);
        
        clickedIndex = index;
		// Copies the current slots into BattleOriginalInfo before the list opens; OnDestroy zeroes
		// them again.
		for (int i=0;i<armyIDArray.Length;i++)
        {
            BattleOriginalInfo.GetInstance().currentFormationCharID[i] = armyIDArray[i];
        }	

        mModifyFormation = new LogicCharacterList(GameData.GetInstance().Player.character, armyIDArray[index]);
        mModifyFormation.onSelectCharacter = OnSelectCharacter;
        // The delegate is multicast: OnSelectCharacter runs first and the sound plays after it.
        mModifyFormation.onSelectCharacter += delegate(CharacterData a)
        {
            AudioManager.GetInstance().PlaySound("Audio/UISFX/ME8");
        };

		
        // tempInFormationChars is reset to a copy of originalInFormationChar, the ids that
        // OnSelectCharacter adds to and removes from.
        GameData.GetInstance().tempInFormationChars.Clear();
        for (int i = 0; i < GameData.GetInstance().originalInFormationChar.Count; i++)
        {
            GameData.GetInstance().tempInFormationChars.Add(GameData.GetInstance().originalInFormationChar[i]);
        }
        
        LegendRoot.GetInstance().ActiveObj(mModifyFormation);
    }
    //收到选择好的角色后调用
    public virtual void OnSelectCharacter(CharacterData charData)
    {
        // clickedIndex is set to -1 after each handled choice, so a later callback without a new
        // click does nothing.
        if (clickedIndex == -1)//如果什么都没点,讲道理不应该进来的
        {
            return;
        }
        bool isInArmy = false;

        //检测是否在阵营中存在
        for (int i = 0; i < 6; i++)
        {
            if (armyIDArray[i] == charData.id)
            {
                isInArmy = true;
                if (i != clickedIndex)
                {
                    // Kept so that cancelling the replace dialog can undo the leader change below.
                    int previousLeaderIndex = leaderIndex;
                    // The leader moves with the character. For example, with the leader in slot 0,
                    // clicking slot 3 and choosing the character from slot 0 gives leaderIndex 3;
                    // choosing some other character into the leader's slot gives the leader role
                    // to the slot the chosen character came from.
                    if (clickedIndex == leaderIndex || i == leaderIndex)
                    {
                        if (leaderIndex == clickedIndex)
                        {
                            leaderIndex = i;
                        }
                        else
                        {
                            leaderIndex = clickedIndex;
                        }
                    }

                    Debug.Log("i:" + i+" clicked:"+clickedIndex);

                    Debug.LogError("sixMan " + sixManIndex);
                    // The clicked slot is the six man's: the chosen character moves into it and
                    // the six man takes the slot the character left, so sixManIndex becomes i.
                    if (clickedIndex == sixManIndex && sixManCharacter != null)
                    {
                        armyIDArray[i] = 0;
                        armyIDArray[clickedIndex] = charData.id;
                        
                        m_SelfArmy[i] = (CharacterType)sixManCharacter.characterId;

                        SetOneCharacter(i, sixManCharacter, true);
                        sixManIndex = i;
                        PCharacter clickTemp = GameData.GetInstance().GetCharacterByID(armyIDArray[clickedIndex]);
                        if (clickTemp != null)
                        {
                            m_SelfArmy[clickedIndex] = (CharacterType)clickTemp.characterId;
                            m_SelfArmyLv[clickedIndex] = clickTemp.lv;
                        }
                        else
                        {
                            m_SelfArmy[clickedIndex] = CharacterType.None;
                            m_SelfArmyLv[clickedIndex] = 0;
                        }

                        SetOneCharacter(clickedIndex, GameData.GetInstance().GetCharacterByID(armyIDArray[clickedIndex]));

                    }
                    else
                    {
                        // The clicked slot already holds someone. A dialog asks to replace them,
                        // and the rest of the work runs in its callback. Button 1 moves the chosen
                        // character in and empties slot i, so the old occupant leaves the team;
                        // any other button restores the leader.
                        if (armyIDArray[clickedIndex] != 0)
                        {
                            LegendRoot.GetInstance().PopUserDefinedDialog(new LegendCharChangeTipsDialog(GameData.GetInstance().GetCharacterDataByID(armyIDArray[clickedIndex]),charData), delegate(global::Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
                            {
                                alertDialog.Cancel();
                                if (whichButton == 1)
                                {
                                    Debug.Log("bingo");
                                    armyIDArray[i] = 0;
                                    armyIDArray[clickedIndex] = charData.id;
                                    
                                    m_SelfArmy[i] = CharacterType.None;
                                    m_SelfArmyLv[i] = 0;
                                    SetOneCharacter(i, GameData.GetInstance().GetCharacterByID(armyIDArray[i]));

                                    PCharacter selectedTemp = GameData.GetInstance().GetCharacterByID(armyIDArray[clickedIndex]);
                                    if (selectedTemp != null)
                                    {
                                        m_SelfArmy[clickedIndex] = (CharacterType)selectedTemp.characterId;
                                        m_SelfArmyLv[clickedIndex] = selectedTemp.lv;
                                    }
                                    else
                                    {
                                        m_SelfArmy[clickedIndex] = CharacterType.None;
                                        m_SelfArmyLv[clickedIndex] = 0;
                                    }
                                    SetOneCharacter(clickedIndex, GameData.GetInstance().GetCharacterByID(armyIDArray[clickedIndex]));

                                }
                                else
                                {
                                    leaderIndex = previousLeaderIndex;
                                }
                                // Same tail as the end of the method, run inside the callback
                                // because the method returned before the user answered.
                                if(GetTeamNumOfPeople() == 1)
                                {
                                    SetDefaultLeader();
                                }
                                clickedIndex = -1;
                                LegendRoot.GetInstance().CancelObj(mModifyFormation);
                            });
                            // Returns so the common tail does not close the list before the dialog
                            // is answered.
                            return;
                        }
                        // The clicked slot is empty here, so this moves the character: slot i
                        // receives 0 and the clicked slot receives the chosen id.
                        armyIDArray[i] = armyIDArray[clickedIndex];
                        armyIDArray[clickedIndex] = charData.id;
                        PCharacter clickTemp = GameData.GetInstance().GetCharacterByID(armyIDArray[i]);
                        if (clickTemp != null)
                        {
                            m_SelfArmy[i] = (CharacterType)clickTemp.characterId;
                            m_SelfArmyLv[i] = clickTemp.lv;
                        }
                        else
                        {
                            m_SelfArmy[i] = CharacterType.None;
                            m_SelfArmyLv[i] = 0;
                        }
                        SetOneCharacter(i, GameData.GetInstance().GetCharacterByID(armyIDArray[i]));


                        clickTemp = GameData.GetInstance().GetCharacterByID(armyIDArray[clickedIndex]);
                        if (clickTemp != null)
                        {
                            m_SelfArmy[clickedIndex] = (CharacterType)clickTemp.characterId;
                            m_SelfArmyLv[clickedIndex] = clickTemp.lv;
                        }
                        else
                        {
                            m_SelfArmy[clickedIndex] = CharacterType.None;
                            m_SelfArmyLv[clickedIndex] = 0;
                        }
                        SetOneCharacter(clickedIndex, GameData.GetInstance().GetCharacterByID(armyIDArray[clickedIndex]));



                    }
                }
                else
                {
                    // The chosen character is the one already in the clicked slot, so choosing it
                    // again removes it. If it was the leader, the first remaining member becomes
                    // leader.
                    GameData.GetInstance().originalInFormationChar.Remove(armyIDArray[clickedIndex]);
                    armyIDArray[clickedIndex] = 0;
                    m_SelfArmy[clickedIndex] = CharacterType.None;
                    SetOneCharacter(clickedIndex, null);

                    if (clickedIndex == leaderIndex)
                    {
                        SetDefaultLeader();
                    }
                }
                // An id is in at most one slot, so the search stops after the first match.
                break;
            }
        }
        bool isRepeated = false;
        if (!isInArmy)
        {//没有在阵容中
            Debug.Log("not in army");
            // A character whose group is already in the team is refused. The list stays open and
            // clickedIndex is kept, so another character can be chosen.
            isRepeated = this.IsRepeatedCharacterInFormation(charData);
            if (isRepeated)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_4}"));
                Debug.LogError("重复");
                return;
            }

            // For a normal slot, the new id is added to originalInFormationChar and the displaced
            // id is removed from it.
            if (clickedIndex != sixManIndex)
            {
                GameData.GetInstance().originalInFormationChar.Add(charData.id);
                GameData.GetInstance().originalInFormationChar.Remove(armyIDArray[clickedIndex]);
                Debug.Log("!=six");
                armyIDArray[clickedIndex] = charData.id;
                PCharacter clickTemp = GameData.GetInstance().GetCharacterByID(armyIDArray[clickedIndex]);
                if (clickTemp != null)
                {
                    m_SelfArmy[clickedIndex] = (CharacterType)clickTemp.characterId;
                    m_SelfArmyLv[clickedIndex] = clickTemp.lv;
                }
                else
                {
                    m_SelfArmy[clickedIndex] =CharacterType.None;
                    m_SelfArmyLv[clickedIndex] = 0;
                }
                SetOneCharacter(clickedIndex, GameData.GetInstance().GetCharacterByID(armyIDArray[clickedIndex]));
            }
            else
            {
                // The six man's slot holds id 0, so nothing is removed. After the character is
                // placed, SetSixManIndex moves the six man to the first empty slot and it is
                // redrawn there.
                GameData.GetInstance().originalInFormationChar.Add(charData.id);
                Debug.Log("== six");
                armyIDArray[clickedIndex] = charData.id;

                PCharacter clickTemp = GameData.GetInstance().GetCharacterByID(armyIDArray[clickedIndex]);
                if (clickTemp != null)
                {
                    m_SelfArmy[clickedIndex] = (CharacterType)clickTemp.characterId;
                    m_SelfArmyLv[clickedIndex] = clickTemp.lv;
                }
                else
                {
                    m_SelfArmy[clickedIndex] = CharacterType.None;
                    m_SelfArmyLv[clickedIndex] = 0;
                }
                SetOneCharacter(clickedIndex, GameData.GetInstance().GetCharacterByID(armyIDArray[clickedIndex]));
                SetSixManIndex();
                if (sixManCharacter != null)
                {
                    Debug.Log("111111");
                    m_SelfArmy[sixManIndex] = (CharacterType)sixManCharacter.characterId;
                    SetOneCharacter(this.sixManIndex, this.sixManCharacter, true);
                }
                
            }

        }
        // With a single member left, that member is made leader, so a saved formation always has a
        // leader while anyone is in it.
        if (GetTeamNumOfPeople() == 1)
        {
            SetDefaultLeader();
        }
        clickedIndex = -1;
        LegendRoot.GetInstance().CancelObj(mModifyFormation);
    }

    /// <summary>
    /// Counts slots with a nonzero id; the six man's slot holds 0 and is never counted, so the six
    /// man is outside maxCharacter.
    /// </summary>
    private int GetTeamNumOfPeople()
    {
        int people = 0;
        for (int i = 0; i < 6; i++)
        {
            if (armyIDArray[i] != 0)
            {
                people++;
            }
        }
        return people;
    }

    /// <summary>
    /// 从有角色的数据里面寻找队长
    /// </summary>
    private void SetDefaultLeader()
    {
        // Picks the first slot with a positive id. If every slot is empty, leaderIndex and
        // leaderID keep their old values, and that slot is redrawn either way.
        for (int i = 0; i < 6; i++)
        {
            if (armyIDArray[i] > 0)
            {
                leaderIndex = i;
                leaderID = armyIDArray[i];
                break;
            }
        }
        SetOneCharacter(leaderIndex, GameData.GetInstance().GetCharacterByID(armyIDArray[leaderIndex]));
    }

    /// <summary>
    /// 判断某个角色(如果角色有兼职，则判断兼职) 是否在当前阵容中存在
    /// 用于控制在阵容中不出现通一种职业角色的
    /// </summary>
    /// <param name="charData"></param>
    /// <returns></returns>
    private bool IsRepeatedCharacterInFormation(CharacterData charData)
    {
        // True when any other occupied slot holds a character of the same group, as looked up from
        // its CharacterType in CharacterReader. The six-man slot is skipped, and so is the clicked
        // slot because its occupant is being replaced. For example, clicking slot 2 while slot 0
        // has group 5 rejects a new group-5 character; a group-5 character already in slot 2 does
        // not count.
        bool flag = false;
        for (int i = 0; i < m_SelfArmy.Length; i++)
        {
            if (sixManIndex == i)//不包括六神的检查
            {
                continue;
            }
            if (m_SelfArmy[i] == CharacterType.None)
            {
                continue;
            }
            if (charData.group == CharacterReader.GetInstance().GetTable((int)m_SelfArmy[i]).group)
            {
                if (clickedIndex == i)
                {
                    continue;
                }
                else
                {
                    flag = true;
                }
            }               
        }
        return flag;
    }

    /// <summary>
    /// UILogicformation里面响应点击某角色的委托
    /// </summary>
    /// <param name="index">点击UIFormationCharacter的Index</param>
    public void OnChangeCharacter(int index)
    {
        // Clicks on the six man's slot are ignored. When the team already has maxCharacter
        // members, only occupied slots can be opened, for replacing. For example, with
        // maxCharacter 5 and five members, clicking an empty slot is refused.
        if (index == sixManIndex)
        {
            return;
        }
        Debug.Log("点击" + index);
        if (GetTeamNumOfPeople() >= maxCharacter && index != -1)
        {
            if (armyIDArray[index] == 0)
            {
                Debug.Log("队伍满员，不能再增加人数");
                return;
            }
        }
        if (index != -1)
        {
            ClickModifyFormation(index);
        }
    }


	/// <summary>
	/// Wraps the character as CharacterData owned by the player, or by the six man with its
	/// playerId, and sends it to one slot widget; a null character clears the slot.
	/// </summary>
	private void SetOneCharacter(int charIndex, PCharacter pChar, bool isSixMan = false)
	{
        CharacterData charData = null;
        if (pChar != null)
        {
            charData = new CharacterData(pChar, CharacterOwnership.Self, null);
        }
        if (isSixMan)
        {
            if (pChar != null)
            {
                charData = new CharacterData(pChar, CharacterOwnership.Sixman, pChar.playerId);
            }
            this.UIScript.SetOneChar(charIndex, charData, true);
        }
        else
        {
            if (pChar != null)
            {
                charData = new CharacterData(pChar, CharacterOwnership.Self, null);
            }
            this.UIScript.SetOneChar(charIndex, charData);
        }
	}
	#endregion



	#region 按钮响应


    /// <summary>
    /// Closing is deferred: the formation is saved first, and OnMsg_SaveFormation finishes the
    /// screen when the reply arrives. If ClickSaveFormation refuses because there is no leader,
    /// nothing is sent and the screen stays open.
    /// </summary>
    public void ClickEsc()
    {
    	isNeedEsc = true;
    	ClickSaveFormation();
    }

    /// <summary>
    /// Builds a new attacker formation from the slots. The leader is the id at leaderIndex, or else
    /// the first occupied slot, which also moves leaderIndex there; with no members the leader
    /// stays 0. ftype is set later in ClickSaveFormation.
    /// </summary>
    public void SaveToBattleOriginalInfo()
    {
        BattleOriginalInfo.GetInstance().AttackerFormationList = new PBattleFormation();
        // The six man's slot and data travel separately from member0 to member5, because that
        // slot's id in armyIDArray is 0.
        if(sixManIndex != -1)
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
        if (armyIDArray[leaderIndex] != 0)
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.leader = armyIDArray[leaderIndex];
        }
        else
        {
            for (int i = 0; i < armyIDArray.Length; i++)
            {
                if (armyIDArray[i] != 0)
                {
                	BattleOriginalInfo.GetInstance().AttackerFormationList.leader = armyIDArray[i];
                    leaderIndex = i;
                    break;
                }
            }
        }
        // Id 0 is used when there is no stored formation of this type at DefaultArmy, for example
        // the fresh layout built in SetNowShowFormation.
        if (characterInfos.Count > DefaultArmy)//characterInfos确定格式之际，有可能存在缺失
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.id = characterInfos[DefaultArmy].id;
        }
        else
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.id = 0;
        }
        Debug.LogError("city formation ID:"+BattleOriginalInfo.GetInstance().AttackerFormationList.id);
    }

    /// <summary>
    /// A leader of 0 means no slot is occupied, so a tip is shown and no request is sent. Otherwise
    /// the formation is tagged with currentFormationType and sent; OnMsg_SaveFormation handles the
    /// reply.
    /// </summary>
    public void ClickSaveFormation()
    {

        SaveToBattleOriginalInfo();
        Debug.Log("default"+DefaultArmy);
        if(BattleOriginalInfo.GetInstance().AttackerFormationList.leader == 0)
        {
            LegendRoot.GetInstance().PopAutoFadeTips(LocalizationManager.GetInstance().GetString("${UI_WARNING_2}"));
            return;
        }
        BattleOriginalInfo.GetInstance().AttackerFormationList.ftype = (sbyte)currentFormationType;
        NetworkManager.GetHandler().SendRequest(new SaveFormationRequest(BattleOriginalInfo.GetInstance().AttackerFormationList));
    }


    
    /// <summary>
    /// 进入战斗按钮的响应事件
    /// </summary>
    public void ClickBttle()
    {
        // tempInFormationChars becomes the ids chosen on this screen plus those in
        // originalInFormationCharConst before any check, so it is rebuilt even if the battle is
        // refused below.
        GameData.GetInstance().tempInFormationChars.Clear();
        for (int i = 0; i < GameData.GetInstance().originalInFormationChar.Count;i++ )
        {
            GameData.GetInstance().tempInFormationChars.Add(GameData.GetInstance().originalInFormationChar[i]);
        }
        for (int i = 0; i < GameData.GetInstance().originalInFormationCharConst.Count; i++)
        {
            GameData.GetInstance().tempInFormationChars.Add(GameData.GetInstance().originalInFormationCharConst[i]);
        }
        // An empty team or a failed GridChecker check stops here without saving.
        if (GetTeamNumOfPeople() <= 0)
        {
            Debug.Log("战斗人数不能为0");
            return;
        }

        if (!GridChecker.CheckGridNum())
        {
        	Debug.LogError("格子不够！");
            return;
        }

        // For battle type 52 the formation is not saved: only the six man is recorded, and
        // GoBattleHelper starts the battle at once.
        if (BattleOriginalInfo.GetInstance().BattleType == 52)//主角剧情战退出特殊处理
        {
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
            GoBattleHelper.GoMainBattleDirectly(nowLevelID, BattleOriginalInfo.GetInstance().BattleType);
            return;
        }

        // The battle request is sent from OnMsg_SaveFormation through sendBattleRequestHandle,
        // with friendID and sixManIndex as they are now.
        SaveToBattleOriginalInfo();
    	friendID = ProcessFriendID();//保存友军
        isNeedBattle = true;
        ClickSaveFormation();
    }

    /// <summary>
    /// 推荐队伍
    /// </summary>
    public void ClickRecommend()
    {
        // Fills slots from the list returned by SortCharacterListByBattlePoint, in that list's
        // order, skipping characters whose group is already placed. It then draws the result; the
        // six man is re-placed but leaderIndex and originalInFormationChar are not changed.
        Debug.LogError("123123sdfasffafas");
        List<CharacterData> chars = GameData.GetInstance().SortCharacterListByBattlePoint();

        CharacterData[] armyChars = new CharacterData[6];
        int charListIndex = 1;
        armyChars[0] = chars[0];
        // charListIndex is not advanced after a pick: the next pass sees that the picked character
        // matches the group of the slot just filled and skips it. For example, groups [A, B, B, C]
        // with maxCharacter 3 give A, the first B, then C.
        for (int armyIndex = 1; armyIndex < maxCharacter; armyIndex++)
        {

            for (int i = armyIndex - 1; i >= 0; i--)
            {
                // If the list runs out, the remaining slots up to maxCharacter get null and become
                // empty.
                if (charListIndex >= chars.Count)
                {
                    break;
                }
                while (chars[charListIndex].group == armyChars[i].group)//同组角色跳过，防止索引值越界
                {

                    if (charListIndex < chars.Count)
                    {
                        charListIndex++;
                    }
                    if (charListIndex >= chars.Count)
                    {
                        break;
                       
                    }
                }
            }
            if (charListIndex < chars.Count)
            {
                armyChars[armyIndex] = chars[charListIndex];
            }
            else
            {
                armyChars[armyIndex] = null;
            }
        }

        // Only slots below maxCharacter are written, so slots from maxCharacter to 5 keep their
        // earlier ids.
        for (int i = 0; i < maxCharacter; i++)
        {
            if (armyChars[i] != null)
            {
                armyIDArray[i] = armyChars[i].id;
            }
            else
            {
                armyIDArray[i] = 0;
            }
        }
        SetSixManIndex();
        SetFormation();
    }


    /// <summary>
    /// 修改一下玩家默认带的比赛场成员上限(除六神外)
    /// </summary>
    /// <param name="num">修改的成员数量(非六神数量)</param>
    public void ModifyMaxCharacter(int num)
    {
        // Called from OnCreate for battle types 21 and 32 with 6.
        maxCharacter = num;
    }

    /// <summary>
    /// 生成发送情缘好友ID
    /// </summary>
    /// <returns></returns>
    public sbyte[] ProcessFriendID()
    {
        // The six man's playerId is sent as the friend id; without a six man it is null.
        if (sixManCharacter != null)
        {
            return sixManCharacter.playerId;
        }
        return null;//六神外情缘为null
    }

    /// <summary>
    /// Merges the returned formation into the player's list: an entry with the same id is replaced,
    /// otherwise the formation is appended. The player data, temp ids and characterInfos are then
    /// refreshed before deciding what the save was for.
    /// </summary>
    private void OnMsg_SaveFormation(LResponse response)
    {
        SaveFormationResponse responseTemp = response as SaveFormationResponse;

        Debug.LogError("response formation id:" + responseTemp.BattleFormation.id);
        if (GameData.GetInstance().Player.playerFight.battleFormation == null)
        {
            GameData.GetInstance().Player.playerFight.battleFormation = new List<PBattleFormation>();
            GameData.GetInstance().Player.playerFight.battleFormation.Add(responseTemp.BattleFormation);
        }
        else
        {
            bool isExit = false;
            for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count;i++)
            {
                Debug.LogError("before update formation id:" + GameData.GetInstance().Player.playerFight.battleFormation[i].id);
            }
            for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
            {
                if (GameData.GetInstance().Player.playerFight.battleFormation[i].id == responseTemp.BattleFormation.id)
                {
                    Debug.LogError("存在");
                    GameData.GetInstance().Player.playerFight.battleFormation[i] = responseTemp.BattleFormation;
                    isExit = true;
                    break;
                }
            }
            if(!isExit)
            {
                Debug.LogError("不存在");
                GameData.GetInstance().Player.playerFight.battleFormation.Add(responseTemp.BattleFormation);
            }
        }
        for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count;i++)
        {
            Debug.LogError("after update formation id:" + GameData.GetInstance().Player.playerFight.battleFormation[i].id);
        }
        GameData.GetInstance().PlayerReplace2(responseTemp.player);
        GameData.GetInstance().SetDataToTempInFormationChars();
        GetCharactersInfo();



        // After ClickEsc the screen finishes and escEvent runs, and nothing else happens.
        if(isNeedEsc)
        {
            Finish();
            if (escEvent != null)
            {
                escEvent();
            }
            return;
        }
        // After ClickBttle the outside code starts the battle with the level, the friend id and
        // the six man's slot.
        if(isNeedBattle)
        {
            if (sendBattleRequestHandle != null)
            {
                sendBattleRequestHandle(nowLevelID, friendID, sixManIndex);
            }
        }
        else
        {
            // Any other save came from OnSwitchFormation, so the shown formation moves one step
            // and wraps. For example, with formationNum 3, going back from 0 gives -1, then -1 + 3
            // = 2, then 2 % 3 = 2; going forward from 2 gives 3 % 3 = 0.
            if(direction == false)
            {
                DefaultArmy--;
            }
            else
            {
                DefaultArmy ++;
            }
            if (DefaultArmy < 0)
            {
                DefaultArmy += formationNum;
            }
            DefaultArmy %= formationNum;
            // The new index is stored per player under "NowIndexOFFormation".
            SaveDataByKeyValue.SetStringWithPid("NowIndexOFFormation", DefaultArmy.ToString());
            SetNowShowFormation();
            Debug.Log("阵容Index:" +DefaultArmy);
            UIScript.ModifyItem(DefaultArmy);
        }
    }

    /// <summary>
    /// Fired after a successful pre-battle save; friendPostion receives sixManIndex.
    /// </summary>
    public delegate void OnSendBattleRequest(int levelID, sbyte[] friendID, int friendPostion);
    public OnSendBattleRequest sendBattleRequestHandle;
    #endregion

    /// <summary>
    /// 向服务器保存现在阵容并切换阵容
    /// </summary>
    public void OnSwitchFormation(bool direction)
    {
        // The current formation is saved before switching, and the switch itself happens in
        // OnMsg_SaveFormation. If the save is refused for lack of a leader, nothing switches.
        this.direction = direction;
        ClickSaveFormation();
    }

    /// <summary>
    /// 交换两个角色的位置
    /// </summary>
    /// <param name="i">角色1的位置</param>
    /// <param name="j">角色2的位置</param>
    private void OnExchangeChar(int i, int j)
    {
        // Swaps the two slot ids. The six man follows its slot, so if i was sixManIndex the index
        // becomes j, and the reverse; each slot is then refreshed from the six man or from
        // GameData.
        int tempid = armyIDArray[i];
        armyIDArray[i] = armyIDArray[j];
        armyIDArray[j] = tempid;


        


        if (i == sixManIndex)
        {
            sixManIndex = j;
        }
        else if (j == sixManIndex)
        {
            sixManIndex = i;
        }

        PCharacter charData;
        // The six man's slot holds id 0, so its data comes from sixManCharacter rather than from
        // GameData.
        if (i == sixManIndex)
        {
            charData = sixManCharacter;
        }
        else
        {
            charData = GameData.GetInstance().GetCharacterByID(armyIDArray[i]);
        }
        if (charData != null)
        {
            m_SelfArmy[i] = (CharacterType)charData.characterId;
            m_SelfArmyLv[i] = charData.lv;
        }
        else
        {
            m_SelfArmy[i] = CharacterType.None;
            m_SelfArmyLv[i] = 0;
        }
        SetOneCharacter(i, charData, i == sixManIndex);

        
        if (j == sixManIndex)
        {
            charData = sixManCharacter;
        }
        else
        {
            charData = GameData.GetInstance().GetCharacterByID(armyIDArray[j]);
        }
        if (charData != null)
        {
            m_SelfArmy[j] = (CharacterType)charData.characterId;
            m_SelfArmyLv[j] = charData.lv;
        }
        else
        {
            m_SelfArmy[j] = CharacterType.None;
            m_SelfArmyLv[j] = 0;
        }
        SetOneCharacter(j, charData, j == sixManIndex);
        
    }


    /// <summary>
    /// 弹出查看详细信息窗口
    /// </summary>
    private void OnDetailInfo()
    {
        // Builds one entry per slot for the detail window: the six man's slot uses the six man's
        // data, and the other slots use GameData's lookup of their ids.
        CharacterData[] charArray = new CharacterData[6];
        for (int i = 0; i < armyIDArray.Length; i++)
        {
            if (i != sixManIndex)
            {
                charArray[i] = GameData.GetInstance().GetCharacterDataByID(armyIDArray[i]);
            }
            else
            {
                charArray[i] = sixManCharacter != null ? new CharacterData(sixManCharacter, CharacterOwnership.Sixman, sixManCharacter.playerId) : null;
            }
        }
        LegendRoot.GetInstance().ActiveObj(new LogicFormationDetailInfo(charArray));
    }

    /// <summary>
    /// 隐藏战斗按钮
    /// </summary>
    public void HideBattleBtn()
    {
        // Called from OnCreate when the constructor was given true.
        UIScript.HideBattleBtn();
    }

    /// <summary>
    /// Chooses the scene to return to from the battle type; types it does not list go to the city.
    /// </summary>
    private void Backer()
    {
        switch (BattleOriginalInfo.GetInstance().BattleType)
        {
            case 31:
                LegendRoot.GetInstance().GotoDungeon();//锻炼
                break;
            case 41:
                LegendRoot.GetInstance().GotoSmithy();//强化
                break;
            case 1:
                LegendRoot.GetInstance().GotoMap(false, -1);
                break;
            case 21:
                LegendRoot.GetInstance().GotoInfinity();
                break;
            default:
                LegendRoot.GetInstance().GotoCity();
                break;
        }
    }

    /// <summary>
    /// For battle types 71 and 72 the attacker list is already set by OnGetTournamentRival, so the
    /// player's characters are copied only for other types.
    /// </summary>
    private void SelectBattleLevel()
    {
        if (BattleOriginalInfo.GetInstance().BattleType != 71 && BattleOriginalInfo.GetInstance().BattleType != 72)
        {
            BattleOriginalInfo.GetInstance().AttackerCharacterList = GameData.GetInstance().Player.character;
        }
        LegendRoot.GetInstance().GotoBattle();
    }
    
    /// <summary>
    /// Infinity battle start: replaces the player data, loads the server battle parameters and the
    /// weaken coefficient, records the battle id, and enters battle.
    /// </summary>
    private void StartInfinityBattleListener(LResponse response)
    {
        StartInfinityBattleResponse r = response as StartInfinityBattleResponse;
        Debug.LogError("randseed:" + r.PDownloadParams.randseed);
        Debug.LogError("weakcoefficient:" + r.PDownloadParams.count);
        Debug.Log("last:" + r.PPlayer.playerFight.infinityLastTime);
        GameData.GetInstance().PlayerReplace2(r.PPlayer);

        BattleOriginalInfo.GetInstance().InfoFromServerInit(r.PDownloadParams);
        BattleOriginalInfo.GetInstance().WeakenCoefficient = r.PDownloadParams.count;
        Debug.LogError("难度"+r.PDownloadParams.count);
        BattleReconnecter.BattleIDRecord(r.BattleID);
        SelectBattleLevel();
    }
    /// <summary>
    /// Same steps as StartBattleListener, for the main-character battle response.
    /// </summary>
    private void OnStartMainCharacterListener(LResponse response)
    {
        StartMainCharacterBattleResponse r = response as StartMainCharacterBattleResponse;
        GameData.GetInstance().PlayerReplace2(r.PPlayer);
        BattleOriginalInfo.GetInstance().InfoFromServerInit(r.PDownloadParams);
        BattleReconnecter.BattleIDRecord(r.BattleID);
        SelectBattleLevel();
    }
    /// <summary>
    /// Same steps as StartBattleListener, for the fiend battle response.
    /// </summary>
    private void OnStartFiendListener(LResponse response)
    {
        StartInFiendBattleResponse r = response as StartInFiendBattleResponse;
        GameData.GetInstance().PlayerReplace2(r.PPlayer);
        BattleOriginalInfo.GetInstance().InfoFromServerInit(r.PDownloadParams);
        BattleReconnecter.BattleIDRecord(r.BattleID);
        SelectBattleLevel();
    }
    /// <summary>
    /// The player data is parameter 1 of the socket response.
    /// </summary>
    private void BattleResultListener(LResponse response)
    {
        GResponse gResponse = response as GResponse;
        PPlayer player = gResponse.SocketResponse.Get(1) as PPlayer;


        GameData.GetInstance().Player.Replace2(player);
    }

    /// <summary>
    /// 竞技场积分和奖励更新
    /// </summary>
    /// <param name="response"></param>
    private void TournamentInfoUpdate(LResponse response)
    {
        // Only the player data is replaced; no scene change follows.
        TournamentInfoUpdateResponse r = response as TournamentInfoUpdateResponse;
        
        PPlayer player = r.Player;
        GameData.GetInstance().Player.Replace2(player);
    }

    /// <summary>
    /// The server's win flag and random seed are stored before entering battle.
    /// </summary>
    private void TournamentResult(LResponse response)
    {
        TournamentResultResponse r = response as TournamentResultResponse;
        bool isWin = r.Result;
        BattleOriginalInfo.GetInstance().Result = isWin;
        BattleOriginalInfo.GetInstance().RandomSeed = r.RandomSeed;

        SelectBattleLevel();
    }

    /// <summary>
    /// Replaces the player data, then loads the battle parameters and records the battle id before
    /// entering battle.
    /// </summary>
    public void StartBattleListener(LResponse response)
    {
        StartBattleResponse r = response as StartBattleResponse;
        Debug.Log("改变的信息：" + r.PPlayer.playerFight.energyTime);
        GameData.GetInstance().PlayerReplace2(r.PPlayer);
        Debug.Log("改变的信息：" + GameData.GetInstance().Player.playerFight.energy);

        BattleOriginalInfo.GetInstance().InfoFromServerInit(r.PDownloadParams);
        BattleReconnecter.BattleIDRecord(r.BattleID);
        SelectBattleLevel();
    }

    /// <summary>
    /// Replaces the player data, then loads the prop-level parameters and records the battle id
    /// before entering battle.
    /// </summary>
    public void OnStartPropLevel(LResponse response)
    {
        StartPropLevelResponse r = response as StartPropLevelResponse;
        GameData.GetInstance().PlayerReplace2(r.Player);
        Debug.Log("改变的信息：" + r.Player.playerFight.energy);
        PDownloadParams pdp = r.PDP;
        for (int i = 0; i < GameData.GetInstance().Player.levels.Count;i++ )
        {
            Debug.Log(GameData.GetInstance().Player.levels[i].groupId + " " + GameData.GetInstance().Player.levels[i].point);
        }
        BattleOriginalInfo.GetInstance().InfoFromServerInit(pdp);
        BattleReconnecter.BattleIDRecord(r.BattleID);

        SelectBattleLevel();
    }

    /// <summary>
    /// Unlike the other start listeners, no battle id is recorded here.
    /// </summary>
    public void OnStartActivityLevel(LResponse response)
    {
        StartActivityLevelResponse r = response as StartActivityLevelResponse;
        GameData.GetInstance().PlayerReplace2(r.Player);

        for (int i = 0; i < GameData.GetInstance().Player.levels.Count; i++)
        {
            Debug.Log(GameData.GetInstance().Player.levels[i].groupId + " " +
                GameData.GetInstance().Player.levels[i].point + " " +GameData.GetInstance().Player.levels[i].endTime);
        }
        BattleOriginalInfo.GetInstance().InfoFromServerInit(r.PDP);

        SelectBattleLevel();
    }

    /// <summary>
    /// Only playerFight and the first level entry of the reply are merged, so the reply must carry
    /// at least one level. Every stored level with the same groupId is updated in place; if none
    /// exists, the entry is appended.
    /// </summary>
    public void OnStartDailyLevel(LResponse response)
    {
        StartDailyLevelResponse r = response as StartDailyLevelResponse;
        GameData.GetInstance().Player.playerFight.Replace2(r.Player.playerFight);
        bool isExist = false;
        for (int i = 0; i < GameData.GetInstance().Player.levels.Count; i++)
        {
            if (GameData.GetInstance().Player.levels[i].groupId == r.Player.levels[0].groupId)
            {
                isExist = true;
                GameData.GetInstance().Player.levels[i].Replace1(r.Player.levels[0]);
            }
        }
        if(!isExist)
        {
            GameData.GetInstance().Player.levels.Add(r.Player.levels[0]);
        }
        PDownloadParams pdp = r.PDP;
        BattleOriginalInfo.GetInstance().InfoFromServerInit(pdp);
        Debug.LogError("pdp.formationSeed:"+pdp.formationSeed);
        BattleReconnecter.BattleIDRecord(r.BattleID);
        SelectBattleLevel();
    }

    /// <summary>
    /// The six man is cleared before this match. npcid 0 means a player rival, recorded as battle
    /// type 72 with their formation, characters and the portrait of their leader. Any other npcid
    /// is an NPC rival, recorded as type 71, whose name and portrait come from the tournament robot
    /// table. In both cases the match is then posted to the battle server.
    /// </summary>
    public void OnGetTournamentRival(LResponse response)
    {
        GetTournamentRivalResponse r = response as GetTournamentRivalResponse;
        Debug.Log("npcid :" + r.PActorContent.npcid);
        BattleOriginalInfo.GetInstance().SixManCharacter = null;
        BattleOriginalInfo.GetInstance().enemyTournamentScore = r.RivalScore;
        BattleOriginalInfo.GetInstance().enemyTournamentRank = r.RivalRank;
        GameData.GetInstance().PlayerReplace2(r.Player);
        BattleOriginalInfo.GetInstance().HistoryBest = GameData.GetInstance().Player.playerFight.bestRanking;
        if(r.PActorContent.npcid == 0)//玩家
        {
            Debug.Log("battleFormation is null");
            BattleOriginalInfo.GetInstance().BattleType = 72;
            BattleOriginalInfo.GetInstance().ArenaEnemyFormation = r.PActorContent.battleFormation;
            BattleOriginalInfo.GetInstance().ArenaEnemyCharacters = r.PActorContent.characterList;
            BattleOriginalInfo.GetInstance().AttackerCharacterList = GameData.GetInstance().Player.character;
            BattleOriginalInfo.GetInstance().enemyTournamentName = r.PActorContent.name;

            // If no enemy character has the leader's id, enemyTournamentPortrait keeps its earlier
            // value.
            for (int i = 0; i < BattleOriginalInfo.GetInstance().ArenaEnemyCharacters.Count; i++)
            {
                if (BattleOriginalInfo.GetInstance().ArenaEnemyCharacters[i].id ==                      //找到队长角色
                    BattleOriginalInfo.GetInstance().ArenaEnemyFormation.leader)
                {
                    BattleOriginalInfo.GetInstance().enemyTournamentPortrait = BattleOriginalInfo.GetInstance().ArenaEnemyCharacters[i].characterId;
                    break;
                }
            }
        }
        else//NPC
        {
            BattleOriginalInfo.GetInstance().BattleType = 71;
            BattleOriginalInfo.GetInstance().ArenaNPCID = r.PActorContent.npcid;
            BattleOriginalInfo.GetInstance().AttackerCharacterList = GameData.GetInstance().Player.character;
            TXTFactory.TXTtournament_robot table = TournamentNPCReader.GetInstance().GetTable(BattleOriginalInfo.GetInstance().ArenaNPCID);

            BattleOriginalInfo.GetInstance().enemyTournamentName = LocalizationManager.GetInstance().GetString(table.name);
            BattleOriginalInfo.GetInstance().enemyTournamentPortrait = table.portrait;
        }
        SendToBattleServer();
    }

    /// <summary>
    /// 把竞技场的入侵信息，我方信息发送的验算服务器
    /// </summary>
    private void SendToBattleServer()
    {
        // Fills the shared order packer with the battle type, player id and the result-check host
        // and port, then posts it under request code 2933. The reply arrives in ProcessHttpResp.
        POrderListManager.getInstance().orderPacker.isVictory = 1;
        POrderListManager.getInstance().orderPacker.battleType = BattleOriginalInfo.GetInstance().BattleType;
        POrderListManager.getInstance().orderPacker.pID = GameData.GetInstance().Player.pid;
        POrderListManager.getInstance().orderPacker.host = GameData.GetInstance().SeverInfo.verifyResultHost;
        POrderListManager.getInstance().orderPacker.port = GameData.GetInstance().SeverInfo.verifyResultPort;
        Debug.Log("host:port "+POrderListManager.getInstance().orderPacker.host+":"+POrderListManager.getInstance().orderPacker.port);
        GSocketRequest request = GSocketRequest.Build(2933, POrderListManager.getInstance().orderPacker);
        Dictionary<string, string> headers = new Dictionary<string, string>();
        httpClient.PostAccess(new GHttpRequest(ConstantData.BattleServerAddress, request, headers));
    }

    /// <summary>
    /// 接受战斗服务器回复的战斗信息
    /// </summary>
    /// <param name="reactor"></param>
    /// <param name="response"></param>
    private void ProcessHttpResp(GHttpReactor reactor, object response)
    {
        Debug.Log("网络是否出错："+reactor.IsError);
        // Every path inside the loop returns, so it runs at most once. A timeout is posted again
        // through a coroutine while AccessCount is below 3; after that, or on any other error,
        // ShitNet is set and the reply is dropped.
        while(reactor.IsError)
        {
            if (reactor.IsOutTime == true)
            {
                Debug.LogError("超时了");
                if (reactor.AccessCount < 3)
                {
                    Debug.LogError("重发");
                    LegendRoot.GetInstance().StartCoroutine(httpClient.PostRepeat(reactor));
                    return;
                }
                Debug.LogError(reactor.ErrorInfo);
                Debug.LogError("当前网络太糟糕了！");
                BattleOriginalInfo.GetInstance().ShitNet = true;
                return;
            }
            Debug.LogError("网络错误了！\n" + reactor.ErrorInfo);
            BattleOriginalInfo.GetInstance().ShitNet = true;
            return;
        }
        Debug.LogError("收到战斗服务器的响应了！");

        GSocketResponse gResponse = response as GSocketResponse;
        // A reply with no parameters is ignored. Otherwise parameter 0 is the over-info: code
        // 20003 sets Result to false, the other codes are only logged, and a non-null resultString
        // is stored for the arena battle.
        if (gResponse.ParamsLength() != 0)
        {
            Debug.Log("gResponse.ParamsLength:"+gResponse.ParamsLength());
            POverInfo overinfo = gResponse.Get(0) as POverInfo;
            switch (overinfo.battleID)
            {
                case 20001:
                    Debug.Log("战斗初始数据获取超时");
                    break;
                case 20002:
                    Debug.Log("游戏服务器节点连接断了");
                    break;
                case 20003:
                    Debug.Log("和验算服务器结果不同，判负！");
                    BattleOriginalInfo.GetInstance().Result = false;
                    break;
                default:
                    if (overinfo.battleID == 0)
                    {
                        Debug.Log("成功");
                    }
                    break;
            }
            Debug.LogError("服务器战斗结果：" + overinfo.resultString);
            if (overinfo.resultString != null)
            {
                BattleOriginalInfo.GetInstance().serverArenaBattleOverInfo = overinfo.resultString;
            }
            else
            {
                Debug.LogError("战斗结果null");
            }
        }
    }

    /// <summary>
    /// Looks up the character whose character id comes from the named formula, puts it in slot 2
    /// and redraws all slots. The lookup result is used without a null check.
    /// </summary>
    public void CheatSetOnCharacter()
    {
        PCharacter selfArmy4;
	    selfArmy4= GameData.GetInstance().GetCharacterByCharacterID(GFormula.runIntFormula ( "tutorial_gacha_chara2"));
	    armyIDArray[2] = selfArmy4.id;
		SetFormation();
    }
}
