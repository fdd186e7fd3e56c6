/*
 * Runs the dungeon map scene as a state machine over way points. Start builds the dungeon
 * instance, picks the start point from the saved dungeon progress, and starts StartSpawn, which
 * creates the player and any enemy or trevi model, places the camera and sets the first state.
 * Update then acts on currentState: it waits for a click or branch choice, walks the player's
 * NavMeshAgent to the next point, and routes to formation, trevi or chest screens through the
 * public delegate fields. It reads and writes the dungeon fields in GameData (level id, level
 * state, chest flag, enemy list) and writes BattleOriginalInfo for the screens it opens.
 * ResetAnimation and PopLogicStartDungeon run the reset sequence, which ends by repeating the
 * Start setup.
 */
using UnityEngine;
using System.Collections;
using legend;
using legend.battle.logic;
using System.Collections.Generic;
using g.utils;
using g.save;
using com.tellaren.legend.net.protocol;
using g.txt;
using static g.txt.TXTFactory;
using DG.Tweening;
using Libra.Unity;
using SimpleFramework;

/// <summary>
/// Needs wpList, endTF and tipParent assigned before Start runs, since Start and StartSpawn index
/// and read them directly.
/// </summary>
public class DungeonRunner : MonoBehaviour
{
    /// <summary>
    /// Footstep clip name taken from the character table in StartSpawn; SetWalking appends it to
    /// "Audio/UISFX/" and loops it.
    /// </summary>
    private string characterWalkSound;
    /// <summary>
    /// the parent of dynamic text
    /// </summary>
    public Transform tipParent;
    /// <summary>
    /// could or couldnot click the screen
    /// </summary>
    public bool isCouldClick;

    /// <summary>
    /// Invoked by GoToDungeonFormation after BattleOriginalInfo.LevelID has been set to the current
    /// point's id.
    /// </summary>
    public NoParamFunction onSetFormation;
    /// <summary>
    /// Last model placed by CreateEnemyModel, either an enemy character or the trevi prefab;
    /// StartSpawn turns it toward the gravestone, HideTrevi deactivates it and ResetUIShowAnimation
    /// destroys it.
    /// </summary>
    public GameObject enemyObj;
    /// <summary>
    /// Gravestone StartSpawn places over the player when every character's hp is 0;
    /// ResetUIShowAnimation destroys it.
    /// </summary>
    private GameObject graveObj;
    public NoParamFunction onGotoChest;
    public NoParamFunction onGotoTrevi;
    public OneStringParamFunction onShowBottomTips;
    public NoParamFunction onPopAllDeadText;
    public NoParamFunction onHideBottomTips;
    public NoParamFunction onEscDungeon;
    /// <summary>
    /// GetCurrentBattleIndex calls this without a null check, so it must be assigned before Start
    /// runs or a NullReferenceException is thrown.
    /// </summary>
    public IntBoolParamFunction onRefreshWalkUI;
    public NoParamFunction onPopOverTips;
    public NoParamFunction onGotoBattleScene;
    public NoParamFunction onSendClearDungeonFormation;
    /// <summary>
    /// Gets true when CreateArrow shows branch arrows and false from every DestroyArrow call.
    /// </summary>
    public OneBoolParamFunction onShowChooseRoadTip;
    /// <summary>
    /// Gets false before a reset sequence and true once the camera has moved back to the entrance;
    /// ResetUIShowAnimation calls it without a null check.
    /// </summary>
    public OneBoolParamFunction onFadeMask;
    /// <summary>
    /// Gets true while waiting at a point, unless a chest is being opened, and false while walking
    /// or opening a chest.
    /// </summary>
    public OneBoolParamFunction setWalkUIActive;
    /// <summary>
    /// Way points of the map. Code keeps wpList[p.index] == p: Update stores nextPoint.index as the
    /// current index and TryFindCurrentBattleIndex indexes wpList with each child's index.
    /// </summary>
    public WayPointScript[] wpList;
    /// <summary>
    /// Final destination the agent walks to in the RunningToEnd state; IsOver turns the player
    /// toward it.
    /// </summary>
    public Transform endTF;
    protected WayPointScript startPoint;

    /// <summary>
    /// Set true by PlayOpenChestAnimation after its 1.1 second wait.
    /// </summary>
    public bool isChestAnimationOver = false;
    /// <summary>
    /// Update returns at once until StartSpawn has finished placing the player and choosing the
    /// state.
    /// </summary>
    private bool startOver = false;
    /// <summary>
    /// the runner's current state
    /// </summary>
    protected DungeonRunnerState currentState;

    /// <summary>
    /// Re-created by StartSpawn; PopLogicStartDungeon destroys it before re-running the spawn.
    /// </summary>
    protected Actor3D player;
    protected NavMeshAgent playerNavMeshAgent;
    /// <summary>
    /// Point the player stands on; nextPoint is the branch chosen to walk to and becomes
    /// currentPoint on arrival.
    /// </summary>
    protected WayPointScript currentPoint;
    protected WayPointScript nextPoint;

    /// <summary>
    /// Number of non-trevi levels on the path from wpList[1] to currentPoint, counted by
    /// TryFindCurrentBattleIndex.
    /// </summary>
    public int currentBattleIndex;
    /// <summary>
    /// Stop flag for the recursive search; once true, every level of the recursion returns without
    /// undoing its count.
    /// </summary>
    public bool isGetCurrentBattleIndex = false;

    /// <summary>
    /// the instance of dungeon
    /// </summary>
    protected DungeonInstance dgInstance;
    /// <summary>
    /// enemys in dungeon
    /// </summary>
    protected Actor3D[] enemyList;

    /// <summary>
    /// the near position nest dealdest
    /// </summary>
    protected Vector3 posNearDest;
    /// <summary>
    /// set if get neardest position
    /// </summary>
    protected bool setNearDestination = false;
    /// <summary>
    /// distance between dest and selfpos
    /// </summary>
    protected float distanceFromDest = 1000;

    /// <summary>
    /// Set once the player is within 1.5 units of the current point's foothold, so later frames
    /// steer to nextPoint instead; cleared by startWalking.
    /// </summary>
    private bool isReachFoothold = false;

    private bool isWaitToBattle = false;

    /// <summary>
    /// chest
    /// </summary>
    protected GameObject chestObj;
    /// <summary>
    /// assetBundle path
    /// </summary>
    private string frPlayerName;
    /// <summary>
    /// assetBundle path
    /// </summary>
    private string frEnemyName;

