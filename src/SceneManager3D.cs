/*
 * Runs the 3D battle scene as a single component reached through GetInstance: it holds the actors,
 * the target arrows and area markers, the camera projection and the battle-server reply handling.
 * actorList, selectEffect and positions are all indexed by the same position ids, 0–5 for allies
 * and 6–11 for enemies, so one id picks the actor, its arrow and its stand point. Launch or Start
 * runs the StartToLaunch coroutine, which builds these arrays before any selection or marker
 * method can be used. SelectTargets turns arrows on, the Show methods read which arrows are active
 * and fill AoeSign slots, and DeSelectAll hides the arrows and returns the slots to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using g;
using g.txt;
using g.utils;
using legend.battle.logic;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CP = legend.battle.logic.ConstantParameter;
using TXTstory = g.txt.TXTFactory.TXTstory;

public partial class SceneManager3D : MonoBehaviour, IHitProcess
{
    /// <summary>
    /// Update subtracts deltaTime from timeleft; when it reaches zero, stepCost becomes timesAcum /
    /// frames and both are reset, so stepCost is an average over about 0.5 s of game time.
    /// </summary>
    protected const float timeInterval = 0.5f;
    protected float timeleft = timeInterval; // Left time for current interval
    protected float lastStep;
    protected float timesAcum = 0f;
    protected int frames = 0;

    static g.http.GHttpClient httpClient;
    public float stepCost = 0f;

    public Transform[] positions;
    /// <summary>
    /// Awake replaces this with the scene component and OnDestroy sets it to null, so GetInstance
    /// returns null once the scene is torn down.
    /// </summary>
    protected static SceneManager3D instance = new SceneManager3D();

    public List<Actor3D> actorList = new List<Actor3D>();
    public GameObject[] selectEffect;
    /// <summary>
    /// Eight marker slots filled by the Show methods; DeSelectAll returns every non-null slot to
    /// the ObjectPool.
    /// </summary>
    protected GameObject[] AoeSign = new GameObject[8];
    public ScenePerformancePlugin ScenePerformance = new ScenePerformancePlugin();
    public int nowOrder;
    public int nextOrder = -1;
    public BattleManager battleManager;
    public List<ActionResult> currentARQueue = new List<ActionResult>();
    /// <summary>
    /// Enemy rows as position ids; IsEnemyFrontRow checks membership in the first array.
    /// </summary>
    public int[] EnemyFrontRow = { 6, 7, 8 };
    public int[] EnemyBackRow = { 9, 10, 11 };
    protected bool playTogether = false;
    public bool isShitNet =false;
    public bool isBattleDefeat = false;
    public bool isOver = false;
    public bool isRigged = false;
    public bool startTeachDemo = false;
    public bool TeachDemoBacker = false;
    public bool isReadyDialogueTeachDemo = false;
    public Dictionary<string, GameObject> selfEffectList = new Dictionary<string, GameObject>();
    public DateTime queryResendBattleOrdersTime = DateTime.Now;
     bool isReconnectTurn = false;
    public List<string> frNameList = new List<string>();
    float cameraFov;
   Camera effectCamera;

    string resultString;
    /// <summary>
    /// Set by StartToLaunch to the last wave and turn index of a loaded order pack. The large
    /// default keeps the equality checks in IsAutoCharacterInRep and GetRepOrder from matching when
    /// no pack was loaded.
    /// </summary>
    int repLastWaveIndex = 99999;
    int repLastTurnIndex = 99999;

    int currentOrderDeadEnemy = 0;
    int[] deadArray;
    float latestMutilKillTime = 0f;

    /// <summary>
    /// Play sets this when a wave is won and another section follows; StartToLaunch waits for it,
    /// then clears it before the next wave.
    /// </summary>
    bool reachNextPosition = false;
    Vector3 mOriginalPosition;
    Quaternion mOriginalRotation;
    float mOriginalFov;
    /// <summary>
    /// PlayPauseOnHit stores real time here and sets timeScale to 0.01. PauseRecovery, run from
    /// Update, restores timeScale after 0.05 s of real time, because game time barely moves during
    /// the pause.
    /// </summary>
    float pauseTime;

    /// <summary>
    /// Value that PauseRecovery restores after a hit pause; SetGameTimeScale keeps it equal to
    /// Time.timeScale.
    /// </summary>
    public float timeScale;

    bool isResourceLoaded = false;
    public GameObject selectLight;
    public bool isWaitForDisplayBuff = false;
    public bool isStoryState = false;

    List<Sprite> selfSkillSprite = new List<Sprite>();
    //最大的技能类型
    int buffEndID = 110;

    /// <summary>
    /// Cached waits are reused across coroutines; callers yield F05 twice to wait a full second.
    /// </summary>
    public WaitForSeconds F01 = new WaitForSeconds(0.1f);
    WaitForSeconds F02 = new WaitForSeconds(0.2f);
    WaitForSeconds F03 = new WaitForSeconds(0.3f);
    public WaitForSeconds F05 = new WaitForSeconds(0.5f);

    [SerializeField]
    private CameraPathBezierAnimator m_SelectTeamPathAnimator;

    public SceneManager3D()
    {
    }

    public static SceneManager3D GetInstance()
    {
        return SceneManager3D.instance;
    }
    /// <summary>
    /// Makes the static instance point at the live scene component.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        Clear();
        instance = null;
    }

    public void SetAllicesCamera()
    {
        if (m_SelectTeamPathAnimator != null)
        {
            m_SelectTeamPathAnimator.mode = CameraPathBezierAnimator.modes.once;
            m_SelectTeamPathAnimator.Play();
        }
    }

    public void SetNormalCamera()
    {
        // Reverses only after the forward path finished (percentage 1). It subscribes Pause so the
        // reverse run stops when the animation ends.
        if (m_SelectTeamPathAnimator != null && m_SelectTeamPathAnimator.percentage == 1)
        {
            m_SelectTeamPathAnimator.mode = CameraPathBezierAnimator.modes.reverse;
            m_SelectTeamPathAnimator.Play();
            m_SelectTeamPathAnimator.AnimationFinished += m_SelectTeamPathAnimator.Pause;
        }
    }

    /// <summary>
    /// charID is a position index into actorList, not a character type.
    /// </summary>
    public void SetLastSelect(int charID,int skillSlot)
    {
        actorList[charID].lastSkillSlot = skillSlot;
    }

    public int GetLastSelect(int charID)
    {
        return actorList[charID].lastSkillSlot;
    }

    public void DeSelectAll()
    {
        for (int i = 0; i < selectEffect.Length; i++)
        {
            if (selectEffect[i] != null)
            {
                selectEffect[i].SetActive(false);
            }
        }
        for (int i = 0; i < AoeSign.Length; i++)
        {
            if (AoeSign[i] != null)
            {
                ObjectPool.GetInstance().Deallocate(AoeSign[i]);
            }
        }
    }

    /// <summary>
    /// The remainder picks the arrow sprite: 0 green, 1 yellow, 2 red. A negative colorNum gives a
    /// negative remainder, matches no case and keeps green.
    /// </summary>
    void SetSelectEffectColor( int i, int colorNum)
    {
        string colerString = "green";
        switch ((colorNum) % 3)
        {
            case 0:
                colerString = "green";
                break;
            case 1:
                colerString = "yellow";
                break;
            case 2:
                colerString = "red";
                break;
        }
        PNGs.SetImage(selectEffect[i].GetComponent<Image>(), "arrow_" + colerString, true);
    }
    /// <summary>
    /// The attacker is HUDScript's current charID. A target on the same team, or one with no
    /// element advantage either way, gets yellow (1). An enemy the attacker restricts gets green
    /// (0), and one that restricts the attacker gets red (2). Null actor slots are skipped.
    /// </summary>
    public void SelectTargets(List<int> targets)
    {
        foreach (var item in targets)
        {
            int i = item;
            if (actorList[i] == null)
            {
                continue;
            }

            selectEffect[i].SetActive(true);
            selectEffect[i].transform.position =  actorList[i].GetPosition();
            Character charAttribute = battleManager.GetCharacter(HUDScript.GetInstance().charID);
            Character targetCharacter = battleManager.GetCharacter(i);
            ElementRestrictType elementResult = Character.Restrict(charAttribute.cAttribute.Element, targetCharacter.cAttribute.Element);
            int colorNum = 1;
            if (!charAttribute.IsSameTeam(targetCharacter))
            {
                if (elementResult == ElementRestrictType.Restricter)
                {
                    colorNum = 0;
                }
                else if(elementResult == ElementRestrictType.BeRestricted)
                {
                    colorNum = 2;
                }
            }
            SetSelectEffectColor( i, colorNum);
        }
    }

    /// <summary>
    /// Midpoint of the centre slots of the side's two rows. For an enemy the base is 6, so it
    /// averages positions 7 and 10; for an ally it averages 1 and 4.
    /// </summary>
    Vector3 GetAoePos( int posid)
    {
        int sceneEffectPosID = GetSceneEffectPosID(posid);
        Vector3 aoePos = positions[1 + sceneEffectPosID].position + positions[sceneEffectPosID + 4].position;
        aoePos = aoePos / 2;
        return aoePos;
    }
    int GetSceneEffectPosID( int characterid)
    {
        int sceneEffectPosID;
        if (IsEnemy(characterid))
        {
            sceneEffectPosID = 6;
        }
        else
        {
            sceneEffectPosID = 0;
        }
        return sceneEffectPosID;
    }

    /// <summary>
    /// Position ids 6 and above are enemies; 0–5 are allies.
    /// </summary>
    public bool IsEnemy(int index)
    {
        if (index >= 6)
        {
            return true;
        }
        return false;
    }

    public bool IsEnemyFrontRow(int index)
    {
        foreach (var item in EnemyFrontRow)
        {
            if (item == index)
            {
                return true;
            }
        }
        return false;
    }

    public void ShowRowOfAoeThreeAndTwo()
    {
        // Walks the four rows of three (0–2, 3–5, 6–8, 9–11). If any arrow in row i is active, a
        // three-wide sign goes on the row's middle slot, e.g. i = 2 puts it at positions[7],
        // stored in AoeSign[4].
        for (int i = 0; i < 4; i++)
        {
            if (selectEffect[i * 3].activeSelf || selectEffect[i * 3 + 2].activeSelf || selectEffect[i * 3 + 1].activeSelf)
            {
                AoeSign[i * 2] = CreatPerfab("UI/AoeSign3", positions[i * 3 + 1].position + new Vector3(0, 0.05f, 0), Quaternion.Euler(270, 270, 0));

            }
        }
    }

    public void ShowRowOfAoeNeighborTwo()
    {
        // Signs are placed only while the row's middle character is alive. Each active side arrow
        // gets a two-wide sign halfway between the middle and that side, in slots i*2 and i*2+1,
        // so four rows can use all eight slots.
        for (int i = 0; i < 4; i++)
        {
            Character c = battleManager.GetCharacter(i * 3 + 1);
            if (!c.IsDead)
            {
                if (selectEffect[i * 3].activeSelf)
                {
                    AoeSign[i * 2] = CreatPerfab("UI/AoeSign2", (positions[i * 3 + 1].position + positions[i * 3].position) / 2 + new Vector3(0.0f, 0.05f, 0), Quaternion.Euler(270, 0, 0));
                }
                if (selectEffect[i * 3 + 2].activeSelf)
                {
                    AoeSign[i * 2 + 1] = CreatPerfab("UI/AoeSign2", (positions[i * 3 + 1].position + positions[i * 3 + 2].position) / 2 + new Vector3(0.0f, 0.05f, 0), Quaternion.Euler(270, 0, 0));
                }
            }

        }
    }

    public void ShowColumnAoe()
    {
        // A column pairs slot i with i + 3, front and back. Ally columns 0–2 fill AoeSign 0–2 and
        // enemy columns 6–8 fill AoeSign 3–5.
        for (int i = 0; i < 3; i++)
        {
            if (selectEffect[i].activeSelf || selectEffect[i + 3].activeSelf)
            {
                AoeSign[i] = CreatPerfab("UI/AoeSign2", (positions[i].position + positions[i + 3].position) / 2 + new Vector3(0.0f, 0.05f, 0), Quaternion.Euler(270, 0, 0));
            }
        }
        for (int i = 6; i < 9; i++)
        {
            if (selectEffect[i].activeSelf || selectEffect[i + 3].activeSelf)
            {
                AoeSign[i - 3] = CreatPerfab("UI/AoeSign2", (positions[i].position + positions[i + 3].position) / 2 + new Vector3(0.0f, 0.05f, 0), Quaternion.Euler(270, 0, 0));
            }
        }
    }

    public void ShowEnemyAll()
    {
        // A single sign between positions 7 and 10 covers all enemies; break stops after the first
        // active arrow so only one is made.
        for (int i = 6; i < 12; i++)
        {
            if (selectEffect[i].activeSelf)
            {
                AoeSign[0] = CreatPerfab("UI/AoeSignall", (positions[7].position + positions[10].position) / 2, Quaternion.Euler(270, 90, 0));
                break;
            }
        }
    }
    public void ShowAlliesAll()
    {
        for (int i = 0; i < 6; i++)
        {
            if (selectEffect[i].activeSelf)
            {
                AoeSign[0] = CreatPerfab("UI/AoeSignall", (positions[1].position + positions[4].position) / 2, Quaternion.Euler(270, 90, 0));
                break;
            }
        }
    }
    public void ShowSingle()
    {
        // j counts the active arrows, so markers are packed into AoeSign from slot 0 in position
        // order.
        int j = 0;
        for (int i = 0; i < selectEffect.Length; i++)
        {
            if (selectEffect[i].activeSelf)
            {
                AoeSign[j] = CreatPerfab("UI/SingleSign", positions[i].position - new Vector3(0, 0.1f, 0), Quaternion.Euler(-90, 0, 0));
                j++;
            }
        }
    }

    /// <summary>
    /// Restores the pose captured by GetOriginalCameraPos at the start of Play, then rebuilds the
    /// projection for the restored field of view.
    /// </summary>
    public void ResetCamera(){
		Camera.main.transform.position = mOriginalPosition;
		Camera.main.transform.rotation = mOriginalRotation;
		UpdateFov(mOriginalFov);
	}
	
	//获取摄像机初始位置
	void GetOriginalCameraPos()
	{
		mOriginalRotation = Camera.main.transform.rotation;
		mOriginalPosition = Camera.main.transform.position;
		mOriginalFov = Camera.main.fieldOfView;
    }

    //初始相机shader and 脚本
    public void InitializeCamera()
    {
        // Passing -1 keeps the current field of view and only rebuilds the projection matrix.
        UpdateFov(-1f);
        Camera.main.gameObject.AddComponent<CameraShakeScript2>();
    }

    /// <summary>
    /// Builds an off-center perspective matrix from the near-plane bounds. x and y scale by near
    /// distance over width and height, a and b shift the centre when the bounds are not symmetric,
    /// c and d map depth between near and far, and e copies -z into w.
    /// </summary>
    Matrix4x4 PerspectiveOffCenter(float left, float right, float bottom, float top, float near, float far)
    {
        float x = 2.0f * near / (right - left);
        float y = 2.0f * near / (top - bottom);
        float a = (right + left) / (right - left);
        float b = (top + bottom) / (top - bottom);
        float c = -(far + near) / (far - near);
        float d = -(2.0f * far * near) / (far - near);
        float e = -1.0f;
        Matrix4x4 m = new Matrix4x4();
        m[0, 0] = x;
        m[0, 1] = 0;
        m[0, 2] = a;
        m[0, 3] = 0;
        m[1, 0] = 0;
        m[1, 1] = y;
        m[1, 2] = b;
        m[1, 3] = 0;
        m[2, 0] = 0;
        m[2, 1] = 0;
        m[2, 2] = c;
        m[2, 3] = d;
        m[3, 0] = 0;
        m[3, 1] = 0;
        m[3, 2] = e;
        m[3, 3] = 0;
        return m;
    }

    /// <summary>
    /// Reply handler given to GDefaultHttpCoder in StartToLaunch. The loop body always returns, so
    /// on an error it runs once and the response is not parsed. A timeout with AccessCount below
    /// zero is posted again; any other error sets the network flags.
    /// </summary>
    void ProcessHttpResp(g.http.GHttpReactor reactor, object response)
    {
        Debug.Log("等等啊~");
        Debug.Log("网络情况：" + reactor.IsError );
        while (reactor.IsError)
        {
            if (reactor.IsOutTime)
            {
                Debug.LogError("超时了");
                if (reactor.AccessCount < 0)
                {
                    Debug.LogError("重发" );
                    StartCoroutine(httpClient.PostRepeat(reactor));
                }
                else
                {
                    Debug.LogError(reactor.ErrorInfo);
                    Debug.LogError("当前网络太糟糕了！");
                    isShitNet = true;
                    BattleOriginalInfo.GetInstance().ShitNet = true;
                }
            }
            else
            {
                Debug.LogError("网络错误了！\n" + reactor.ErrorInfo);
                isShitNet = true;
                BattleOriginalInfo.GetInstance().ShitNet = true;
            }
            return;
        }

        Debug.Log("收到战斗服务器的响应了！");

        g.net.GSocketResponse gResponse = response as g.net.GSocketResponse;
        if (gResponse.ParamsLength() != 0)
        {//返回值
            Debug.Log("gResponse.ParamsLength:" + gResponse.ParamsLength());
            com.battle.check.POverInfo pOverInfo = gResponse.Get(0) as com.battle.check.POverInfo;

            // battleID carries the server's status code here. 20001 and 20002 resend the orders;
            // 20003 forces a loss, shows a dialog and sets isRigged.
            int result = pOverInfo.battleID;
            switch (result)
            {
                case 0:
                    Debug.Log("成功");
                    break;

                case 20001:
                    Debug.Log("战斗初始数据获取超时");
                    SendOrderGather();
                    break;
                case 20002:
                    Debug.Log("游戏服务器节点连接断了");
                    SendOrderGather();
                    break;
                case 20003:
                    Debug.Log("和验算服务器结果不同，判负！");
                    BattleOriginalInfo.GetInstance().Result = false;//强制判断用户失败
                    LegendRoot.GetInstance().PopConfirmDialog(
														"異常な戦闘検証、戦闘に失敗した...！",
														null,
														-1
													);
                    isRigged = true;
                    break;
                default:
                    break;
            }
            Debug.LogError("服务器战斗结果：" + pOverInfo.resultString);

            // The server summary is compared with resultString, the text Play builds when the
            // battle ends. A mismatch offers to upload battleManager.battleLog.
            if (pOverInfo.resultString != null)
            {
                if (resultString.Equals(pOverInfo.resultString))
                {
                    Debug.LogError("战斗结果相同--------------------------------");
                }
                else
                {
                    Debug.LogError("战斗结果不同-----------------------------");
                    LegendRoot.GetInstance().PopQueryDialog(
														"異常な戦闘の確認、エラーレポートの送信？",
														(alertDialog, whichBtn, dialogID) =>
														{
															alertDialog.Cancel();
															if (whichBtn == 1)
															{
																SendBattleLogToServer(battleManager.battleLog);
															}
														}
													);
                }
            }
            else
            {
                Debug.LogError("战斗结果null");
            }
        }
    }

    /// <summary>
    /// Polls once per frame and runs dodo a single time, on the first frame the condition holds.
    /// </summary>
    public IEnumerator DoWaitForCondition(CoroutineCondition condition, UnityEngine.Events.UnityAction dodo)
    {
        while (!condition())
            yield return 0;
        dodo();
    }
    /// <summary>
    /// Uses scaled Time.time, so a hit pause at timeScale 0.01 stretches the wait. With startTime
    /// 10 and delay 2, dodo runs on the first frame where Time.time is past 12.
    /// </summary>
    public void DoWaitForTime(float startTime, float delay, UnityEngine.Events.UnityAction dodo)
    {

        StartCoroutine(DoWaitForCondition(() =>
        {
            return Time.time - startTime > delay;
        }
        , () =>
        {
            dodo();
        }));

    }

    /// <summary>
    /// The condition is tested before dodo each frame, so dodo does not run on the frame it becomes
    /// true. A null dodo just waits; CreatBulletEffect relies on side effects inside the condition.
    /// </summary>
    public IEnumerator DoUntilCondition(CoroutineCondition condition, UnityEngine.Events.UnityAction dodo)
    {
        while (true)
        {
            if (condition())
            {
                break;
            }
            if (dodo != null)
            {
                dodo();
            }
            yield return 0;

        }

    }

    public bool IsBossLevel(){                
        // Case-sensitive substring test on the active scene's name.
        return SceneManager.GetActiveScene().name.Contains("boss");
    }
    /// <summary>
    /// Only BattleType 1 can count as new; local test mode always does, and otherwise
    /// LevelQueryUtil decides by level id.
    /// </summary>
    public bool IsNewLevel()
    {
        if (BattleOriginalInfo.GetInstance().BattleType != 1)
        {
            return false;//不是普通战斗则为false
        }
        if(LocalTestApp.GetInstance().localTest){
            return true;
        }

        return LevelQueryUtil.IsNewLevel(battleManager.battleManagerData.LevelID);
    }

    bool IsNeedPlayEnemyEnter()
    {
        // True only for a new level whose story rows for this level, section and position 1
        // include enter == 1. StartToLaunch then skips the enemies' Appear, and EnemyEnter shows
        // them later.
        List<TXTstory> storyTable = StoryReader.GetInstance().GetTable(this.battleManager.battleManagerData.LevelID, battleManager.Section, 1);
        if (IsNewLevel())
        {
            for (int i = 0; i < storyTable.Count; i++)
            {
                if (storyTable[i].enter == 1)
                {
                    return true;
                }
            }
        }

        return false;
    }
    void Start()
    {
        // Starts the battle by itself only in local test mode, with no callback; otherwise Launch
        // must be called.
        if (LocalTestApp.GetInstance().localTest)
        {
            StartCoroutine(StartToLaunch(null));
        }
    }

    public void Launch(UnityEngine.Events.UnityAction launchFinishCallback)
    {
        // StartToLaunch calls the callback at most once, guarded by isResourceLoaded, after the
        // first wave's actors are created.
        StartCoroutine(StartToLaunch(launchFinishCallback));
    }
}
