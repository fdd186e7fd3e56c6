/*
 * Builds a dungeon walk scene and runs the player's walk through it. Start chooses random block
 * types from the dungeon level and lays out up to three room blocks in a row along z. It then
 * starts a coroutine that spawns the player and, for the saved room, either the leader enemy or
 * the treviModel object. Update runs a state machine on currentState: wait for a click, walk to
 * the next waypoint, prompt to enter the room, or walk to the exit. Each branch is chosen from the
 * shared dungeonEvent progress in GameData. Other UI is reached only through the public delegate
 * fields, and each is called only when it has been assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using legend.battle.logic;
using static g.txt.TXTFactory;
using Libra.Unity;
using com.tellaren.legend.net.protocol;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DungeonActivityScript : MonoBehaviour
{
    /********Event********/
    //设定UI显示状态
    public delegate void OneBoolParamFunction (bool tfValue);
    /// <summary>
    /// Set false while walking or opening the chest. Set true every frame in the waiting and
    /// prepare states, except while isOpenChest is true in the waiting state.
    /// </summary>
    public OneBoolParamFunction setWalkUIActive;
    //蒙层
    public OneBoolParamFunction onFadeMask;
    //set BottomTips
    public delegate void OneStringParamFunction (string str);
    /// <summary>
    /// Receives localized prompt text each frame from Update. It receives an empty string on the
    /// frame the player arrives at a waypoint.
    /// </summary>
    public OneStringParamFunction onShowBottomTips;
    public delegate void NoParamFunction ();
    public NoParamFunction onHideBottomTips;
    //去阵容准备
    public NoParamFunction onSetFormation;
    //是否全队死亡
    public NoParamFunction onPopAllDeadText;
    //去特雷比
    public NoParamFunction onGotoTrevi;
    //去宝箱
    public NoParamFunction onGotoChest;
    /// <summary>
    /// Called by IsOver once the saved room is the last room of the level and it has been cleared;
    /// isDungeonOverTrigger is set only when this is assigned.
    /// </summary>
    public NoParamFunction onPopOverTips;
    //灵魂升天
    public NoParamFunction onSendClearDungeonFormation;
    /// <summary>
    /// Forwarded from the escape handler of the popup built in PopLogicStartDungeon.
    /// </summary>
    public NoParamFunction onEscDungeon;
    //设置新的房间指针
    public delegate void OneIntParamFunction (int value);
    /// <summary>
    /// Receives the arrived point's id modulo 100. For example, id 1203 sends 3.
    /// </summary>
    public OneIntParamFunction onSetRoomIndex;

    /************That****************/
    public WayPointScript currentPoint;
    /// <summary>
    /// The point and block type of the saved room. The next and third pairs are the rooms after it,
    /// placed 82 and 164 units further along z.
    /// </summary>
    public BlockType currentBlockType;
    public WayPointScript nextPoint;
    public BlockType nextBlockType;
    public WayPointScript thirdPoint;
    public BlockType thirdBlockType;
    private int lastPoint = 4;
    public Transform blockParentTF;

    public Actor3D player;
    /// <summary>
    /// Three slots, one per placed room; slot 0 is always filled by CreateRoom, and slots 1 and 2
    /// stay null when the room chain ends earlier.
    /// </summary>
    GameObject[] blockObjs;
    /// <summary>
    /// Holds either the leader enemy model or the treviModel object, whichever CreateEnemyModel
    /// made last; ResetUIShowAnimation destroys it.
    /// </summary>
    public GameObject enemyObj;



    /// <summary>
    /// Drives the branch Update takes. StartReset and SpiritUp have no branch, so Update only shows
    /// nothing while in them.
    /// </summary>
    protected DungeonRunnerState currentState;
    /// <summary>
    /// Stays false until SetCharacter finishes, so Update does nothing while the player model is
    /// still loading.
    /// </summary>
    private bool startOver;
    public bool isCouldClick;
    /// <summary>
    /// Set by GetEnemiesData and cleared after entering a room or on reset; it stops a second enemy
    /// from spawning for the same leg.
    /// </summary>
    private bool isAlreadyEnemySpwaned;
    /// <summary>
    /// Distance to the destination, sampled each frame until it drops below 8. After that it keeps
    /// the last sampled value.
    /// </summary>
    protected float distanceFromDest = 1000f;
    /// <summary>
    /// Becomes true once the player is within 8 units of the destination; from then on posNearDest
    /// is fixed.
    /// </summary>
    protected bool setNearDestination = false;
    /// <summary>
    /// Once true, the walk stops aiming at currentPoint.foothold and heads straight for nextPoint.
    /// </summary>
    private bool isReachFoothold = false;
    string characterWalkSound;
    protected Vector3 posNearDest;
    /// <summary>
    /// Setting this ends the loop in the running PlayerMoveTo coroutine on its next frame.
    /// </summary>
    private bool isPlayerStop = false;
    /// <summary>
    /// True while a PlayerMoveTo coroutine runs; Update starts a new move only when it is false.
    /// </summary>
    private bool isPlayerMoving = false;
    /// <summary>
    /// Set by IsOver; ResetAnimation reads it to choose between walking to the exit and the reset
    /// animation.
    /// </summary>
    private bool isDungeonOver = false;
    public bool isDungeonOverTrigger = false;
    private GameObject graveObj;
    private GameObject chestObj;
    private bool isReseting = false;
    public bool isOpenChest = false;
    /// <summary>
    /// Exit transform of the last room. SetBlock first points it at the portal effect and then at
    /// the end segment of the same block, so the end segment's transform is kept.
    /// </summary>
    private Transform endtf;
    string spiritEffectName = "Level_DiGong_MuBei";
    private GameObject spiritUpEffect;
    static Action agk;
    /// <summary>
    /// Block types must be chosen before CreateRoom places blocks. CreateRoom must run before
    /// SetCharacter, which places the player relative to blockObjs[0].
    /// </summary>
    void Start ()
    {
        spiritUpEffect = Util3D.CreatePrefabGameObject (ConstantData.VfxFolder + spiritEffectName, string.Empty);
        this.isCouldClick = false;
        blockObjs = new GameObject[3];
        GetPointAndBlockType ();
        CreateRoom ();
        StartCoroutine (SetCharacter (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonShowCharacterID));
    }

    /// <summary>
    /// Follows next_id from the saved level id at most two hops, placing one block per hop. A
    /// next_id of 0 ends the chain. Each placed point's wPointList is set to a single successor,
    /// and the third point's list is not set here.
    /// </summary>
    private void CreateRoom()
    {
        this.blockObjs[0] = SetBlock (this.currentBlockType, 0, GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelId);
        this.currentPoint = this.blockObjs [0].GetComponent<WayPointScript> ();
        this.currentPoint.id = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelId;
        TXTdungeonlevel_event queryNextRoom = DungeonEventLevelReader.GetInstance().GetTable(
            GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv,
            GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelId);
        // next_id 0 means the saved room is the last, so only one block is placed.
        if (queryNextRoom.next_id != 0)
        {    
            this.blockObjs[1] = SetBlock (this.nextBlockType, 1, queryNextRoom.next_id);
            this.nextPoint = this.blockObjs [1].GetComponent<WayPointScript> ();
            this.nextPoint.id = queryNextRoom.next_id;
            // This one-element list is what Update and AutoWalk read to find where to walk next.
            this.currentPoint.wPointList = new WayPointScript[1];
            this.currentPoint.wPointList [0] = nextPoint;

            TXTdungeonlevel_event queryNextRoomNext = DungeonEventLevelReader.GetInstance().GetTable(
                GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv,
                queryNextRoom.next_id);
            if (queryNextRoomNext.next_id != 0)
            {    
                this.blockObjs[2] = SetBlock (this.thirdBlockType, 2, queryNextRoomNext.next_id);
                this.thirdPoint = this.blockObjs [2].GetComponent<WayPointScript> ();
                this.thirdPoint.id = queryNextRoomNext.next_id;
                this.nextPoint.wPointList = new WayPointScript[1];
                this.nextPoint.wPointList [0] = this.thirdPoint;
            }
        }
    }

    /// <summary>
    /// keyType is dungeonLv % 3. Random.Range with int arguments excludes the upper bound, so each
    /// type is drawn from three consecutive values. For example, dungeonLv 7 gives keyType 1 and
    /// Range(4, 7), which yields 4, 5 or 6.
    /// </summary>
    private void GetPointAndBlockType()
    {
        //此种钥匙
        int keyType = GameData.GetInstance ().Player.playerFight.dungeonEvent.dungeonLv % 3;
        this.currentBlockType = (BlockType)UnityEngine.Random.Range ((keyType * 3 + 1), (keyType * 3 + 4));
        this.nextBlockType = (BlockType)UnityEngine.Random.Range ((keyType * 3 + 1), (keyType * 3 + 4));
        this.thirdBlockType = (BlockType)UnityEngine.Random.Range ((keyType * 3 + 1), (keyType * 3 + 4));
        // Only keyType 1 sets fog values; cases 0 and 2 set the same ambient light and leave fog
        // settings as they were.
        switch (keyType)
        {
            case 0:
                UnityEngine.RenderSettings.ambientLight = new Color (84.0f / 255,72.0f / 255,99.0f / 255);
                break;
            case 1:
                UnityEngine.RenderSettings.ambientLight = new Color (111.0f / 255,90.0f / 255,110.0f / 255);
                UnityEngine.RenderSettings.fogColor = new Color (92.0f / 255,156.0f / 255,62.0f / 255);
                UnityEngine.RenderSettings.fogStartDistance = 38.2f;
                UnityEngine.RenderSettings.fogEndDistance = 142.3f;
                break;
            case 2:
                UnityEngine.RenderSettings.ambientLight = new Color (84.0f / 255,72.0f / 255,99.0f / 255);
                break;
        }        
    }

    /// <summary>
    /// Instantiates the map prefab for bType at z = index*82. It adds the portal effect when this
    /// is the last room and the digong_fengying effect otherwise. It places a link or end segment
    /// at z = index*82+41, halfway to the next block, and returns the map object so the caller can
    /// read its WayPointScript.
    /// </summary>
    private GameObject SetBlock(BlockType bType, int index, int levelID)
    {
        GameObject mapPrefab = null;
        GameObject segmentPrefab = null;
        // A bType that matches no case leaves mapPrefab null.
        switch (bType)
        {
            case BlockType.Block1_1:
                mapPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block1_1", string.Empty);
                break;
            case BlockType.Block1_2:
                mapPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block1_2", string.Empty);
                break;
            case BlockType.Block1_3:
                mapPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block1_3", string.Empty);
                break;
            case BlockType.Block2_1:
                mapPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block2_1", string.Empty);
                break;
            case BlockType.Block2_2:
                mapPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block2_2", string.Empty);
                break;
            case BlockType.Block2_3:
                mapPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block2_3", string.Empty);
                break;
            case BlockType.Block3_1:
                mapPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block3_1", string.Empty);
                break;
            case BlockType.Block3_2:
                mapPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block3_2", string.Empty);
                break;
            case BlockType.Block3_3:
                mapPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block3_3", string.Empty);
                break;
        }
        mapPrefab.transform.parent = this.blockParentTF;
        // For example, index 2 places the block at z 164 and its segment at z 205.
        mapPrefab.transform.localPosition = new Vector3(0,0,index*82);

        TXTdungeonlevel_event queryNextRoom = DungeonEventLevelReader.GetInstance().GetTable(
                                                  GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv,
                                                  levelID);
        //创建入口传送门
        if (queryNextRoom.next_id == 0)
        {
            GameObject doorEffect = Util3D.CreatePrefabGameObject("VFX_effect/digong_chuansongmen_01",string.Empty);
            doorEffect.transform.SetParent(mapPrefab.transform);
            doorEffect.transform.localScale = Vector3.one;
            doorEffect.transform.localRotation = Quaternion.Euler(new Vector3(0,90,270));
            doorEffect.transform.localPosition = new Vector3(-21.5f,0.5f,75);

            endtf = doorEffect.transform;
        }
        else
        {
            GameObject doorEffect = Util3D.CreatePrefabGameObject("VFX_effect/digong_fengying",string.Empty);
            doorEffect.transform.SetParent(mapPrefab.transform);
            SetDoorEffectObjPosition(bType,doorEffect.transform);
        }

        //创建连接block
        switch (bType)
        {
            case BlockType.Block1_1:
            case BlockType.Block1_2:
            case BlockType.Block1_3:
                if (queryNextRoom.next_id == 0)
                {    
                    segmentPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block1_end", string.Empty);
                    // Overwrites the endtf set to the portal above; this end segment is what the
                    // exit walk and IsOver aim at.
                    endtf = segmentPrefab.transform;
                }
                else
                {
                    segmentPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block1_link", string.Empty);
                }
                break;
            case BlockType.Block2_1:
            case BlockType.Block2_2:
            case BlockType.Block2_3:
                if (queryNextRoom.next_id == 0)
                {    
                    segmentPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block2_end", string.Empty);
                    endtf = segmentPrefab.transform;
                }
                else
                {
                    segmentPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block2_link", string.Empty);
                }
                break;
            case BlockType.Block3_1:
            case BlockType.Block3_2:
            case BlockType.Block3_3:
                if (queryNextRoom.next_id == 0)
                {    
                    segmentPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block3_end", string.Empty);
                    endtf = segmentPrefab.transform;
                }
                else
                {
                    segmentPrefab = Util3D.CreatePrefabGameObject ("DungeonBlock/digong_block3_link", string.Empty);
                }
                break;
        }
        segmentPrefab.transform.parent = this.blockParentTF;
        segmentPrefab.transform.localPosition = new Vector3 (0, 0, index * 82 + 41);

        return mapPrefab;
    }

    /// <summary>
    /// Reads the footstep sound, then builds the player model. Without packaging the model is
    /// created at once; with packaging a coroutine fills a new Actor3D. The model is parented to
    /// the blocks and the camera follows it. The method then spawns the current room's model, sets
    /// the starting state, and handles an open chest or a fully dead party. startOver is set at the
    /// end so Update starts only after all of this.
    /// </summary>
    IEnumerator SetCharacter(int pCharacterID)
    {
        this.characterWalkSound = legend.battle.logic.CharacterReader.GetInstance().GetTable(pCharacterID).footstep;
        if (!SimpleFramework.AppConst.UsePackaging) {
            this.player = CharacterFactory3D.GetInstance ().CreateCharacter ((CharacterType)pCharacterID,0);
        }else{
            player = new Actor3D ();
            string frPlayerName = "Resources/Char/" +((CharacterType)pCharacterID).ToString();
            yield return StartCoroutine(CharacterFactory3D.GetInstance().CreateCharacter((CharacterType)pCharacterID,player));
        }
        player.GetTransform ().SetParent (this.blockParentTF);
        // x and y match the (-20, 0.8, 44) offset used for waypoints, but z is 35, so the player
        // starts 9 units short of the room's enemy spot.
        player.GetTransform().localPosition = blockObjs [0].transform.localPosition + new Vector3(-20,0.8f,35);
        UnityEngine.Camera.main.transform.parent = player.GetTransform ();

        // With the level state at 1 or the chest open, and at least one character alive, no model
        // is spawned for the saved room.
        if ((GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelState == 1 || GameData.GetInstance().Player.playerFight.dungeonEvent.chestIsOpen) 
            && !IsAllCharacterDead())//当前为准备中
        {
        }
        else
        {
            TXTdungeonlevel_event table = DungeonEventLevelReader.GetInstance().GetTable(
                GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv,
                GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelId);
            // Types 0 and 3 spawn the leader enemy; any other type spawns the treviModel object.
            if (table.type == 0 || table.type == 3)
            {
                if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList != null)
                {
                    // An empty enemy list is rolled by GetEnemiesData before spawning; a null list
                    // spawns nothing.
                    if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList.Count == 0)
                    {
                        GetEnemiesData();
                    }
                    foreach (PDungeonEnemy one in GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList)
                    {
                        Debug.Log(one.id);
                        // Only the first leader in the list gets a model; the break stops further
                        // spawns.
                        if (one.leader)
                        {
                            int randomEnemy = one.id;
                            CharacterType enemyType = (CharacterType)randomEnemy;
                            yield return StartCoroutine(CreateEnemyModel(currentPoint, enemyType));
                            break;
                        }
                    }
                }
            }
            else
            {
                Debug.Log("泉水*************** !");
                CharacterType enemyType = CharacterType.None;
                yield return StartCoroutine(CreateEnemyModel(currentPoint, enemyType));
            }
        }

        // Level state 0 means the room has not been entered yet, so a click goes to the prepare
        // branch; other states wait for a walk click.
        if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelState == 0)
        {
            currentState = DungeonRunnerState.PrepareIntoBattle;
        }
        else
        {
            currentState = DungeonRunnerState.WaitingforNextChoice;
        }
        if(isReseting && onFadeMask != null)
        {
            onFadeMask(true);
        }

        // While the chest opens, clicks stay blocked; isCouldClick is only set true here when
        // there is no chest.
        if (GameData.GetInstance().Player.playerFight.dungeonEvent.chestIsOpen)
        {
            isCouldClick = false;
            StartCoroutine(OpenDungeonChest());
        }
        else
        {
            this.isCouldClick = true;
        }

        // With every hpPct at zero, a gravestone replaces the hidden player. The camera moves to
        // the gravestone, and the state is set so the next click calls onPopAllDeadText.
        if (IsAllCharacterDead())
        {
            GameObject gravestone = Util3D.CreatePrefabGameObject("UI/Dungeon/mubei",string.Empty);
            graveObj = gravestone;
            gravestone.transform.SetParent(blockParentTF);
            gravestone.transform.position = player.GetTransform().position + new Vector3(0, 1.1f, 0);
            enemyObj.transform.LookAt(graveObj.transform);
            UnityEngine.Camera.main.transform.parent = gravestone.transform;

            player.GetObject().SetActive(false);
            currentState = DungeonRunnerState.PrepareIntoBattle;
        }
        // Runs last so that, on the final cleared room, WaitToEnd overrides the state chosen
        // above.
        IsOver();

        startOver = true;
        isReseting = false;
    }

    /// <summary>
    /// Hides the walk UI, then waits 0.25 s, plays the chest animation, and waits another 0.25 s
    /// before calling onGotoChest. It stores the room id in BattleOriginalInfo first. isOpenChest
    /// stays true afterwards, which keeps the waiting branch from showing the walk UI again.
    /// </summary>
    IEnumerator OpenDungeonChest()
    {
        isOpenChest = true;
        if (setWalkUIActive != null)
        {
            setWalkUIActive(false);
        }
        yield return new WaitForSeconds(0.25f);
        yield return StartCoroutine(PlayOpenChestAnimation());
        yield return new WaitForSeconds(0.25f);
        BattleOriginalInfo.GetInstance().LevelID = currentPoint.id;
        if (onGotoChest != null)
        {
            onGotoChest();
        }
    }

    /// <summary>
    /// The chest is placed 12 units ahead of the player in z, and the 1.1 s wait gives its
    /// animation time to play.
    /// </summary>
    IEnumerator PlayOpenChestAnimation()
    {
        Debug.Log("chest= = == = = ");
        chestObj = ResourcesLoad.LoadAsset("Chest/baoxiang");
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME25");
        chestObj.transform.position = player.GetPosition() + new Vector3(0,0,12);
        chestObj.transform.rotation = Quaternion.Euler(0, 155, 0);
        chestObj.transform.localScale = new Vector3(2,2,2);
        chestObj.GetComponent<Animator>().speed = 1;
        yield return new WaitForSeconds(1.1f);
    }


    /// <summary>
    /// Places a model at pt for the next encounter and stores it in enemyObj. A real character type
    /// becomes an Actor3D at pt's local position plus (-20, 0.8, 44), turned to face the player.
    /// CharacterType.None instead places the treviModel prefab.
    /// </summary>
    protected IEnumerator CreateEnemyModel(WayPointScript pt,CharacterType cType)
    {
        if (cType != CharacterType.None)
        {
            Actor3D enemyModel;
            if (!SimpleFramework.AppConst.UsePackaging) {
                enemyModel = CharacterFactory3D.GetInstance ().CreateCharacter (cType, 0);
            } else {
                enemyModel = new Actor3D ();
                string frEnemyName = "Resources/Char/" + ((int)cType).ToString();
                yield return StartCoroutine(CharacterFactory3D.GetInstance().CreateCharacter(cType,enemyModel));
            }
            enemyModel.GetTransform ().SetParent (this.blockParentTF);
            enemyModel.GetTransform ().localPosition = pt.transform.localPosition + new Vector3(-20,0.8f,44);
            enemyModel.GetTransform ().LookAt (player.GetTransform());
            enemyObj = enemyModel.GetObject();
        }
        else
        {
            GameObject obj = Util3D.CreatePrefabGameObject ("UI/Dungeon/treviModel",string.Empty);
            obj.transform.SetParent (this.blockParentTF);
            // This uses world position, while the enemy branch above uses local position under
            // blockParentTF.
            obj.transform.position = pt.transform.position + new Vector3(-20,3.2f,44);
            obj.transform.localScale = new Vector3(2,2,2);
            obj.transform.rotation = Quaternion.Euler(new Vector3(0,0,30));
            enemyObj = obj;
        }
    }

    void Update()
    {
        if (!startOver)
        {
            return;
        }

        // Shows the end-of-dungeon prompt every frame while waiting for the final step.
        if (currentState == DungeonRunnerState.WaitToEnd)
        {
            ShowChickScreenTips (LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_10}"));
        }
        if (currentState == DungeonRunnerState.WaitingforNextChoice)
        {
            // The walk prompt appears only when the point has at most one successor.
            if (currentPoint.wPointList.Length <= 1)
            {
            ShowChickScreenTips (LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_3}"));
            }
            else
            {
                HideChickScreenTips ();
            }
            if(this.setWalkUIActive != null && !isOpenChest)
            {
                setWalkUIActive(true);
            }
            if (isCouldClick && Input.GetMouseButtonUp(0))
            {
                // A walk is allowed when the saved room has been entered (state not 0) or when it
                // is the first table entry.
                if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelState != 0
                    || GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelId == DungeonEventLevelReader.GetInstance().GetFirstTable().id)
                {
                    // An empty wPointList returns out of Update for this frame, so nothing below
                    // runs.
                    if (currentPoint.wPointList.Length > 0)
                    {
                        nextPoint = currentPoint.wPointList [0];
                    }
                    else
                    {
                        return;
                    }
                    if (!isAlreadyEnemySpwaned)
                    {
                        GetEnemiesData();
                        StartCoroutine(EnemySpawn());
                    }
                }
                // Walking starts only when the current point is the saved room and its state is 1;
                // any other case just logs an error.
                if(currentPoint.id 
                    == GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelId)
                {
                    if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelState == 1)
                    {   
                        if (nextPoint != null)
                        {
                            startWalking();
                        }
                    }
                    else UnityEngine.Debug.LogError("wrong logic path!!!!!!!!!!!!!!!");
                }
                else UnityEngine.Debug.LogError("wrong logic path!!!!!!!!!!!!!!!");
            }
        }

        else if (currentState == DungeonRunnerState.Running)
        {
            HideChickScreenTips ();
            float walkDis = 0;
            // Until the player is within 8 units of the destination, the distance is sampled each
            // frame. Then the position is fixed and walkDis measures movement from it. Because
            // distanceFromDest is below 8 when the snapshot is taken, the arrival test below
            // (distance <= walkDis + 9) holds on that same frame. For example, 7.5 <= 0 + 9.
            if (setNearDestination == false)
            {
                distanceFromDest = UnityEngine.Vector3.Distance (player.GetTransform().position,  nextPoint.transform.position + new Vector3(-20,0.8f,44));
                if (distanceFromDest < 8f)
                {
                    posNearDest = player.GetTransform().position;
                    setNearDestination = true;
                }
            }
            else
            {
                walkDis = Vector3.Distance(player.GetTransform().position,posNearDest);
            }
            Vector3 targetPos;
            // A foothold applies only when it leads toward the chosen next point. The walk aims at
            // the foothold until the player is within 1.5 units of it.
            if(currentPoint.foothold != null
                && currentPoint.foothold_nextPoint_Id == nextPoint.id 
                && !isReachFoothold)
            {
                if(UnityEngine.Vector3.Distance (player.GetTransform().position,  currentPoint.foothold.position)<1.5f)
                {
                    isReachFoothold = true;
                }
                targetPos = currentPoint.foothold.position;
            }
            else
            {
                targetPos =   nextPoint.transform.position; 
            }
            // Only one PlayerMoveTo runs at a time; isPlayerMoving is cleared when a move ends, so
            // the leg after the foothold starts once the foothold move's time runs out.
            if(!isPlayerMoving)
            {
                StartCoroutine(this.PlayerMoveTo(player.GetTransform(), targetPos + new Vector3(-20,0.8f,44), 8f));
            }
            
            Vector3 offSet =   nextPoint.transform.position - player.GetTransform().position;
            // On arrival, isPlayerStop ends the running move and the next point becomes the
            // current one. The state returns to the prompt to enter the room.
            if (setNearDestination && distanceFromDest <= walkDis + 9)
            {
                currentState = DungeonRunnerState.PrepareIntoBattle;
                isPlayerMoving = false;
                isPlayerStop = true;
                currentPoint = nextPoint;
                if(onSetRoomIndex != null)
                {
                    onSetRoomIndex(currentPoint.id % 100);
                }
                player.PlayAnimator("idle");
                AudioManager.GetInstance().StopSound();

                ShowChickScreenTips(string.Empty);
            }
        }

        else if (currentState == DungeonRunnerState.PrepareIntoBattle)
        {
            if(this.setWalkUIActive != null)
            {
                setWalkUIActive(true);
            }
            if(isCouldClick)
            {
                TXTdungeonlevel_event dInfo = DungeonEventLevelReader.GetInstance().GetTable(
                    GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv, currentPoint.id);
                if (dInfo != null)
                {
                    if (dInfo.type == 0 || dInfo.type == 3)
                    {
                        ShowChickScreenTips (LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_21}"));
                    }
                    else
                    {
                        ShowChickScreenTips (LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_22}"));
                    }
                }
            }

            if (Input.GetMouseButtonUp(0)&& isCouldClick)
            {
                if (IsAllCharacterDead())//check is all character are dead status.
                {    
                    if (this.onPopAllDeadText != null)
                    {
                        this.onPopAllDeadText ();
                    }
                }
                else
                {
                    GoIntoDungeon(currentPoint);
                    // Cleared so the next walk click rolls and spawns the following room's enemy.
                    isAlreadyEnemySpwaned = false;
                }

            }
        }
        else if (currentState == DungeonRunnerState.RunningToEnd)
        {
            if (Vector3.Distance(player.GetTransform().position, endtf.position + new Vector3(-20,0.8f,44)) < 12)
            {
                currentState = DungeonRunnerState.SpiritUp;
                StartCoroutine(SpiritUpAnimation());
            }
            if (Vector3.Distance(player.GetTransform().position, endtf.position + new Vector3(-20,0.8f,44)) < 9)
            {
                AudioManager.GetInstance().StopSound();
            }
        }
    }

    //开始走路
    public void startWalking()
    {
        this.currentState = DungeonRunnerState.Running;
        SetWalking();
        this.setNearDestination = false;
        this.isReachFoothold = false;
    }
    private void SetWalking()
    {

        player.PlayAnimator ("move");

        if(setWalkUIActive != null)
        {
            setWalkUIActive(false);
        }
        // Loops the character's footstep sound read in SetCharacter; it is stopped on arrival or
        // near the exit.
        AudioManager.GetInstance().PlaySoundLoop("Audio/UISFX/"+characterWalkSound);

    }
    /// <summary>
    /// Marks the enemies as spawned and fills the shared enemy list from dungeonRandseed. With
    /// level state 1 it always rolls for nextPoint. Otherwise it rolls for currentPoint, keeping a
    /// saved non-empty list. Type 1 rooms return before the list is touched.
    /// </summary>
    private void GetEnemiesData()
    {     
        this.isAlreadyEnemySpwaned = true;
        UnityEngine.Debug.LogError ("zzzzzzzzzzzzzzzzzzzzz" + GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonRandseed);
        if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelState == 1)
        {
            UnityEngine.Debug.LogError ("*******************nextPoint :" + nextPoint.id);

            TXTdungeonlevel_event dInfo = DungeonEventLevelReader.GetInstance().GetTable(
                GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv, nextPoint.id);
            if (dInfo.type == 1)
            {
                return;
            }
            List<PDungeonEnemy> dEnemies = DungeonEnemyUtil.RandomGenerateEnemiesInEvent(GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonRandseed, nextPoint.id);
            GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList = dEnemies;

            UnityEngine.Debug.Log ("complete*******************************************");


        }
        else
        {    
            UnityEngine.Debug.LogError ("*******************nextPoint :" + currentPoint.id);
            TXTdungeonlevel_event dInfo = DungeonEventLevelReader.GetInstance().GetTable(
                GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv, currentPoint.id);
            if (dInfo.type == 1)
            {
                return;
            }
            // A missing or empty saved list is rolled again from the seed.
            if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList == null || GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList.Count <= 0)
            {    
                List<PDungeonEnemy> dEnemies = DungeonEnemyUtil.RandomGenerateEnemiesInEvent(GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonRandseed, currentPoint.id);
                GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList = dEnemies;
                UnityEngine.Debug.Log("no dEnemies");
            }
            UnityEngine.Debug.Log ("playing*******************************************");
        }
    }
    /// <summary>
    /// Spawns the model for nextPoint from the list GetEnemiesData left. Like SetCharacter, it uses
    /// the first leader for types 0 and 3 and treviModel otherwise. Unlike SetCharacter, it does
    /// not roll an empty list.
    /// </summary>
    protected IEnumerator EnemySpawn()
    {
        UnityEngine.Debug.Log("currentPoint:" + currentPoint.id);
        CharacterType enemyType = CharacterType.None;
        TXTdungeonlevel_event dInfo = DungeonEventLevelReader.GetInstance().GetTable(
            GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv, nextPoint.id);
        if (dInfo.type == 0 || dInfo.type == 3)
        {
            if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList != null)
            {
                foreach (PDungeonEnemy one in GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList)
                {
                    Debug.Log(one.id);
                    if (one.leader)
                    {
                        Debug.Log("next:" + nextPoint.id);
                        int randomEnemy = one.id;
                        enemyType = (CharacterType)randomEnemy;
                        yield return StartCoroutine(CreateEnemyModel(nextPoint, enemyType));
                        break;
                    }
                }
            }
            else
            {
                Debug.Log("地下城敌方整容为空！");
            }
        }
        else
        {
            Debug.Log("泉水*************** !");
            enemyType = CharacterType.None;
            yield return StartCoroutine(CreateEnemyModel(nextPoint, enemyType));
        }
    }
    /// <summary>
    /// Returns true only if every character's hpPct is exactly 0; an empty character list also
    /// returns true.
    /// </summary>
    public bool IsAllCharacterDead()
    {
        bool isAllDead = true;

        foreach(var one in GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonCharacterList.Values())
        {
            if(one.hpPct != 0)
            {    
                isAllDead = false;
                break;
            }
            else
            {
                UnityEngine.Debug.LogError(one.id+" "+one.hpPct);
            }
        }
        return isAllDead;
    }   

    /// <summary>
    /// The parameter hides the field of the same name. The helpers below read the field, and Update
    /// passes the field, so both refer to the same point.
    /// </summary>
    private void GoIntoDungeon(WayPointScript currentPoint)
    {
        isCouldClick = true;
        TXTdungeonlevel_event dInfo = DungeonEventLevelReader.GetInstance().GetTable(
            GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv, currentPoint.id);
        if (dInfo.type == 0 || dInfo.type == 3)
        {
            UnityEngine.Debug.LogError("goto formation");
            GoToDungeonFormation();
        }
        else
        {
            UnityEngine.Debug.LogError("goto trevi");
            GotoDungeonTrevi();
        }
        // The chest loaded by PlayOpenChestAnimation is released once the player moves into the
        // room.
        if(chestObj != null)
        {
            ResourcesLoad.UnloadAsset(chestObj);
        }
    }
    private void GoToDungeonFormation()
    {
        BattleOriginalInfo.GetInstance().LevelID = currentPoint.id;
        if (onSetFormation != null)
        {
            onSetFormation();
        }
    }
    private void GotoDungeonTrevi()
    {
        BattleOriginalInfo.GetInstance().LevelID = currentPoint.id;
       if(onGotoTrevi!= null)
        {
            onGotoTrevi();
        }
    }
    private void ShowChickScreenTips(string str = "")
    {
        if (this.onShowBottomTips != null)
        {
            this.onShowBottomTips (str);
        }
    }
    private void HideChickScreenTips()
    {
        if(onHideBottomTips != null)
        {
            onHideBottomTips();
        }
    }


    /// <summary>
    /// Lerps obj from its start to pos until isPlayerStop is set, obj is destroyed, or the time
    /// runs out. The time is runTime scaled by CalculatorSpeed; for example, 8 × 0.65 gives 5.2 s.
    /// isPlayerMoving is cleared on every exit from the loop.
    /// </summary>
    private IEnumerator PlayerMoveTo(Transform obj,Vector3 pos,float runTime)
    {
        this.isPlayerStop = false;
        isPlayerMoving = true;
        if (obj != null)
        {
            float t = Time.time;
            Vector3 initPos = obj.position;
            runTime = CalculatorSpeed(initPos,pos) * runTime;
            while (!isPlayerStop)
            {
                if (obj == null)
                {
                    break;
                }
                float diff = Time.time - t;
                obj.position = Vector3.Lerp(initPos, pos, (diff) / runTime);
                if (diff > runTime)
                {
                    break;
                }
                yield return 0;
            }
        }
        isPlayerMoving = false;
    }
    /// <summary>
    /// Uses z distance over 3.5: below 1 returns 0.5, above 1.3 returns 0.65, otherwise the ratio
    /// itself. For example, dz 2 gives 0.5, dz 4 gives about 1.14, and dz 82 gives 0.65.
    /// </summary>
    public float CalculatorSpeed(Vector3 initPos, Vector3 targetPos)
    {
        float speed = 3.5f;
        if ((Mathf.Abs(targetPos.z - initPos.z) / speed) < 1) {
            return 0.5f;
        } else if ((Mathf.Abs (targetPos.z - initPos.z) / speed) > 1.3f) {
            return 0.65f;
        } else {
            return Mathf.Abs (targetPos.z - initPos.z) / speed;
        }
    }

    public void HideTrevi()
    {
        enemyObj.SetActive(false);
    }
    public void tryAutoWalk()
    {
        this.StartCoroutine(AutoWalk());
    }
    /// <summary>
    /// Chooses nextPoint only when the point has exactly one successor; with none it runs IsOver
    /// and stops. Enemy data and model are made before walking if not done for this leg.
    /// </summary>
    private IEnumerator AutoWalk()
    {
        if (currentPoint.wPointList.Length > 0)
        {
            if (currentPoint.wPointList.Length <= 1)
            {
                nextPoint = currentPoint.wPointList [0];
            }
        }
        else
        {
            IsOver();
            yield break;
        }
        currentState = DungeonRunnerState.Running;
        if (!isAlreadyEnemySpwaned)
        {
            GetEnemiesData();
            yield return StartCoroutine(EnemySpawn());
        }
        if (nextPoint != null)
        { 
            startWalking ();
        }
    }

    /// <summary>
    /// The dungeon is over when the saved room is cleared (state 1) and is the level's last room
    /// id. Then the state becomes WaitToEnd, the player turns to the exit and clicks are blocked.
    /// </summary>
    private void IsOver()
    {
        if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelState == 1 
            && GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelId == GameData.GetInstance().GetDungeonActivityCurrentLevelLastRoomId())
        {
            this.isDungeonOver = true;
            currentState = DungeonRunnerState.WaitToEnd;
            player.GetTransform().LookAt(endtf.transform.position + new Vector3(-20,0.8f,44));
            isCouldClick = false;
        }
        else
        {
            this.isDungeonOver = false;
        }

        if (!isDungeonOver)
        {
            return;
        }
        else if (onPopOverTips != null)
        {
            onPopOverTips();
            isDungeonOverTrigger = true;
        }
    }

    /// <summary>
    /// A fully dead party or an unfinished dungeon plays the reset animation. A finished dungeon
    /// instead walks the player to the exit with the camera detached, and Update's RunningToEnd
    /// branch takes over.
    /// </summary>
    public void ResetAnimation()
    {
        if (IsAllCharacterDead())
        {
            currentState = DungeonRunnerState.SpiritUp;
            StartCoroutine(SpiritUpAnimation());
        }
        else if (isDungeonOver)
        {
            currentState = DungeonRunnerState.RunningToEnd;
            SetWalking();
            UnityEngine.Camera.main.transform.parent = blockParentTF;
            StartCoroutine(PlayerMoveTo(player.GetTransform(), endtf.position + new Vector3(-20,0.8f,44), 8f));
            HideChickScreenTips();
        }
        else
        {
            currentState = DungeonRunnerState.SpiritUp;
            StartCoroutine(SpiritUpAnimation());
        }
    }
    /// <summary>
    /// Waits one frame before enabling clicks, so the Update running in the current frame still
    /// sees clicks blocked.
    /// </summary>
    public void ResetCouldClick()
    {
        StartCoroutine(ResetCouldClickDelay());
    }
    private IEnumerator ResetCouldClickDelay()
    {
        yield return 0;
        this.isCouldClick = true;
    }
    private IEnumerator SpiritUpAnimation()
    {
        yield return 0;
        StartCoroutine(ResetUIShowAnimation());
    }
    /// <summary>
    /// Clears the spawn flag, removes the enemy and gravestone, and sets StartReset so Update takes
    /// no branch. It then raises the fade mask and waits 1.3 s before calling
    /// onSendClearDungeonFormation.
    /// </summary>
    private IEnumerator ResetUIShowAnimation()
    {
        this.isAlreadyEnemySpwaned = false;
        if (enemyObj != null)
        {
            Destroy(enemyObj);
        }
        if (graveObj != null)
        {
            Destroy(graveObj);
        }
        this.currentState = DungeonRunnerState.StartReset;
        if (this.onFadeMask != null)
        {
            this.onFadeMask (true);
        }
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.8f);
        if (this.onSendClearDungeonFormation != null)
        {
            onSendClearDungeonFormation ();
        }
        yield return 0;
    }


    /// <summary>
    /// Escape on the popup forwards to onEscDungeon; when the popup object is destroyed, LegendRoot
    /// moves to the dungeon activity.
    /// </summary>
    public void PopLogicStartDungeon()
    {
        LogicUIDungeonStart dungeonStart = new LogicUIDungeonStart (2);
        dungeonStart.escEvent = () => 
        {
            if (onEscDungeon != null)
            {
                onEscDungeon();
            }
        };
        dungeonStart.onObjDestroy = () =>
        {
           
            LegendRoot.GetInstance().GotoDungeonActivity();
        };
        LegendRoot.GetInstance().ActiveObj(dungeonStart);
    }


    /// <summary>
    /// Per-type local positions for the digong_fengying effect; a type with no case leaves the
    /// effect where it was created.
    /// </summary>
    private void SetDoorEffectObjPosition(BlockType blockType, Transform doorEffectTransform)
    {
        switch (blockType)
        {
            case BlockType.Block1_1:
                doorEffectTransform.localPosition = new Vector3(-20.51f,4.07f,66.95f);
                break;
            case BlockType.Block1_2:
                doorEffectTransform.localPosition = new Vector3(-20.49f,4.15f,67.79f);
                break;
            case BlockType.Block1_3:
                doorEffectTransform.localPosition = new Vector3(-20.81f,4.20f,68.38f);
                break;
            case BlockType.Block2_1:
                doorEffectTransform.localPosition = new Vector3(-20.86f,4.34f,66.0f);
                break;
            case BlockType.Block2_2:
                doorEffectTransform.localPosition = new Vector3(-20.38f,4.47f,66.20f);
                break;
            case BlockType.Block2_3:
                doorEffectTransform.localPosition = new Vector3(-20f,4.42f,66.0f);
                break;
            case BlockType.Block3_1:
                doorEffectTransform.localPosition = new Vector3(-20.42f,4.14f,66.0f);
                break;
            case BlockType.Block3_2:
                doorEffectTransform.localPosition = new Vector3(-20.80f,3.67f,66.0f);
                break;
            case BlockType.Block3_3:
                doorEffectTransform.localPosition = new Vector3(-21f,3.42f,71.90f);
                break;
        }
    }
}