    /// <summary>
    /// Guards GetEnemiesData and EnemySpawn so they run once per leg; cleared after GoIntoDungeon
    /// and in ResetUIShowAnimation.
    /// </summary>
    private bool isAlreadyEnemySpwaned = false;
    /// <summary>
    /// Parsed from the saved "IsShowDungeonOver" value; false when nothing is saved.
    /// </summary>
    private bool isDungeonOver = false;
    /// <summary>
    /// Canvas scale factor computed by CreateCrossRoadTips to turn screen pixels into anchored
    /// positions.
    /// </summary>
    private float scaleValue;

    #region spell effect
    /// <summary>
    /// Two slots each; slot i holds the floor marker and tip for currentPoint.wPointList[i], so the
    /// index ClickChooseNextPointIndex returns selects the branch directly.
    /// </summary>
    private GameObject[] arrows = new GameObject[2];
    private GameObject[] arrowTips = new GameObject[2];
    /// <summary>
    /// Makes the end-effect swap in RunningToEnd start only once.
    /// </summary>
    private bool isAlreadyChangeEndEffect = false;
    private GameObject originalEndEffect;
    private GameObject newEndEffect;
    private GameObject spiritUpEffect;
    private GameObject characterAppear;
    private GameObject magicMatrix;
    /// <summary>
    /// Prefab names appended to ConstantData.VfxFolder in Start, which creates each effect once.
    /// </summary>
    private string originalEndEffectName = "Level_DiGong_1";
    private string newEndEffectName = "Level_DiGong_2";
    private string spiritEffectName = "Level_DiGong_MuBei";
    private string characterAppearName = "dungeon_resetAppear";
    private string magicMatrixName = "DiGong_ZhenFa";
    #endregion
    /// <summary>
    /// Set by ResetAnimation so the next StartSpawn fades the mask back in; StartSpawn clears it
    /// when done.
    /// </summary>
    private bool isReseting;
    /// <summary>
    /// While true, Update leaves the walk UI hidden; set at the start of OpenDungeonChest.
    /// </summary>
    public bool isOpenChest;

    /// <summary>
    /// Set after onPopOverTips has been invoked by IsOver.
    /// </summary>
    public bool isDungeonOverTrigger;
    #region public functions
    /// <summary>
    /// init and create the dungeon instance
    /// </summary>
    void Start()
    {
        // Resets the click and effect flags each time the component starts.
        isOpenChest = false;
        isReseting = false;
        isCouldClick = true;
        isAlreadyChangeEndEffect = false;

        // The five effect objects are created once here and reused; the new end effect, the spirit
        // effect and the appear effect start hidden.
        originalEndEffect = Util3D.CreatePrefabGameObject(ConstantData.VfxFolder + originalEndEffectName,string.Empty);
        newEndEffect = Util3D.CreatePrefabGameObject(ConstantData.VfxFolder + newEndEffectName, string.Empty);
        spiritUpEffect = Util3D.CreatePrefabGameObject(ConstantData.VfxFolder + spiritEffectName, string.Empty);
        characterAppear = Util3D.CreatePrefabGameObject(ConstantData.VfxFolder + characterAppearName, string.Empty);
        magicMatrix = Util3D.CreatePrefabGameObject(ConstantData.VfxFolder + magicMatrixName, string.Empty);


        newEndEffect.SetActive(false);
        spiritUpEffect.SetActive(false);
        characterAppear.SetActive(false);

        //init the dungeon instance
        dgInstance = GameApp.GetInstance().CreateDungeonInstance();
        // Way point count must be set before SetCurrentPointIndex and before enemyList is sized in
        // StartSpawn.
        dgInstance.wayPointCount = wpList.Length;

        // Chooses the start index from saved progress; startPoint below depends on it.
        SetCurrentPointIndex();

        //set current start position
        startPoint = wpList[dgInstance.currentPointIndex];
        currentPoint = startPoint;
        // Needs currentPoint set, since it reads its sceneType and id.
        GetCurrentBattleIndex();

        StartCoroutine(StartSpawn());
    }

    private IEnumerator StartSpawn()
    {
        // Waits one frame before any model is created.
        yield return 0;

        dgInstance.PlayerSpawn();
        characterWalkSound = CharacterReader.GetInstance().GetTable((int)dgInstance.playerType).footstep;
        //set initial point the last start point of last battle
        characterAppear.transform.position = startPoint.transform.position + new Vector3(0, 2.5f,0);
        characterAppear.SetActive(false);
        characterAppear.SetActive(true);

        // Without packaging the character is created at once; with packaging an empty Actor3D is
        // filled by the factory coroutine, which this coroutine waits on.
        if (!AppConst.UsePackaging)
        {
            player = CharacterFactory3D.GetInstance().CreateCharacter(dgInstance.playerType, 0);
        }
        else {
            player = new Actor3D();
            frPlayerName = ("Resources/Char/" + ((int)dgInstance.playerType).ToString());
            yield return StartCoroutine(CharacterFactory3D.GetInstance().CreateCharacter(dgInstance.playerType, player));
        }

        // The player stands on the point itself when the level state is 1, the chest is open, or
        // this is the entrance, and at least one character is alive; otherwise an enemy or trevi
        // stands on the point and the player waits beside it.
        if ((GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState==1||GameData.GetInstance().Player.playerFight.dungeon.chestIsOpen||startPoint.index==0) && !IsAllCharacterDead())
        {
            player.SetPosition(startPoint.transform.position);
            // With no outgoing branch the player faces the end transform, otherwise the first
            // branch.
            if (startPoint.wPointList.Length <= 0)
            {
                player.GetTransform().LookAt(endTF.transform.position);
            }
            else
            {
                player.GetTransform().LookAt(startPoint.wPointList[0].transform.position);
            }
        }
        else
        {
            // When every character is dead, the start point moves to the way point matching the
            // saved level id; if several match, the last one wins.
            if (IsAllCharacterDead())
            {
                for (int i = 0; i < wpList.Length; i++)
                {
                    if (wpList[i].id == GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelId)
                    {
                        dgInstance.currentPointIndex = i;
                    }
                }
                startPoint = wpList[dgInstance.currentPointIndex];
            }
            // Places the player 3.6 units back along lastDirection: 0 gives +x, 1 gives -z, 2
            // gives -x, 3 gives +z; any other value leaves no offset.
            Vector3 deltaV3 = new Vector3(0, 0, 0);
            switch (startPoint.lastDirection)
            {
                case 0:
                    deltaV3 = new Vector3(3.6f, 0, 0);
                    break;
                case 1:
                    deltaV3 = new Vector3(0, 0, -3.6f);
                    break;
                case 2:
                    deltaV3 = new Vector3(-3.6f, 0, 0);
                    break;
                case 3:
                    deltaV3 = new Vector3(0, 0, 3.6f);
                    break;
            }
            TXTdungeonlevel curPoint = DungeonLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeon.dungeonLv, startPoint.id);
            CharacterType enemyType;
            // Types 0 and 3 show the leader from the saved enemy list; every other type shows the
            // trevi model via CharacterType.None.
            if ((curPoint.type == 0) || (curPoint.type == 3))
            {
                if (GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList != null)
                {
                    // Only the first leader in the list gets a model, because the loop breaks
                    // after it.
                    foreach (PDungeonEnemy one in GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList)
                    {
                        Debug.Log(one.id);
                        if (one.leader)
                        {
                            Debug.Log("next:" + startPoint.id);
                            enemyType = (CharacterType)one.id;
                            yield return StartCoroutine(CreateEnemyModel(startPoint, enemyType));
                            break;
                        }
                    }
                }
                else
                {
                    Debug.LogError("地下城敌方阵容为空！");
                }
            }
            else
            {
                Debug.Log("泉水*************** !");
                enemyType = CharacterType.None;
                yield return StartCoroutine(CreateEnemyModel(startPoint, enemyType));
            }
            // Offset applied after the model exists, and the player turns to face the model on the
            // point.
            player.SetPosition(startPoint.transform.position + deltaV3);
            player.GetTransform().LookAt(startPoint.transform.position);
        }

        // The agent is added at runtime with fixed speed, turn rate and acceleration; Update
        // steers it with SetDestination every frame while walking.
        playerNavMeshAgent = player.GetTransform().gameObject.AddComponent<NavMeshAgent>();
        playerNavMeshAgent.speed = 6f;
        playerNavMeshAgent.angularSpeed = 500f;
        playerNavMeshAgent.acceleration = 100f;
        // One slot per way point.
        enemyList = new Actor3D[dgInstance.wayPointCount];
        // Level state 0 means the point's encounter is still pending, so the runner waits to enter
        // battle, except at the entrance (index 0), where it waits for a branch choice.
        if (GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState==0)
        {
            currentState = DungeonRunnerState.PrepareIntoBattle;
            if (currentPoint.index == 0)
            {
                currentState = DungeonRunnerState.WaitingforNextChoice;
            }
        }
        else
        {
            currentState = DungeonRunnerState.WaitingforNextChoice;
        }
        // Vector3.zero marks the offset as not yet captured. Example: wpList[0] at (10,0,0) and
        // camera at (10,12,-8) give offset (0,-12,8), so the camera is kept at player + (0,12,-8).
        if (dgInstance.cameraPositionOffset == Vector3.zero)
        {
            dgInstance.cameraPositionOffset = wpList[0].transform.position - Camera.main.transform.position;
        }
        Camera.main.transform.position = player.GetTransform().position - dgInstance.cameraPositionOffset;
        // Only true when ResetAnimation started this spawn; the mask faded out during reset is
        // faded back in.
        if (isReseting&&onFadeMask!=null)
        {
            onFadeMask.Invoke(true);
        }
        // A chest already open in the save replays the chest sequence, and map clicks stay
        // blocked.
        if (GameData.GetInstance().Player.playerFight.dungeon.chestIsOpen)
        {
            StartCoroutine(OpenDungeonChest());
            isCouldClick = false;
        }
        // Level state 1 shows branch arrows when the point has more than one branch; CreateArrow
        // also sets WaitingforNextChoice.
        if (GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState == 1)
        {
            CreateArrow();
        }
        
        // enemyObj was set by the else branch above, which is always taken when every character is
        // dead; the state is forced to PrepareIntoBattle so a click shows the all-dead message.
        if (IsAllCharacterDead())
        {
            GameObject gravestone = Util3D.CreatePrefabGameObject("UI/Dungeon/mubei",string.Empty);
            graveObj = gravestone;
            gravestone.transform.position = player.GetTransform().position + new Vector3(0, 1.1f, 0);
            enemyObj.transform.LookAt(graveObj.transform);
            player.GetObject().SetActive(false);
            currentState = DungeonRunnerState.PrepareIntoBattle;
        }

        // A cleared point with no outgoing branch means the end of the dungeon.
        if (currentPoint.wPointList.Length <= 0 && GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState == 1)
        {
            IsOver();
        }
        // Update starts acting only from here on.
        startOver = true;
        isReseting = false;

    }

    public IEnumerator IntoBattleSceneCameraEffect()
    {
        // Delays the callback by one frame.
        yield return 0;
        if (onGotoBattleScene != null)
        {
            onGotoBattleScene.Invoke();
        }
    }

    public void IntoBattleCameraEffect()
    {
        // The coroutine is owned by LegendRoot's behaviour, so it does not stop if this object is
        // disabled or destroyed.
        LegendRoot.GetInstance().StartCoroutine(IntoBattleSceneCameraEffect());
    }

  

    /// <summary>
    /// judge whether meet trevi
    /// </summary>
    /// <returns></returns>
    public bool MeetTrevi()
    {
        // Only meaningful while waiting to enter a point; type 2 marks a trevi point, and
        // MeetEnemy returns true for every other type, so in this state exactly one of the two is
        // true.
        if (currentState == DungeonRunnerState.PrepareIntoBattle)
        {
            TXTdungeonlevel curPoint = DungeonLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeon.dungeonLv, currentPoint.id);

            if (curPoint.type == 2)
            {
                return true;
            }
        }
        return false;
    }

    public bool MeetEnemy()
    {
        if (currentState == DungeonRunnerState.PrepareIntoBattle)
        {
            TXTdungeonlevel curPoint = DungeonLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeon.dungeonLv, currentPoint.id);
            if (curPoint.type != 2)
            {
                return true;
            }
        }
        return false;
    }

    public void RefreshPlayer()
    {
    }
    #endregion



    #region private functions
    private void SetCurrentPointIndex()
    {
        // Away from the first level, the index is found by matching the saved level id against
        // wpList; if nothing matches, the index keeps the value the new dungeon instance gave it.
        TXTdungeonlevel firstTable = DungeonLevelReader.GetInstance().GetFirstTable();
        if (GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelId != firstTable.id)
        {
            for (int i = 0; i < wpList.Length; i++)
            {
                if (wpList[i].id == GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelId)
                {
                    if (wpList[i].wPointList.Length == 0)
                    {
                        dgInstance.currentPointIndex = i;
                    }
                    else
                    {
                        dgInstance.currentPointIndex = i;
                    }
                    Debug.Log("id:" + wpList[i].id);
                    Debug.Log("dungeon state:" + GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState);
                }
            }
            
        }
        else
        {
            // At the first level, an unstarted level with a closed chest starts at the entrance
            // (index 0), otherwise at index 1.
            if (GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState == 0 && !GameData.GetInstance().Player.playerFight.dungeon.chestIsOpen)
            {
                dgInstance.currentPointIndex = 0;
            }
            else
            {
                dgInstance.currentPointIndex = 1;
            }    
        }
    }

    /// <summary>
    /// spawn the enemy character by dungeonInstance
    /// </summary>
    protected IEnumerator EnemySpawn()
    {
        Debug.Log("currentPoint:" + currentPoint.id);
        CharacterType enemyType = CharacterType.None;
        // Reads the type of the point being walked to; GetEnemiesData must already have filled
        // dungeonEnemyList for nextPoint.
        TXTdungeonlevel nextLevel = DungeonLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeon.dungeonLv, nextPoint.id);
        if ((nextLevel.type == 0) || (nextLevel.type == 3))
        {
            if (GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList != null)
            {
                foreach (PDungeonEnemy one in GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList)
                {
                    Debug.Log(one.id);
                    if (one.leader)
                    {
                        Debug.Log("next:" + nextPoint.id);
                        enemyType = (CharacterType)one.id;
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

    protected IEnumerator CreateEnemyModel(WayPointScript pt,CharacterType cType) 
    {
        // A real character type makes an enemy model facing the player, so player must already
        // exist; CharacterType.None places the trevi prefab 1 unit above the point.
        if (cType != CharacterType.None)
        {
            Actor3D enemyModel;
            if (!AppConst.UsePackaging)
            {
                enemyModel = CharacterFactory3D.GetInstance().CreateCharacter(cType, 0);
            }
            else
            {
                enemyModel = new Actor3D();
                frEnemyName = ("Resources/Char/" + ((int)cType).ToString());
                yield return StartCoroutine(CharacterFactory3D.GetInstance().CreateCharacter(cType, enemyModel));
            }

            enemyModel.SetPosition(pt.transform.position);
            enemyModel.GetTransform().LookAt(player.GetTransform());
            enemyObj = enemyModel.GetObject();
        }
        else
        {
            GameObject obj = Util3D.CreatePrefabGameObject("UI/Dungeon/treviModel", string.Empty);
            obj.transform.position = pt.transform.position+new Vector3(0, 1, 0);
            enemyObj = obj;
        }
    }

    public void ResetCouldClick()
    {
        // isCouldClick becomes true one frame later, so Input.GetMouseButtonUp in the current
        // frame is still ignored.
        StartCoroutine(ResetCouldClickDelay());
    }
    private IEnumerator ResetCouldClickDelay()
    {
        yield return 0;
        isCouldClick = true;
    }

    private void Update()
    {
        // Nothing runs until StartSpawn has finished.
        if (startOver == false) return;
        if (currentState == DungeonRunnerState.WaitToEnd)
        {
            // Repeats the end tip every frame while waiting for the end.
            ShowChickScreenTips(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_10}"));
        }
        if (currentState == DungeonRunnerState.WaitingforNextChoice)
        {
            // The choose-a-road tip is hidden only when there are two or more branches, where the
            // arrows are shown instead.
            if (currentPoint.wPointList.Length <= 1)
            {
                ShowChickScreenTips(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_3}"));
            }
            else
            {
                HideChickScreenTips();
            }
            if (setWalkUIActive != null&&!isOpenChest)
            {
                setWalkUIActive.Invoke(true);
            }
            //上一个点拿到宝箱，还未生成新层的
            if (isCouldClick && Input.GetMouseButtonUp(0))
            {
               
                // Branches are only chosen when the level is no longer in state 0, or at the first
                // level.
                if (GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState != 0 || GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelId == DungeonLevelReader.GetInstance().GetFirstTable().id)
                {
                    // With two or more branches the click must hit an arrow (-1 aborts this
                    // frame); with one branch it is taken; with none nothing happens.
                    if (currentPoint.wPointList.Length >= 2)
                    {
                        int result = ClickChooseNextPointIndex();
                        if (result < 0)
                            return;
                        nextPoint = currentPoint.wPointList[result];
                    }
                    else if(currentPoint.wPointList.Length>0)
                    {
                        nextPoint = currentPoint.wPointList[0];
                    }
                    else
                    {
                        return;
                    }
                   
                    // Enemies for the next point are generated and spawned once per leg.
                    if (isAlreadyEnemySpwaned == false)
                    {
                        GetEnemiesData();
                        StartCoroutine(EnemySpawn());
                    }
                }
                //last one isn't finish
                if (currentPoint.id == GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelId || currentPoint.index == 0)
                {
                    if (GameData.GetInstance().Player.playerFight.dungeon.chestIsOpen == false || currentPoint.index == 0)
                    {
                        //already did not get chest 
                        if (GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState == 1 || currentPoint.index == 0)
                        {
                            if (nextPoint != null)
                            {
                                startWalking();
                            }
                        }
                        else
                        {
                            Debug.LogError("wrong logic path!!!!!!!!!!!!!!!");
                        }
                    }
                    else
                    {
                        StartCoroutine(OpenDungeonChest());
                    }
                }
                else
                {
                    Debug.LogError("wrong logic path!!!!!!!!!!!!!!!");
                }
            }
        }
        else if (currentState == DungeonRunnerState.Running)
        {
            HideChickScreenTips();
            float distanceFromNear = 0;
            // Arrival detection, traced: the first frame within 4 units stores the position and
            // that distance (say 3.8). Later frames measure how far the player moved from it, and
            // arrival is when 3.8 <= moved + 3.6, i.e. after 0.2 units. If captured at 3.5,
            // arrival is immediate, since 3.5 <= 0 + 3.6.
            if (setNearDestination == false)
            {
                distanceFromDest = Vector3.Distance(player.GetTransform().position, nextPoint.transform.position);
                if (distanceFromDest < 4f)
                {
                    posNearDest = player.GetTransform().position;
                    setNearDestination = true;
                }
            }
            else
            {
                distanceFromNear = Vector3.Distance(player.GetTransform().position, posNearDest);
            }
            // A foothold is an intermediate stop used only for the branch whose id matches
            // foothold_nextPoint_Id; the agent heads there until within 1.5 units, then to
            // nextPoint.
            if (currentPoint.foothold != null && currentPoint.foothold_nextPoint_Id == nextPoint.id && isReachFoothold == false)
            {
                if (Vector3.Distance(player.GetTransform().position, currentPoint.foothold.position) < 1.5f) {
                    isReachFoothold = true;
                }

                 playerNavMeshAgent.SetDestination(currentPoint.foothold.position);
            }
            else
            {
             playerNavMeshAgent.SetDestination(nextPoint.transform.position);
            }
            Vector3 direction = nextPoint.transform.position - player.GetTransform().position;
            if (setNearDestination == true && distanceFromDest <= distanceFromNear + 3.6f)
            {
                // Setting the destination to the player's own position stops the agent before the
                // state switches.
                playerNavMeshAgent.SetDestination(player.GetTransform().position);
                currentState = DungeonRunnerState.PrepareIntoBattle;
                // The arrival point becomes current, so the battle count, idle animation and
                // stopped footstep loop all follow from here; the empty string clears the bottom
                // tip.
                dgInstance.currentPointIndex = nextPoint.index;
                currentPoint = nextPoint;
                GetCurrentBattleIndex();
                player.PlayAnimator("idle");
                AudioManager.GetInstance().StopSound();
                ShowChickScreenTips(string.Empty);
            }
        }
        else if (currentState == DungeonRunnerState.PrepareIntoBattle)
        {
            if (setWalkUIActive != null && !isOpenChest)
            {
                setWalkUIActive.Invoke(true);
            }
            if (isCouldClick)
            {
                TXTdungeonlevel curPoint = DungeonLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeon.dungeonLv, currentPoint.id);
                if (curPoint != null)
                {
                    // Types 0 and 3 get the battle tip, every other type the trevi tip.
                    if ((curPoint.type == 0) || (curPoint.type == 3))
                    {
                        ShowChickScreenTips(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_21}"));
                    }
                    else
                    {
                        ShowChickScreenTips(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_22}"));
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    // A click with someone alive enters the point and allows the next leg to spawn
                    // enemies again; with everyone dead only the all-dead message is shown.
                    if (!IsAllCharacterDead())
                    {
                        GoIntoDungeon(currentPoint);
                        isAlreadyEnemySpwaned = false;
                    }
                    else if(onPopAllDeadText != null)
                    {
                        onPopAllDeadText.Invoke();
                    }
                }
            }
        }
        else if (currentState == DungeonRunnerState.RunningToEnd)
        {
            // Within 12 units of the end, the end effect swap starts once; within 0.1 units the
            // footstep loop stops.
            if (Vector3.Distance(player.GetTransform().position, endTF.position) < 12 && isAlreadyChangeEndEffect == false)
            {
                isAlreadyChangeEndEffect = true;
                StartCoroutine(ChangeEndEffectAlpha());
            }
            if (Vector3.Distance(player.GetTransform().position, endTF.position) < 0.1f)
            {
                AudioManager.GetInstance().StopSound();
            }
        }
        // The camera follows the player by the fixed offset except during StartReset, when
        // ResetUIShowAnimation places it at the entrance.
        if (currentState != DungeonRunnerState.StartReset)
        {
            Camera.main.transform.position = player.GetTransform().position - dgInstance.cameraPositionOffset;
        }
    }

    /// <summary>
    /// Passing nothing or an empty string still invokes the callback, which Update uses to clear
    /// the tip on arrival.
    /// </summary>
    private void ShowChickScreenTips(string str = "")
    {
        if (onShowBottomTips != null)
        {
            onShowBottomTips.Invoke(str);
        }
    }

    /// <summary>
    /// 全部角色血量为0返回true，否则返回false
    /// </summary>
    /// <returns></returns>
    public bool IsAllCharacterDead()
    {
        // True only if every character's hpPct is exactly 0; an empty character list also gives
        // true. Each dead character is logged until a living one is found.
        bool allDead = true;
        foreach (PDungeonCharacter pdc in GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList.Values())
        {
            if (pdc.hpPct != 0)
            {
                allDead = false;
                break;
            }
            Debug.LogError(pdc.id+" "+pdc.hpPct);
        }
        return allDead;
    }

   
    private void HideChickScreenTips()
    {
        if (onHideBottomTips != null)
        {
            onHideBottomTips.Invoke();
        }
    }

    public void startWalking()
    {
        // Sets Running first so Update's walking branch takes over next frame; clearing both flags
        // restarts arrival and foothold detection for this leg.
        currentState = DungeonRunnerState.Running;
        Debug.LogError("startWalking");
        SetWalking();
        DestroyArrow();
        setNearDestination = false;
        isReachFoothold = false;
    }

    private void SetWalking()
    {
        // Plays the move animation, hides the walk UI and starts the looping footstep sound.
        player.PlayAnimator("move");
        if (setWalkUIActive != null)
        {
            setWalkUIActive.Invoke(false);
        }
        AudioManager.GetInstance().PlaySoundLoop("Audio/UISFX/" + characterWalkSound);
    }

    public void HideTrevi()
    {
        // enemyObj must exist, or this throws.
        enemyObj.SetActive(false);
    }

    public void tryAutoWalk()
    {
        StartCoroutine(AutoWalk());
    }

    private IEnumerator AutoWalk()
    {

        // No branch ends the dungeon; one branch walks on automatically; more than one shows
        // arrows and waits for the player's choice.
        if (currentPoint.wPointList.Length > 0)
        {
            if (currentPoint.wPointList.Length <= 1)
                nextPoint = currentPoint.wPointList[0];
            else
            {
                CreateArrow();
                yield break;
            }
        }
        else
        {
            IsOver();
            yield break;
        }
        // Set before enemies spawn so Update stops reading clicks while the spawn coroutine runs.
        currentState = DungeonRunnerState.Running;

        if (isAlreadyEnemySpwaned == false)
        {
            GetEnemiesData();
            yield return StartCoroutine(EnemySpawn());
        }
        if (nextPoint != null)
        {
            startWalking();
        }
    }

    private void IsOver()
    {
        // The saved flag is parsed with bool.Parse; an empty value means false, and any text other
        // than a boolean throws a FormatException.
        string showOverStr = SaveDataByKeyValue.GetStringWithPid("IsShowDungeonOver");
        isDungeonOver = false;
        if (showOverStr != string.Empty)
        {
            isDungeonOver = bool.Parse(showOverStr);
        }
        currentState = DungeonRunnerState.WaitToEnd;
        player.GetTransform().LookAt(endTF.transform.position);
        // Without the saved flag, the level-over popup runs first and the over tips appear when it
        // is destroyed; with it they appear at once. In both paths the trigger flag is only set if
        // onPopOverTips is assigned.
        if (isDungeonOver == false)
        {
            LogicDungeonLvOver logic = new LogicDungeonLvOver();
            logic.onObjDestroy = ()=>
            {
                if(onPopOverTips != null)
                {
                    GetCurrentBattleIndex();
                    onPopOverTips.Invoke();
                    isDungeonOverTrigger = true;
                }
            };
            LegendRoot.GetInstance().ActiveObj(logic);
        }
        else{
            if(onPopOverTips != null)
            {
                onPopOverTips.Invoke();
                isDungeonOverTrigger = true;
            }
        }
        // Clicks stay blocked from here until something calls ResetCouldClick.
        isCouldClick = false;
    }

    private void GoToDungeonFormation()
    {
        // LevelID is written before the callback so the formation handler can read it.
        BattleOriginalInfo.GetInstance().LevelID = currentPoint.id;
        if (onSetFormation != null)
        {
            onSetFormation.Invoke();
        }
    }

    private IEnumerator OpenDungeonChest()
    {
        // Timeline: 0.25 s, the chest animation (1.1 s wait), 0.25 s, then onGotoChest, about 1.6
        // s in total.
        isOpenChest = true;
        if (setWalkUIActive != null)
        {
            setWalkUIActive.Invoke(false);
        }
        yield return new WaitForSeconds(0.25f);
        yield return StartCoroutine(PlayOpenChestAnimation());
        yield return new WaitForSeconds(0.25f);
        BattleOriginalInfo.GetInstance().LevelID = currentPoint.id;
        if (onGotoChest != null)
        {
            onGotoChest.Invoke();
        }
    }

    private IEnumerator PlayOpenChestAnimation()
    {
        Debug.Log("chest= = == = = ");
        chestObj = ResourcesLoad.LoadAsset("Chest/baoxiang");
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME25");
        // The chest is placed 2 units toward the first branch: direction 0 is -x, 1 is +z, 2 is
        // +x, 3 is -z, each rotated to match; the last spawned chest is kept in chestObj.
        switch (currentPoint.nextDirection[0])
        {
            case 0:
                chestObj.transform.position = player.GetPosition() + new Vector3(-2, 0, 0);
                chestObj.transform.Rotate(new Vector3(0, 90, 0));
                break;
            case 1:
                chestObj.transform.position = player.GetPosition() + new Vector3(0, 0, 2);
                chestObj.transform.Rotate(new Vector3(0, 180, 0));
                break;
            case 2:
                chestObj.transform.position = player.GetPosition() + new Vector3(2, 0, 0);
                chestObj.transform.Rotate(new Vector3(0, -90, 0));
                break;
            case 3:
                chestObj.transform.position = player.GetPosition() + new Vector3(0, 0, -2);
                chestObj.transform.Rotate(new Vector3(0, 0, 0));
                break;
        }
        chestObj.GetComponent<Animator>().speed = 1.0f;
        yield return new WaitForSeconds(1.1f);
        isChestAnimationOver = true;
    }

    private void GotoDungeonTrevi()
    {
        BattleOriginalInfo.GetInstance().LevelID = currentPoint.id;

        if (onGotoTrevi != null)
        {
            onGotoTrevi.Invoke();
        }
    }

    private void GoIntoDungeon(WayPointScript currentPoint)
    {
        isCouldClick = true;
        TXTdungeonlevel curPoint = DungeonLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeon.dungeonLv, currentPoint.id);
        // Types 0 and 3 go to the formation screen, every other type to the trevi screen; any
        // chest model is unloaded afterwards.
        if (curPoint.type==0||curPoint.type == 3)
        {
            Debug.LogError("goto formation");
            GoToDungeonFormation();
        }
        else
        {
            Debug.LogError("goto trevi");
            GotoDungeonTrevi();
        }
        if (chestObj != null)
        {
            ResourcesLoad.UnloadAsset(chestObj);
        }
    }

    private void GetEnemiesData()
    {
        // Set before the early returns, so trevi points (type 1 here) also count as spawned for
        // this leg.
        isAlreadyEnemySpwaned = true;

        Debug.Log("*******************nextPoint :" + nextPoint.id);
        // At a cleared point or the entrance, enemies are generated for nextPoint from the saved
        // random seed; otherwise they are generated for currentPoint, and only when the saved list
        // is missing or empty.
        if (GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState == 1 || currentPoint.index == 0)
        {
            TXTdungeonlevel curPoint = DungeonLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeon.dungeonLv, nextPoint.id);
            if (curPoint.type == 1)
            {
                return;
            }
            List<PDungeonEnemy> dEnemies = DungeonEnemyUtil.RandomGenerateEnemies(GameData.GetInstance().Player.playerFight.dungeon.dungeonRandseed, nextPoint.id);
            GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList = dEnemies;
            Debug.Log("complete*******************************************");
        }
        else
        {
            TXTdungeonlevel curPoint = DungeonLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeon.dungeonLv, currentPoint.id);
            if (curPoint.type == 1)
            {
                return;
            }
            if (GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList == null || GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList.Count <= 0)
            {
                List<PDungeonEnemy> dEnemies = DungeonEnemyUtil.RandomGenerateEnemies(GameData.GetInstance().Player.playerFight.dungeon.dungeonRandseed, currentPoint.id);
                GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList = dEnemies;
                Debug.Log("no dEnemies");
            }
            Debug.Log("playing*******************************************");
        }
    }
    private void CreateArrow()
    {
        // The state changes even when there are no arrows to show.
        currentState=DungeonRunnerState.WaitingforNextChoice;
        if (currentPoint.wPointList.Length > 0 && currentPoint.wPointList.Length > 1)
        {
            if (onShowChooseRoadTip != null)
            {
                onShowChooseRoadTip.Invoke(true);
            }
            for (int i = 0; i < currentPoint.wPointList.Length; i++)
            {
                GameObject bottom;
                GameObject arrowTip;
                TXTdungeonlevel curPoint = DungeonLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeon.dungeonLv, currentPoint.wPointList[i].id);
                // Type 3 branches get the hard marker and icon, others the normal ones.
                if (curPoint.type == 3)
                {
                    bottom = ResourcesLoad.LoadAsset("UI/Dungeon/dungeonHardBottom");
                    arrowTip = ResourcesLoad.LoadAsset("UI/Dungeon/icon_hard");
                }
                else
                {
                    bottom = ResourcesLoad.LoadAsset("UI/Dungeon/dungeonNormalBottom");
                    arrowTip = ResourcesLoad.LoadAsset("UI/Dungeon/icon_normal");
                }

                // Markers sit 4 units from the player along the branch direction (0 is -x, 1 is
                // +z, 2 is +x, 3 is -z), raised 1 unit and scaled to 2.
                switch (currentPoint.nextDirection[i])
                {
                    case 0:
                        bottom.transform.position = player.GetTransform().position + new Vector3(-4f, 1, 0);
                        break;
                    case 1:
                        bottom.transform.position = player.GetTransform().position + new Vector3(0, 1, 4f);
                        break;
                    case 2:
                        bottom.transform.position = player.GetTransform().position + new Vector3(4, 1, 0);
                        break;
                    case 3:
                        bottom.transform.position = player.GetTransform().position + new Vector3(0, 1, -4f);
                        break;
                }
                bottom.transform.localScale = new Vector3(2,2, 2);

                 // The tip is positioned from the screen point 0.9 units below the marker's
                 // centre.
                 Vector3 creatPos = Camera.main.WorldToScreenPoint(bottom.transform.position - Vector3.up * 0.9f + new Vector3(0, 0, 0));
                 StartCoroutine(CreateCrossRoadTips(arrowTip, creatPos));
                 arrowTips[i] = arrowTip;

                arrows[i] = bottom;
            }
        }
        
    }
    private IEnumerator CreateCrossRoadTips(GameObject tipobj, Vector3 screenPos)
    {
        // Uses the smaller of the width and height ratios to the CanvasScaler reference
        // resolution; a 1920x1080 screen against 1280x720 gives 1.5, so a screen point is divided
        // by 1.5. The root of tipParent must carry a CanvasScaler.
        float scaleX = Screen.width / (this.tipParent.root.GetComponent<UnityEngine.UI.CanvasScaler>()).referenceResolution.x;
        float scaleY = Screen.height / (this.tipParent.root.GetComponent<UnityEngine.UI.CanvasScaler>()).referenceResolution.y;
        scaleValue = scaleX < scaleY ? scaleX : scaleY;
        while (tipobj == null)
        {
            yield return 0;
        }
        tipobj.transform.SetParent(tipParent);
        // Starts 30 screen pixels above the marker and bobs to 50 pixels above it, one second each
        // way, looping forever.
        tipobj.GetComponent<RectTransform>().anchoredPosition = new Vector2(screenPos.x / scaleValue, (screenPos.y+30) / scaleValue);
        tipobj.transform.localScale = Vector3.one;
        tipobj.GetComponent<RectTransform>().DOLocalMoveY((screenPos.y+50) / scaleValue, 1f).SetLoops(-1, LoopType.Yoyo);
    }
    private void DestroyArrow()
    {
        // Unloads marker and tip together per slot and clears both so the slots can be reused; the
        // road tip is hidden even when there were no arrows.
        for (int i = 0; i < arrows.Length; i++)
        {
            if (arrows[i] != null)
            {
                ResourcesLoad.UnloadAsset(arrows[i]);
                ResourcesLoad.UnloadAsset(arrowTips[i]);
                arrows[i] = null;
                arrowTips[i] = null;
            }
        }
        
        if (onShowChooseRoadTip != null)
        {
            onShowChooseRoadTip.Invoke(false);
        }
    }
    private int ClickChooseNextPointIndex()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Casts up to 1000 units; only a collider on a marker's root object matches, and anything
        // else, including no hit, returns -1.
        if (Physics.Raycast(ray, out hit, 1000))
        {
            for (int i = 0; i < arrows.Length; i++)
            {
                if (hit.transform.gameObject == arrows[i])
                {
                    return i;
                }
            }
            return -1;
        }
        return -1;
    }
    public void GetCurrentBattleIndex()
    {
        // Also publishes the current point's scene type for the battle scene.
        BattleOriginalInfo.GetInstance().dungeonBattleSceneType = currentPoint.sceneType;
        isGetCurrentBattleIndex = false;
        currentBattleIndex = 0;
        int targetValue;
        targetValue = 1;
        // Starts the search at wpList[1] and looks for the way point whose id equals
        // currentPoint.id.
        TryFindCurrentBattleIndex(targetValue, currentPoint.id);
        Debug.LogError(GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState);
        // A count of 15 with the level cleared or the chest open is reported as complete.
        if (currentBattleIndex == 15 && (GameData.GetInstance().Player.playerFight.dungeon.dungeonLevelState == 1 ||GameData.GetInstance().Player.playerFight.dungeon.chestIsOpen))
        {
            onRefreshWalkUI(currentBattleIndex, true);
        }
        else
        {
            onRefreshWalkUI.Invoke(currentBattleIndex, false);
        }
    }
    /// <summary>
    /// Depth-first search: the count rises on entering a non-trevi point and falls on leaving it.
    /// It only descends while the point's id is below the target. Example: wpList[1] (type 0),
    /// child of type 2, grandchild of type 0 with the target id gives 2. If the target is never
    /// reached, every increment is undone and the count ends at 0. Level types are read from table
    /// level 1.
    /// </summary>
    private void TryFindCurrentBattleIndex(int currentIndex, int targetValue)
    {
        TXTdungeonlevel curPoint = DungeonLevelReader.GetInstance().GetTable(1, wpList[currentIndex].id);
        if (curPoint.type != 2)
        {
            currentBattleIndex++;
        }
        int childSize = wpList[currentIndex].wPointList.Length;
        if (wpList[currentIndex].id < targetValue)
        {
            for (int i = 0; i < childSize; i++)
            {
                TryFindCurrentBattleIndex(wpList[currentIndex].wPointList[i].index, targetValue);
                if (isGetCurrentBattleIndex)
                {
                    return;
                }
            }
        }
        else if (wpList[currentIndex].id == targetValue)
        {
            isGetCurrentBattleIndex = true;
            return;
        }
        if (curPoint.type != 2)
        {
            currentBattleIndex--;
        }
    }




    private IEnumerator ChangeEndEffectAlpha()
    {
        // Shows the new end effect and fades out the old one's children with ParticleAutoAlpha
        // before handing over to the reset sequence.
        newEndEffect.SetActive(true);
        originalEndEffect.transform.GetChild(0).GetChild(1).GetComponent<ParticleAutoAlpha>().enabled = true;
        yield return new WaitForSeconds(newEndEffect.GetComponentInChildren<ParticleAutoAlpha>().time);
        // Sets a fade from 255 to 0 over time 1, then calls f() on that component.
        originalEndEffect.transform.GetChild(0).GetChild(1).GetComponent<ParticleAutoAlpha>().endValue = 0;
        originalEndEffect.transform.GetChild(0).GetChild(1).GetComponent<ParticleAutoAlpha>().startValue = 255;
        originalEndEffect.transform.GetChild(0).GetChild(1).GetComponent<ParticleAutoAlpha>().time = 1;
        originalEndEffect.transform.GetChild(0).GetChild(1).GetComponent<ParticleAutoAlpha>().f();
        originalEndEffect.GetComponentInChildren<ParticleAutoAlpha>().enabled = true;
        for (int i = 0; i < originalEndEffect.transform.GetChild(0).GetChildCount(); i++)
        {
            originalEndEffect.transform.GetChild(0).GetChild(i).GetComponent<ParticleAutoAlpha>().enabled = true;
        }
        // After 1.5 s the mask fades out, and after another second the reset sequence starts.
        yield return new WaitForSeconds(1.5f);

        if (onFadeMask!=null)
        {
            onFadeMask.Invoke(false);
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(ResetUIShowAnimation());
    }
    private IEnumerator SpiritUpAnimation()
    {
        yield return 0;
        // Restarts the spirit effect on the player, then fades the mask out and starts the reset
        // sequence one second apart each.
        spiritUpEffect.transform.position = player.GetTransform().position;
        spiritUpEffect.SetActive(false);
        spiritUpEffect.SetActive(true);
        yield return new WaitForSeconds(1f);
        if (onFadeMask != null)
        {
            onFadeMask.Invoke(false);
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(ResetUIShowAnimation());
    }
    public void ResetAnimation()
    {
        // Marks the reset so the next StartSpawn fades the mask back in.
        isReseting = true;
        string showOverStr = SaveDataByKeyValue.GetStringWithPid("IsShowDungeonOver");
        isDungeonOver = false;
        if (showOverStr != string.Empty)
        {
            isDungeonOver = bool.Parse(showOverStr);
        }
        // All dead or not yet over leads to the spirit animation; a saved over flag with someone
        // alive walks the player to the end transform instead.
        if (IsAllCharacterDead())
        {
            currentState = DungeonRunnerState.SpiritUp;
            StartCoroutine(SpiritUpAnimation());
        }
        else if (isDungeonOver==true)
        {
            currentState = DungeonRunnerState.RunningToEnd;
            SetWalking();
            playerNavMeshAgent.SetDestination(endTF.position);
            HideChickScreenTips();
        }
        else
        {
            currentState = DungeonRunnerState.SpiritUp;
            StartCoroutine(SpiritUpAnimation());
        }
    }
    private IEnumerator ResetUIShowAnimation()
    {
        // Clears the arrows, models and gravestone before moving the runner back to the entrance.
        DestroyArrow();
        isAlreadyEnemySpwaned = false;
        if (enemyObj != null)
        {
            Destroy(enemyObj);
        }
        if (graveObj != null)
        {
            Destroy(graveObj);
        }

        // StartReset stops Update's camera follow so the camera can be placed at the entrance.
        currentState = DungeonRunnerState.StartReset;
        dgInstance.currentPointIndex = 0;
        startPoint = wpList[dgInstance.currentPointIndex];
        currentPoint = startPoint;
        GetCurrentBattleIndex();
        player.GetObject().SetActive(false);

        Camera.main.transform.position = wpList[0].transform.position - dgInstance.cameraPositionOffset;
        // After fading in, the magic matrix appears 0.5 s later and the formation is cleared 0.8 s
        // after that.
        onFadeMask.Invoke(true);
        yield return new WaitForSeconds(0.5f);
        magicMatrix.SetActive(true);


        yield return new WaitForSeconds(0.8f);
        if (onSendClearDungeonFormation != null)
        {
            onSendClearDungeonFormation.Invoke();
        }
    }

    public void PopLogicStartDungeon()
    {
        // When the start popup closes, battle data is copied into BattleOriginalInfo and the Start
        // setup is repeated with a fresh dungeon instance and player.
        LogicUIDungeonStart logic = new LogicUIDungeonStart(1);
        logic.escEvent = () =>
        {
            if (onEscDungeon != null)
            {
                onEscDungeon.Invoke();
            }
        };
        logic.onObjDestroy = () =>
        {
            BattleOriginalInfo.GetInstance().DungeonCharacters = GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList;
            BattleOriginalInfo.GetInstance().dungeonBuff = GameData.GetInstance().Player.playerFight.dungeon.dungeonBufList;
            BattleOriginalInfo.GetInstance().DungeonEnemies = GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList;
            // Builds the PCharacter list in the same order as the dungeon character set.
            g.utils.HashSet<PDungeonCharacter> dungeonCharacters = GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList;
            List<PCharacter> characters = new List<PCharacter>();
            foreach (PDungeonCharacter pc in dungeonCharacters.Values())
            {
                characters.Add(GameData.GetInstance().GetCharacterByID(pc.id));
            }
            BattleOriginalInfo.GetInstance().DungeonCharacterList = characters;
            BattleOriginalInfo.GetInstance().BattleType = 31;
            Debug.LogError(BattleOriginalInfo.GetInstance().BattleType.ToString());
            // Only the first formation with ftype 1 is copied, field by field, into a new
            // PBattleFormation.
            foreach (PBattleFormation bf in GameData.GetInstance().Player.playerFight.battleFormation)
            {
                if (bf.ftype == 1)
                {
                    Debug.Log("dungeonFormation id:" + bf.id);
                    BattleOriginalInfo.GetInstance().AttackerFormationList = new PBattleFormation();
                    BattleOriginalInfo.GetInstance().AttackerFormationList.id = bf.id;
                    BattleOriginalInfo.GetInstance().AttackerFormationList.member0 = bf.member0;
                    BattleOriginalInfo.GetInstance().AttackerFormationList.member1 = bf.member1;
                    BattleOriginalInfo.GetInstance().AttackerFormationList.member2 = bf.member2;
                    BattleOriginalInfo.GetInstance().AttackerFormationList.member3 = bf.member3;
                    BattleOriginalInfo.GetInstance().AttackerFormationList.member4 = bf.member4;
                    BattleOriginalInfo.GetInstance().AttackerFormationList.member5 = bf.member5;
                    BattleOriginalInfo.GetInstance().AttackerFormationList.leader = bf.leader;
                    BattleOriginalInfo.GetInstance().AttackerFormationList.ftype = bf.ftype;
                    break;
                }
            }

            // The old player is destroyed before StartSpawn creates a new one.
            player.DestroyGameObject();
            player = null;
            //recreate dungeon instance
            dgInstance = GameApp.GetInstance().CreateDungeonInstance();
            dgInstance.wayPointCount = wpList.Length;

            SetCurrentPointIndex();

            //set current start position
            startPoint = wpList[dgInstance.currentPointIndex];
            currentPoint = startPoint;
            GetCurrentBattleIndex();
            StartCoroutine(StartSpawn());
        };
        LegendRoot.GetInstance().ActiveObj(logic);
    }
    #endregion
    #region delegate
    /// <summary>
    /// Callback signatures used by the public hook fields above.
    /// </summary>
    public delegate void NoParamFunction();
    public delegate void OneStringParamFunction(string str);
    public delegate void IntBoolParamFunction(int index, bool isOverComplete);
    public delegate void OneIntParamFunction(int x);
    public delegate void OneBoolParamFunction(bool tfValue);
    #endregion
}
