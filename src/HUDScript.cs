/*
 * Runs the battle HUD: it shows the acting character's skill cards, lets the player pick a skill
 * and then a target by tapping a role's body object, and handles the pause, auto, speed, music and
 * sound controls. SetInit must supply the BattleManager before InitStartPlay, StartOrder or the
 * speed and auto handlers run, because all of them read it. A turn starts with StartOrder, which
 * loads the character and calls NewOneOrder; that coroutine either flips cards on an open panel or
 * slides the panel in, then arms target selection. RolesRectClickEvent ends the turn by clearing
 * isOrdering, which IsOrderDone reports. Skills come through GetSkillBySlot and are cached per
 * slot by SetSkill for SetCardIcon to draw.
 */
using Drarador.Unity.UI;
using UnityEngine;
using System.Collections;
using Libra.Unity.UI;
using System.Collections.Generic;
using legend.battle.logic;
using DG.Tweening;
using System;
using g.formula;
using legend.battle;
using g.txt;
using System.Diagnostics;
using UnityEngine.UI;
using g.save;
using g.utils;

/// <summary>
/// 战斗UI逻辑类
/// </summary>
public class HUDScript : UIMenuBase
{
    /// <summary>
    /// Tutorial switches. When EnableSkillIconTouchTutorial is set, tapping a card only opens its
    /// details. EnableLongPressTutorial limits long press to slot 0, keeps the details open on
    /// release and makes role clicks do nothing.
    /// </summary>
    public static bool EnableSkillIconTouchTutorial = false;
    public static bool EnableLongPressTutorial = false;
    public static bool EnableTutorialBattle2 = false;

    /// <summary>
    /// Sizes the icon and animation arrays below and bounds the slot loops in SetSkill,
    /// InitSkillCards, SkillCardsAnimation and the skill icon handlers.
    /// </summary>
    public static int SkillNum = 4;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so GetInstance returns null outside that window.
    /// </summary>
    protected static HUDScript instance;

    public GameObject SelectIcon;

    public GameObject SkillNamePanel;
    public GameObject SkillNameEnemyPanel;
    public Text FinalSkillName;
    public Text turnLabel;
    public Text TopTurnLabel;
    public Image[] skillAttribute = new Image[SkillNum]; //技能的属性显示，缩略图
    public Text mpLabel;
    public SceneManager3D sceneMgr;

    /// <summary>
    /// True from StartOrder until an accepted role click or AutoSelectTargets clears it;
    /// IsOrderDone returns its negation so callers can wait for the player's choice.
    /// </summary>
    protected bool isOrdering;
    public Image topSkillBar;   //血环

    /// <summary>
    /// Position id of the character giving orders. It is passed to battleManager.GetCharacter and
    /// to the skill's target queries.
    /// </summary>
    [HideInInspector]
    public int charID;

    /// <summary>
    /// A slot index from 0 to SkillNum - 1, not a skill table id. StartOrder seeds it from the
    /// scene's last selection for this character, and it changes only when a releasable card is
    /// tapped.
    /// </summary>
    [HideInInspector]
    public int skillID;

    private Character m_NowOrderChar;
    /// <summary>
    /// Indexed by position 0 to 11. LoadRoleRect fills the entries with each live actor's body
    /// object; InitRolesRect clears only entries 6 to 11.
    /// </summary>
    public GameObject[] RolesRect = new GameObject[12];  //各个角色的点位

    /// <summary>
    /// Start resets it to 0. Each accepted role click sets it to 1, then to the clicked position
    /// when that position's selection effect is active.
    /// </summary>
    public int clickedEnemyCharacter;

    public GameObject skillPanel;

    //UI显示出现的行为
    public GameObject[] switchCardAnimation = new GameObject[SkillNum];


    public GameObject autoBtn;
    public GameObject autoBtnEffect;
    public GameObject speedBtn;


    public GameObject m_BtnPause;           //暂停按钮
    public GameObject m_BtnBackCity;        //返回按钮
    public GameObject m_BtnMusic;           //背景乐按钮
    public GameObject m_BtnSound;           //音效按钮
    public GameObject m_BtnContinueBattle;  //继续战斗按钮

    public GameObject m_PanelPause;         //暂停菜单Panel
    public GameObject m_PanelPauseBg;
    public Transform CenterText;

    //顶部文字显示
    public Text speedBtnText;

    /// <summary>
    /// Gate for role clicks. It is set after SelectTarget has marked the valid targets and cleared
    /// once a target is taken.
    /// </summary>
    protected bool selectTargetEnable;
    /// <summary>
    /// Whether the skill panel is out. NewOneOrder uses it to choose between flipping the cards in
    /// place and sliding the whole panel in.
    /// </summary>
    bool skillShowFlag;
    bool isUIAnimation; // 用于多个动画同时进行时造成的意外问题
    /// <summary>
    /// Start sets it to false, and this class never changes it. While it is false, role clicks are
    /// accepted and the selection frame is shown.
    /// </summary>
    bool autoTargetFlag; // 强制自动寻找目标

    protected BattleManager battleManager;

    int lastSkillID;
    int lastCharID;

    /// <summary>
    /// Triple-tap detector: Update counts mouse-down presses less than 0.5 s apart, and the third
    /// one toggles showBuffTips.
    /// </summary>
    protected float lastMouseDownTime = 0;
    protected int mouseDownTimes = 0;

    //快速按钮
    public GameObject quickVictoryBtn;
    public GameObject quickDefeatBtn;

    //点击显示技能详情
    public SkillIcon[] skillIcons = new SkillIcon[SkillNum];
    /// <summary>
    /// Long-press state for the skill cards. PressSkillIcon sets the flag and pressSkillIndex,
    /// Update adds one per frame to pressSkillTime, and ReleaseSkillIcon resets both.
    /// </summary>
    public bool isSkillPressing;
    public float pressSkillTime;
    public int pressSkillIndex;
    public int pressSkillId;
    public GameObject skillInfoObj;
    public Text skillInfoText;
    public Text skillInfoText2;

    /// <summary>
    /// Becomes true only after the panel's enter animation has finished and the selection frame is
    /// placed; EndOrder clears it at once.
    /// </summary>
    public bool isSkillPanelShow;

    public GameObject TopTurn;
    public GameObject waveStart;

    //波次
    public Text waveStartText;

    /// <summary>
    /// Volumes applied when the music or sound toggle is switched on. Start sets both to 0.7. The
    /// saved user levels only decide the starting toggle state and labels.
    /// </summary>
    private float m_MusicInGame;
    private float m_SoundInGame;
    public bool showBuffTips = true;
    public GameObject ArenaStartAnimationObj;

    /// <summary>
    /// Per-slot skill cache that SetSkill fills from the current character. A null entry hides that
    /// slot's card in InitSkillCards and SetCardIcon.
    /// </summary>
    private Skill[] slotSkill = new Skill[SkillNum] ;

    public int maxInfoNum = 30;

    /// <summary>
    /// A single 0.06 s wait shared by the panel coroutines, so yielding it does not allocate a new
    /// object each time.
    /// </summary>
    private WaitForSeconds F006 = new WaitForSeconds(0.06f);

    /// <summary>
    /// Base step for the card, label and turn-bar tweens. At the 1.4 time scale it is 0.04; at any
    /// other scale it is 0.04 times the scale. For example, oneFrame * 5 is 0.2 at x1.4, 0.4 at x2
    /// and 0.6 at x3, and it becomes 0 while the game is paused at scale 0.
    /// </summary>
    float oneFrame
    {
        get
        {
            if (Time.timeScale != 1.4f)
            {
                return 0.04f * Time.timeScale;
            }
            return 0.04f;
        }
    }

    /// <summary>
    /// 战斗框架初始化后进行的初始化
    /// </summary>
    public void SetInit(BattleManager bm)
    {
        battleManager = bm;


        InitAutoBtn();
        SetGameSpeed();

        ResetWaveStart();
    }
    /// <summary>
    /// 初始化默认值
    /// </summary>
    void Awake()
    {
        instance = this;

    }

    void OnDestroy()
    {

        instance = null;
    }

    public static HUDScript GetInstance()
    {
        return instance;
    }


    /// <summary>
    /// Wires each button to its handler. Every skill card gets tap, press and release handlers, and
    /// the last two drive the long-press detail card. Saved sound and music levels then set the
    /// toggle states and labels.
    /// </summary>
    void Start()
    {
        isSkillPanelShow = false;

        DOTween.Init();

        for (int i=0; i<skillIcons.Length; i++)
        {
            AddBtnDelegateEvent(skillIcons[i].gameObject, OnSkillIcon2);

            //添加点击显示技能详情按钮
            AddBtnPressDelegateEvent(skillIcons[i].gameObject, PressSkillIcon);
            AddBtnReleaseDelegateEvent(skillIcons[i].gameObject, ReleaseSkillIcon);
        }

        AddBtnDelegateEvent(autoBtn, OnAutoBtn);
        AddBtnDelegateEvent(speedBtn, OnSpeedBtn);

        //暂停按钮--------
        AddBtnDelegateEvent(m_BtnPause, OnPauseBtn);
        AddBtnDelegateEvent(m_BtnBackCity, OnBackCityBtn);
        AddBtnDelegateEvent(m_BtnMusic, OnMusicBtn);
        AddBtnDelegateEvent(m_BtnSound, OnSoundBtn);
        AddBtnDelegateEvent(m_BtnContinueBattle, OnContinueBattleBtn);
        AddBtnDelegateEvent(quickDefeatBtn, OnQuickDefeat);

        m_MusicInGame = 0.7f;
        m_SoundInGame = 0.7f;

        InitSoundUI((UserData.GetInstance()).seValue);
        InitMusicUI((UserData.GetInstance()).bgmValue);

        selectTargetEnable = false;

        clickedEnemyCharacter = 0;

        isUIAnimation = false;
        autoTargetFlag = false;
    }

    /// <summary>
    /// 在战斗框架开始后的初始化
    /// </summary>
    public void InitStartPlay()
    {
        // Arena and multiple battles force auto on at x3 and hide the auto button. Guide and
        // normal levels run at 1.4 with no auto, pause or speed button. Teaching battles hide only
        // pause, and any other type shows all three. Time.timeScale is set directly here, so
        // speedBtnText keeps whatever SetGameSpeed last wrote.
        switch (BattleOriginalInfo.GetInstance().BattleType)
        {
            case (int)BattleTypeConstant.ArenaNormal:
            case (int)BattleTypeConstant.ArenaRank:
            case (int)BattleTypeConstant.ArenaWar:
            case (int)BattleTypeConstant.Multiple:
                battleManager.isAutoOn = true; //自动打开
                battleManager.timeScaleId = 3;
                Time.timeScale = 3f;
                autoBtn.SetActive(false);
                speedBtn.SetActive(true);
                m_BtnPause.SetActive(true);
                break;

			case (int)BattleTypeConstant.GuideLevel:
			case (int)BattleTypeConstant.NormalLevel:// 普通战役
                Time.timeScale = 1.4f;
                autoBtn.SetActive(false);
                m_BtnPause.SetActive(false);
                speedBtn.SetActive(false);
                break;
            case (int)BattleTypeConstant.TeachBattle1:
            case (int)BattleTypeConstant.TeachBattle2:
                m_BtnPause.SetActive(false);
                autoBtn.SetActive(true);
                speedBtn.SetActive(true);
                break;
            default:
                autoBtn.SetActive(true);
                speedBtn.SetActive(true);
                m_BtnPause.SetActive(true);
                break;
        }

        //根据是主线，而且按过自动战斗，那么战斗的时候默认是自动战斗
        if (BattleOriginalInfo.GetInstance().BattleType == (int)BattleTypeConstant.Main0 &&
            BattleOriginalInfo.GetInstance().isBattleAuto)
        {
            battleManager.isAutoOn = true;
            InitAutoBtn();
        }
    }


    /// <summary>
    /// Destroys the body objects at positions 6 to 11 in the same frame and empties their slots;
    /// positions 0 to 5 are left as they are.
    /// </summary>
    public void InitRolesRect()
    {
        for (int i = 6; i < 12; ++i)
        {
            if (RolesRect[i] != null)
            {
                DestroyImmediate(RolesRect[i]);
                RolesRect[i] = null;
            }
        }
    }

    /// <summary>
    /// Copies the manager's auto flag into the toggle, then matches the glow to it.
    /// </summary>
    private void InitAutoBtn()
    {
        if (battleManager.isAutoOn == true)
            autoBtn.GetComponent<ToggleExtension>().isOn = true;
        else
            autoBtn.GetComponent<ToggleExtension>().isOn = false;

        SetAutoButton();
    }
    
    private void SetAutoButton()
    {
        /* Animation 动画的code */
        if (battleManager.isAutoOn == true)
        {
            autoBtnEffect.SetActive(true);

        }
        else
        {
            autoBtnEffect.SetActive(false);
        }
    }

    void Update()
    {
        if (isSkillPressing)
        {
            // Counts frames, not seconds, so the hold needed depends on frame rate; at 60 fps, 30
            // frames is half a second. After the threshold, ShowSkillInfo runs again on every
            // frame until release.
            pressSkillTime++;
            if (pressSkillTime > 30)
            {
                ShowSkillInfo(pressSkillIndex);
            }
        }

        // A gap of more than 0.5 s resets the count before this frame's press is counted, so the
        // toggle fires only for three presses in a row, each within 0.5 s of the one before.
        if (Time.time - lastMouseDownTime > 0.5f)
        {
            mouseDownTimes = 0;
        }

        if (Input.GetMouseButtonDown(0))
        {
            mouseDownTimes++;
            lastMouseDownTime = Time.time;
            if (mouseDownTimes >= 3)
            {
                showBuffTips = !showBuffTips;
                mouseDownTimes = 0;
            }
        }
    }

    // 战斗回合数增加动画
    public IEnumerator RoundChange()
    {
        TopTurnLabel.transform.DOScaleX(0f, oneFrame * 5);
        yield return SceneManager3D.GetInstance().F01;
        TopTurnLabel.transform.DOScaleX(1f, oneFrame * 5);

        // 回合上限
        string formulaName = "main_task_max_turn";
        switch (battleManager.battleManagerData.BattleType)
        {
            case (int)legend.battle.BattleTypeConstant.Main0:
                formulaName = "main_task_max_turn";
                break;
            case (int)legend.battle.BattleTypeConstant.DailyMain:
                formulaName = "daily_level_max_turn";
                break;
            case (int)legend.battle.BattleTypeConstant.ArenaNormal:
            case (int)legend.battle.BattleTypeConstant.ArenaRank:
            case (int)legend.battle.BattleTypeConstant.ArenaWar:
            case (int)legend.battle.BattleTypeConstant.Multiple:
                formulaName = "arena_max_turn";
                break;
            case (int)legend.battle.BattleTypeConstant.Wave:
                formulaName = "infinity_level_max_turn";
                break;
            case (int)legend.battle.BattleTypeConstant.Tower:
            case (int)legend.battle.BattleTypeConstant.Guild:
                formulaName = "dungeon_max_turn";
                break;
        }
        // The formula result is cut to an int and passed as the second argument after the current
        // turn id.
        int turn = (int)GFormula.runFormula(formulaName);
        TopTurnLabel.text = LocalizationManager.GetInstance().GetString("${LOC_TURN_NO}", battleManager.GPlayer.GetCurrentTurn().turnID, turn);
    }

    /// <summary>
    /// Only the Canvas is switched off, so this object and its coroutines keep running while the
    /// HUD is hidden.
    /// </summary>
    public void Hide()
    {
        gameObject.GetComponent<Canvas>().enabled = false;
    }

    public void Show()
    {
        gameObject.GetComponent<Canvas>().enabled = true;
    }

    /// <summary>
    /// 选择目标，选择类型需得到技能spm的text.
    /// </summary>
    protected void ShowRowAndColumn(TargetChooseType tct)
    {
        switch (tct)
        {
            #region 特殊目标选择类型
            case TargetChooseType.EnemyAnyRow:
            case TargetChooseType.EnemyFrontRow:
            case TargetChooseType.EnemyBackRow:
            case TargetChooseType.AlliesBackRow:
            case TargetChooseType.AlliesAnyRow:
                SceneManager3D.GetInstance().ShowRowOfAoeThreeAndTwo();
                break;
            case TargetChooseType.EnemyAnyColumn:
                SceneManager3D.GetInstance().ShowColumnAoe();
                break;
            case TargetChooseType.AlliesAnyColumn:
                SceneManager3D.GetInstance().ShowColumnAoe();
                break;
            case TargetChooseType.EnemyAnyTwoInFrontRow:
                SceneManager3D.GetInstance().ShowRowOfAoeNeighborTwo();
                break;
            case TargetChooseType.AlliesAll:
                SceneManager3D.GetInstance().ShowAlliesAll();
                break;
            case TargetChooseType.EnemyAll:
                SceneManager3D.GetInstance().ShowEnemyAll();
                break;
            #endregion
            #region 普通目标选择类型
            default:
                SceneManager3D.GetInstance().ShowSingle();
                break;
            #endregion 
        }
    }

    /// <summary>
    /// Clears the old highlights and shield effect, reads the skill in slot skillID, asks it which
    /// positions charID may target, and marks them. With no targets it pops a message, then still
    /// runs the rest with the empty list. The slot must hold a skill, and StartOrder must already
    /// have set the character.
    /// </summary>
    protected void SelectTarget()
    {
        SceneManager3D.GetInstance().DeSelectAll();
        SceneManager3D.GetInstance().DeleteStrongShield();

        Skill s = GetSkillBySlot(skillID);

        // 获得选择目标类型
        TXTFactory.TXTskill skillTable = legend.battle.logic.SkillReader.GetInstance().GetTable((int)s.sID, s.lv);
        UnityEngine.Debug.Log((TargetChooseType)skillTable.type);


        List<int> targets = s.GetAllTargetsThatCouldBeSelected(charID);
        SceneManager3D.GetInstance().CreatStrongShieldEffect(s);


        if (targets.Count == 0)
        {
            BattlePopText.GetInstance().PopMidText("${LOC_NOTARGET}");
        }

        SceneManager3D.GetInstance().SelectTargets(targets);
        ShowRowAndColumn((TargetChooseType)legend.battle.logic.SkillReader.GetInstance().GetTable((int)s.sID, s.lv).type);
    }

    private void ShowIcon(int i)
    {
        skillIcons[i].ShowIcon();
    }

    private void HideIcon(int i)
    {
        skillIcons[i].HideIcon();
    }

    //波次出现（新波次）
    public IEnumerator StartPlayWaveStart(int wave)
    {
        waveStartText.text = LocalizationManager.GetInstance().GetString("${LOC_WAVE_NO}", wave,battleManager.TotalSection);
        waveStart.SetActive(true);
        yield return new WaitForSeconds(1.1f);
        Time.timeScale = SceneManager3D.GetInstance().timeScale;

        waveStart.SetActive(false);

        TopTurnShow();

        m_BtnPause.transform.DOLocalMoveY(280, 0.3f); //暂停按钮
        autoBtn.transform.DOLocalMoveY(58.4f, 0.3f);
        speedBtn.transform.DOLocalMoveY(58.4f, 0.3f);
    }

    /// <summary>
    /// Slides the turn bar to its origin over one second; ResetWaveStart moves it 50 units up in
    /// oneFrame * 6, which is 0.24 s at x1.4.
    /// </summary>
    public void TopTurnShow()
    {
        TopTurn.transform.DOLocalMove(new Vector3(0, 0, 0), 1f);
    }

    public void ResetWaveStart()
    {
        TopTurn.transform.DOLocalMove(new Vector3(0, 50, 0), oneFrame*6);
    }

    //再浏览一次技能的所有信息  显示技能面板
    private void SetSkill()
    {
        for (int i = 0; i < HUDScript.SkillNum; ++i)
        {
            slotSkill[i] = null;
            slotSkill[i] = GetSkillBySlot(i);
        }
    }

    /// <summary>
    /// The flag is set before the animation, so an order that arrives meanwhile takes the
    /// SwitchCards path. After the slide and card flips, the selection frame is placed on the
    /// current slot.
    /// </summary>
    public IEnumerator ShowSkillPanel()
    {
        skillShowFlag = true;
        SetSkill();

        skillPanel.SetActive(true);

        yield return StartCoroutine(ShowSkillPanelAnimation());

        SelectSkillAnimation(skillID, true);
        isSkillPanelShow = true;

    }

    // 呼叫编辑的SkillPanel出来的时候
    private IEnumerator ShowSkillPanelAnimation()
    {
        InitSkillCards();
        yield return StartCoroutine(SkillPanelMove());
        yield return StartCoroutine(SkillCardsAnimation());
        yield return F006;
    }

    // skillpanel出来之前把技能卡的位置和显示调整好  隐藏技能卡牌上方的文字icon
    private void InitSkillCards()
    {
        for (int i = 0; i < SkillNum; ++i)
        {
            switchCardAnimation[i].SetActive(false);
            skillIcons[i].gameObject.SetActive(true);
            HideIcon(i);
            if (slotSkill[i] == null)
            {
                skillIcons[i].gameObject.SetActive(false);
            }
        }
    }

    // 呼叫编辑的SkillPanel的时候 滖面动画
    private IEnumerator SkillPanelMove()
    {
        skillPanel.transform.DOLocalMove(new Vector3(0, 0, 0), 0.3f);
        yield return F006;
    }


    // 根据与skillpanel的关系调整技能图标的卡牌动画
    private IEnumerator SkillCardsAnimation()
    {
        for (int i = 0; i < SkillNum; ++i)
        {
            if (i == (SkillNum - 1))
            {
                yield return StartCoroutine(OneCardRollHalf(i));
            }
            else
            {
                StartCoroutine(OneCardRollHalf(i));
                yield return F006;
            }
            SetSkillRelease(i);
        }
    }

    // 技能卡牌动画前一半帧
    private IEnumerator OneCardRollHalf(int i)
    {
        skillIcons[i].transform.DOScaleX(0f, oneFrame * 5);
        skillIcons[i].transform.DOLocalMoveY(150, oneFrame * 5);
        yield return SceneManager3D.GetInstance().F01;
        SetCardIcon(i, m_NowOrderChar);
        skillIcons[i].transform.DOScaleX(1f, oneFrame * 5);
        skillIcons[i].transform.DOLocalMoveY(109, oneFrame * 5);
    }

    /// <summary>
    /// Clears the flag first so the next order slides the panel in again. It hides the frame
    /// (parked on slot 0), clears the highlights, then plays the exit animation.
    /// </summary>
    public IEnumerator HideSkillPanel()
    {
        skillShowFlag = false;
        SelectSkillAnimation(0, false);
        SceneManager3D.GetInstance().DeSelectAll();
        yield return StartCoroutine(HideSkillPanelAnimation());
    }

    // 技能卡牌图标反转并且技能Panel回到显示以前所在的地方
    private IEnumerator HideSkillPanelAnimation()
    {
        yield return StartCoroutine(ReverseRollHalfOneCard());
        yield return StartCoroutine(SkillPanelBack());
        yield return F006;
    }

    // 技能panel在关闭前的回到原位的动画
    private IEnumerator SkillPanelBack()
    {
        skillPanel.transform.DOLocalMove(new Vector3(0f, -209f, 0f), oneFrame * 6);
        yield return F006;
    }

    // technique card displayed on the screen are reverted once.
    private IEnumerator ReverseRollHalfOneCard()
    {
        skillIcons[0].transform.DOScaleX(0f, oneFrame * 5);
        skillIcons[1].transform.DOScaleX(0f, oneFrame * 5);
        skillIcons[2].transform.DOScaleX(0f, oneFrame * 5);
        skillIcons[3].transform.DOScaleX(0f, oneFrame * 5);
        yield return SceneManager3D.GetInstance().F01;
        for (int i = 0; i < 4; i++)
        {
            HideIcon(i);
            skillIcons[i].transform.DOScaleX(1f, oneFrame * 5);
        }
        yield return SceneManager3D.GetInstance().F01;
    }

    /// <summary>
    /// Records the character, restores its last chosen slot from the scene, and shows its MP as "MP
    /// / MaxMP". The MP ring fill multiplies by 1.0f so the division is done in floating point; 30
    /// of 120 gives 0.25. NewOneOrder is then started without being waited on.
    /// </summary>
    public void StartOrder(int charID)
    {
        this.charID = charID;
        skillID = SceneManager3D.GetInstance().GetLastSelect(this.charID);
        m_NowOrderChar = battleManager.GetCharacter(charID);
        mpLabel.text = m_NowOrderChar.cAttribute.MP + " / " + m_NowOrderChar.cAttribute.value[CharAttrType.MaxMP];
        topSkillBar.fillAmount = m_NowOrderChar.cAttribute.MP * 1.0f / m_NowOrderChar.cAttribute.value[CharAttrType.MaxMP];
        isOrdering = true;
        StartCoroutine(NewOneOrder());
    }

    /// <summary>
    /// If the panel is already out, this waits for the card switch. Otherwise it starts the panel
    /// show without waiting and wires the role clicks, so targets are marked while the panel is
    /// still animating.
    /// </summary>
    public IEnumerator NewOneOrder()
    {
        isUIAnimation = true;
        if (skillShowFlag == true)
            yield return StartCoroutine(SwitchCards());
        else
        {
            StartCoroutine(ShowSkillPanel());
            LoadRoleRect();
        }
        SelectTarget();
        selectTargetEnable = true;

        isUIAnimation = false;
    }

    /// <summary>
    /// The flag is cleared and the camera reset before the hide animation starts.
    /// </summary>
    public void EndOrder()
    {
        isSkillPanelShow = false;
        SceneManager3D.GetInstance().SetNormalCamera();
        StartCoroutine(HideSkillPanel());
    }

    public void ShowFinalSkillName(string name)
    {
        name = LocalizationManager.GetInstance().GetString(name);
        FinalSkillName.text = name;
    }

    public void HideFinalSkillName()
    {
        FinalSkillName.text = string.Empty;
    }

    /// <summary>
    /// Picks the enemy or ally banner and puts the localized name in its first child's Text. It
    /// waits four F05 steps, then hides both banners.
    /// </summary>
    public IEnumerator ShowSkillName(bool isEnemy, string name)
    {
        name = LocalizationManager.GetInstance().GetString(name);
        float time = 0.5f;
        if (isEnemy)
        {
            SkillNameEnemyPanel.SetActive(true);
            SkillNameEnemyPanel.transform.GetChild(0).GetComponent<Text>().text = name;
        }
        else
        {
            SkillNamePanel.SetActive(true);
            SkillNamePanel.transform.GetChild(0).GetComponent<Text>().text = name;
        }
        yield return SceneManager3D.GetInstance().F05;
        yield return SceneManager3D.GetInstance().F05;
        yield return SceneManager3D.GetInstance().F05;
        yield return SceneManager3D.GetInstance().F05;
        SkillNameEnemyPanel.SetActive(false);
        SkillNamePanel.SetActive(false);
    }


    /// <summary>
    /// Walks positions 11 down to 0. Each live actor that is not yet wired has its body object
    /// taken as a clickable rect and gets click, long-press and release handlers. The actor's
    /// isLoadRoleRect flag stops handlers from being added twice when a later order calls this
    /// again.
    /// </summary>
    private void LoadRoleRect()
    {

        for (int i = 11; i >= 0; --i)
        {
            Character ch = battleManager.GetCharacter(i);
            if (ch.IsDead)
                continue;
            if (SceneManager3D.GetInstance().actorList[i].isLoadRoleRect)
                continue;
            RolesRect[i] = SceneManager3D.GetInstance().actorList[i].roleBody;

            Button tempBtn = RolesRect[i].GetComponent<Button>();
            tempBtn.onClick.AddListener(
                delegate() { RolesRectClickEvent(tempBtn.gameObject); });

            AddBtnLongPressDelegateEvent(RolesRect[i], LongPressRolesRect);
            AddBtnReleaseDelegateEvent(RolesRect[i], ReleaseRolesRect);

            SceneManager3D.GetInstance().actorList[i].isLoadRoleRect = true;
        }

    }

    public bool IsOrderDone()
    {
        return !isOrdering;
    }

    public bool getSelectTargetEnable()
    {
        return selectTargetEnable;

    }
    /// <summary>
    /// Copies the toggle into the manager and updates the glow. The glow's active state is saved as
    /// isBattleAuto so a later Main0 battle starts in auto.
    /// </summary>
    public void OnAutoBtn(GameObject _obj)
    {
        if (autoBtn.GetComponent<ToggleExtension>().isOn == true)
            battleManager.isAutoOn = true;
        else
            battleManager.isAutoOn = false;

        SetAutoButton();
        BattleOriginalInfo.GetInstance().isBattleAuto = autoBtnEffect.activeSelf;
    }

    /// <summary>
    /// Builds the dimming mask only once. It becomes the first child of the pause panel so it draws
    /// behind the menu items, is centred, and gets offsets of ±520 and ±300 from its anchors.
    /// </summary>
    protected void CreatePauseMenus()
    {
        if (m_PanelPauseBg == null)
        {
            m_PanelPauseBg = Util3D.CreatePrefabGameObject("UI/PausePanelMask", string.Empty);

            m_PanelPauseBg.transform.parent = m_PanelPause.transform;
            m_PanelPauseBg.transform.SetAsFirstSibling();

            m_PanelPauseBg.transform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            m_PanelPauseBg.transform.GetComponent<RectTransform>().offsetMax = new Vector2(520, 300);
            m_PanelPauseBg.transform.GetComponent<RectTransform>().offsetMin = new Vector2(-520, -300);
            m_PanelPauseBg.transform.GetComponent<RectTransform>().localScale = Vector2.one;
        }
    }

    /// <summary>
    /// Time scale 0 stops scaled time, and camera depth 3 draws the HUD over the other cameras.
    /// OnContinueBattleBtn sets the depth back to 1 and reapplies the speed step instead of a saved
    /// scale.
    /// </summary>
    public void OnPauseBtn(GameObject _obj)         //暂停菜单按钮
    {
        Time.timeScale = 0f;
        base.transform.GetComponent<Canvas>().worldCamera.depth = 3;
        CreatePauseMenus();
        m_PanelPause.SetActive(true);
    }

    public void OnContinueBattleBtn(GameObject _obj)    //继续战斗按钮
    {
        SetGameSpeed();
        base.transform.GetComponent<Canvas>().worldCamera.depth = 1;
        m_PanelPause.SetActive(false);
    }

    /// <summary>
    /// In local test mode this drops the manager and loads the test scene. Otherwise it restores
    /// the speed, forces a defeat in the scene, and exits the battle. Both paths clear
    /// isBattleAuto, so the next Main0 battle starts manual.
    /// </summary>
    public void OnBackCityBtn(GameObject _obj)          //返回城市按钮
    {
		if (LocalTestApp.GetInstance().localTest) 
		{
			GameApp.GetInstance().battleManager = null;
            UnityEngine.Application.LoadLevel("BattleTest");
		}
		else
		{
	        SetGameSpeed();
            SceneManager3D.GetInstance().QuickDefeat();
            LegendRoot.GetInstance().ExitBattle();

        }


        BattleOriginalInfo.GetInstance().isBattleAuto = false;
		
    }

    public void OnMusicBtn(GameObject _obj)         //背景音乐按钮
    {
        // The label is child index 2 of the toggle. Turning it on applies m_MusicInGame rather
        // than the saved level; turning it off mutes.
        Text mt = _obj.transform.GetChild(2).GetComponent<Text>();
        if (_obj.GetComponent<ToggleExtension>().isOn == true)
        {
            AudioManager.GetInstance().SetMusicVolume(m_MusicInGame);
            mt.text = LocalizationManager.GetInstance().GetString("${LOC_BAT_OPTION_2}");
        }
        else
        {
            mt.text = LocalizationManager.GetInstance().GetString("${LOC_BAT_OPTION_3}");
            AudioManager.GetInstance().SetMusicVolume(0f);
        }
    }

    public void OnSoundBtn(GameObject _obj)         //音效按钮
    {
        // Works like the music toggle, using m_SoundInGame and the sound volume.
        Text st = _obj.transform.GetChild(2).GetComponent<Text>();
        if (_obj.GetComponent<ToggleExtension>().isOn == true)
        {
            AudioManager.GetInstance().SetSoundVolume(m_SoundInGame);
            st.text = LocalizationManager.GetInstance().GetString("${LOC_BAT_OPTION_4}");
        }
        else
        {
            st.text = LocalizationManager.GetInstance().GetString("${LOC_BAT_OPTION_5}");
            AudioManager.GetInstance().SetSoundVolume(0f);
        }
    }

    /// <summary>
    /// A nonzero saved level turns the toggle on. Zero only sets the off label and leaves the
    /// toggle as it was.
    /// </summary>
    private void InitSoundUI(float sound)                           //初始化音量
    {
        if (sound != 0f)
        {
            m_BtnSound.GetComponent<ToggleExtension>().isOn = true;
            m_BtnSound.transform.GetChild(2).GetComponent<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_BAT_OPTION_4}");
        }
        else
        {
            m_BtnSound.transform.GetChild(2).GetComponent<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_BAT_OPTION_5}");
        }
    }

    private void InitMusicUI(float music)                            //初始化音量
    {
        if (music != 0f)
        {
            m_BtnMusic.GetComponent<ToggleExtension>().isOn = true;
            m_BtnMusic.transform.GetChild(2).GetComponent<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_BAT_OPTION_2}");
        }
        else
        {
            m_BtnMusic.transform.GetChild(2).GetComponent<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_BAT_OPTION_3}");
        }
    }

    /// <summary>
    /// Cycles the speed step 1 → 2 → 3 → 1, applies it, and saves it as text under BattleSpeed for
    /// the current player.
    /// </summary>
    public void OnSpeedBtn(GameObject _obj)
    {
        battleManager.timeScaleId++;

        if (battleManager.timeScaleId > 3)
        {
            battleManager.timeScaleId = 1;
        }
        SetGameSpeed();

        SaveDataByKeyValue.SetStringWithPid("BattleSpeed", battleManager.timeScaleId.ToString());
    }


    /// <summary>
    /// Steps 1, 2 and 3 map to scales 1.4, 2 and 3. Any other id leaves the scale alone but still
    /// writes "x" and that id to the label.
    /// </summary>
    public void SetGameSpeed()
    {
        switch (battleManager.timeScaleId)
        {
            case 1:
                SceneManager3D.GetInstance().SetGameTimeScale(1.4f);
                break;

            case 2:
                SceneManager3D.GetInstance().SetGameTimeScale(2f);
                break;

            case 3:
                SceneManager3D.GetInstance().SetGameTimeScale(3f);
                break;
        }
        speedBtnText.text = "x" + battleManager.timeScaleId.ToString();
    }
    
    //显示技能详情
    public void ShowSkillInfo(int index)
    {
        skillInfoObj.SetActive(true);
        RectTransform st = skillInfoObj.transform as RectTransform;
        if (index == 3)
        {
            // 为最后一个技能，所以x轴方向移动比较多 
            st.anchoredPosition = ((skillIcons[index].transform) as RectTransform).anchoredPosition + new Vector2(-40, 100);
        }
        else
        {
            st.anchoredPosition = ((skillIcons[index].transform) as RectTransform).anchoredPosition + new Vector2(0, 100);
        }
        Skill skill = GetSkillBySlot(index);




        ActiveSkillData skillTable = ActiveSkillData.CreateSkillData((int)skill.sID, skill.lv, ConstantCharacterRare.Normal, true);
        
        skillInfoText.text = skillTable.GetSkillDesc1();
        skillInfoText.color = new Color(1, 1, 1); 

        // Normal-rarity data is built for the slot's skill, so the second description depends only
        // on skill id and level.
        string skillDesc2 = skillTable.GetSkillDesc2();  // 升星之后的加成属性描述

        st.sizeDelta = new Vector2(st.sizeDelta.x, skillInfoText.preferredHeight + 46);

        // With a bonus text, the top text shows the bonus in light purple, and the base text moves
        // to skillInfoText2. Heights stack: if the bonus text needs 60, the card is 106 high, the
        // divider sits at 106, and the height grows to 118. skillInfoText2 sits at 118, and if it
        // needs 40 the card ends at 184.
        if (skillDesc2 != string.Empty)
        {
            skillInfoText.color = new Color(186.0f/255.0f, 132.0f/255.0f, 254.0f/255.0f); // 淡紫色
            skillInfoText2.text = skillInfoText.text;
            skillInfoText.text = skillDesc2;
            st.sizeDelta = new Vector2(st.sizeDelta.x, skillInfoText.preferredHeight + 46);

            // 显示分界线
            Transform t_line = st.FindChild("line");
            t_line.gameObject.SetActive(true);
            t_line.localPosition = new Vector3(0, st.sizeDelta.y, 0);
            st.sizeDelta = new Vector2(st.sizeDelta.x, st.sizeDelta.y + 12);

            skillInfoText2.gameObject.SetActive(true);
            skillInfoText2.transform.localPosition = new Vector3(0,st.sizeDelta.y,0);
            st.sizeDelta = new Vector2(st.sizeDelta.x, st.sizeDelta.y + skillInfoText2.preferredHeight + 26);

        }
        else
        {
            skillInfoText2.gameObject.SetActive(false);
            st.FindChild("line").gameObject.SetActive(false);
        }





        CameraAnimationXScript.GetInstance().istest = true;
    }

    public void HideSkillInfo()
    {
        skillInfoText.resizeTextForBestFit = false;
        skillInfoObj.SetActive(false);
    }

    /// <summary>
    /// Finds which card was pressed; in the long-press tutorial only slot 0 counts. pressSkillTime
    /// is not reset here, because release does that.
    /// </summary>
    public void PressSkillIcon(GameObject _obj)
    {
        UnityEngine.Debug.Log("down skill");
        for (int i = 0; i < HUDScript.SkillNum; i++)
        {
            if (EnableLongPressTutorial && i != 0) // 长按技能教学
            {
                continue;
            }

            if (_obj.Equals(skillIcons[i].gameObject))
            {
                isSkillPressing = true;
                pressSkillIndex = i;
            }
        }
    }

    /// <summary>
    /// Always stops the count. In the long-press tutorial the details stay open after release.
    /// </summary>
    public void ReleaseSkillIcon(GameObject _obj)
    {
        isSkillPressing = false;
        pressSkillTime = 0;

        if (EnableLongPressTutorial) // 长按技能教学
        {
            return;
        }

        HideSkillInfo();
    }

    /// <summary>
    /// In the touch tutorial this shows details for pressSkillIndex, the card last pressed.
    /// Otherwise a releasable card becomes skillID with a success sound and the allies camera or
    /// the normal camera. A card that can't be released plays the fail sound and keeps the old
    /// skillID. The frame and targets are then refreshed for whatever skillID now holds.
    /// </summary>
    public void OnSkillIcon2(GameObject _obj)
    {
        if (EnableSkillIconTouchTutorial) // 点击技能技能图标教学
        {
            ShowSkillInfo(pressSkillIndex);
            return;
        }

        for (int i = 0; i < HUDScript.SkillNum; i++)
        {
            if (_obj.Equals(skillIcons[i].gameObject))
            {
                if (SkillCanBeRelease(i))
                {
                    skillID = i;

                    AudioManager.GetInstance().PlaySound("Audio/button_success");
                    if (SkillForAllices(skillID))
                    {
                        SceneManager3D.GetInstance().SetAllicesCamera();
                    }
                    else
                    {
                        SceneManager3D.GetInstance().SetNormalCamera();
                    }
                }
                else
                {
                    AudioManager.GetInstance().PlaySound("Audio/button_fail");
                }
            }
        }

        StartCoroutine(SkillIconChoose());
        SelectTarget();
        selectTargetEnable = true;
    }

    /// <summary>
    /// Projects a world point through the main camera to screen space, then back into world space
    /// through the HUD canvas camera, keeping the HUD's own z, so a UI element can sit over a 3D
    /// point.
    /// </summary>
    public Vector3 GetScreenPos(Vector3 wPos)
    {
        Vector3 screenpos = Camera.main.WorldToScreenPoint(wPos);
        screenpos = base.transform.GetComponent<Canvas>().worldCamera.ScreenToWorldPoint(screenpos);
        return new Vector3(screenpos.x, screenpos.y, base.transform.position.z) * 1f;
    }

    // lighten up current skill selection
    private void SelectSkillAnimation(int i, bool flag)
    {
        SelectIcon.transform.localPosition = skillIcons[i].transform.localPosition;
        SelectIcon.SetActive(flag);
    }

    private IEnumerator SkillIconChoose()
    {
        if (autoTargetFlag == false)
        {
            SelectSkillAnimation(skillID, true);
        }
        yield return 0;
    }


    /// <summary>
    /// Ends the order without a click by clearing both selection gates, which makes IsOrderDone
    /// true.
    /// </summary>
    private void AutoSelectTargets()
    {

        Skill s = GetSkillBySlot(skillID);

        selectTargetEnable = false;
        isOrdering = false;
    }

    private IEnumerator ResetLongPress()
    {
        yield return new WaitForSeconds(0.25f);
    }

    public void ReleaseRolesRect(GameObject _obj)
    {
    }

    public void LongPressRolesRect(GameObject _obj)
    {
        UnityEngine.Debug.LogError("LongPressRolesRect");
    }

    /// <summary>
    /// For random single, two or three enemy types, this returns the whole side of the clicked
    /// position: 6 to 11 when the scene calls it an enemy, otherwise 0 to 5. Any other type asks
    /// the skill for its manual targets around the clicked position, relative to charID.
    /// </summary>
    public List<int> GetTargetsLongPress(int clickedChar)
    {
        List<int> temp = new List<int>();

        Skill ch = m_NowOrderChar.GetSkillBySlot(GetInstance().skillID, SceneManager3D.GetInstance().actorList[m_NowOrderChar.PosID].isMirroring);
        if (ch.GetTargetChooseType() == TargetChooseType.EnemyRandomSingle || ch.GetTargetChooseType() == TargetChooseType.EnemyRandomTwo || ch.GetTargetChooseType() == TargetChooseType.EnemyRandomThree)
        {
            if (SceneManager3D.GetInstance().IsEnemy(clickedChar))
            {
                for (int i = 6; i < 12; i++)
                {
                    temp.Add(i);
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    temp.Add(i);
                }
            }
        }
        else
        {
            temp = ch.GetTargetsManually(clickedChar, charID);
        }
        return temp;
    }

    /// <summary>
    /// Refreshes the cache, then plays each slot's switch animation in turn with F01 between them,
    /// swapping the card's face and releasable state as each one plays.
    /// </summary>
    private IEnumerator SwitchCards()
    {
        SetSkill();
        for (int i = 0; i < switchCardAnimation.Length; i++)
        {
            StartCoroutine(switchCardAnimation[i].GetComponent<SequenceAnimation>().Play(oneFrame * 1f));
            yield return SceneManager3D.GetInstance().F01;
            SetCardIcon(i, m_NowOrderChar);
            SetSkillRelease(i);
        }

        yield return oneFrame * 2f;
    }


    //选中的人 闪烁
    public IEnumerator TargetsBlinker(List<int> targetsID)
    {

        for (int i = 0; i < targetsID.Count; ++i)
        {
            Sprite sprite = Resources.Load<GameObject>("UI/Share/greenFrame").GetComponent<SpriteRenderer>().sprite;
            RolesRect[targetsID[i]].transform.GetChild(0).GetComponent<Image>().sprite = sprite;
            RolesRect[targetsID[i]].transform.GetChild(0).GetComponent<Image>().color = new UnityEngine.Color(1, 1, 1, 1);
        }
        yield return new WaitForSeconds(0.25f);

        for (int i = 0; i < RolesRect.Length; i++)
        {
            Character c = battleManager.GetCharacter(i);

            if (RolesRect[i] == null) continue;
            RolesRect[i].transform.GetChild(0).GetComponent<Image>().color = new UnityEngine.Color(1, 1, 1, 1);
        }


    }

    /// <summary>
    /// Sprite names are built from the skill table. The icon number is zero-padded to three digits,
    /// so 7 gives "skill007". The attribute gives "icon_" plus its name, and the range gives
    /// "shot_" plus shotName. The card also gets the base MP cost, this character's MP cost and its
    /// current MP.
    /// </summary>
    private void SetCardIcon(int skillSlot, Character ch)
    {
        Skill s = slotSkill[skillSlot];

        if (s != null)
        {

            string cdCnt = "";
            Sprite icon = PNGs.LoadSprite("skill" + s.skillTable.icon.ToString("000"));
            Sprite attr = PNGs.LoadSprite("icon_" + s.skillTable.attrribute);

            Sprite shot = PNGs.LoadSprite("shot_" + shotName(s));

            skillIcons[skillSlot].GetComponent<SkillIcon>().SetIcon(icon, cdCnt, s.skillTable.mp,
                s.GetUsingMP(ch), ch.cAttribute.MP, attr, shot);
            skillIcons[skillSlot].gameObject.SetActive(true);
        }
        else
        {
            skillIcons[skillSlot].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Built on first use and shared by every instance.
    /// </summary>
    static Dictionary<string, int> boc;
    /// <summary>
    /// Range letters A, F, S, L and M map to aoe, friend, shot, long and middle; for example "L"
    /// gives 3 and then "long". A null or unknown range falls back to "shot".
    /// </summary>
    private string shotName(Skill s)
    {
        string range = s.GetRange();

        if (range != null)
        {
            if (boc == null)
            {
                boc = new Dictionary<string, int>(5);
                boc.Add("A", 0);
                boc.Add("F", 1);
                boc.Add("S", 2);
                boc.Add("L", 3);
                boc.Add("M", 4);
            }

            int shotNo;
            if (boc.TryGetValue(range, out shotNo)) {
                switch  (shotNo) 
                {
                    case 0: return "aoe";
                    case 1: return "friend";
                    case 2: return "shot";
                    case 3: return "long";
                    case 4: return "middle";
                }
            }
        }
        return "shot";
    }
    /// <summary>
    /// 最关键的按钮
    /// </summary>
    /// <param name="_obj"></param>

    private void RolesRectClickEvent(GameObject _obj)
    {
        // lastSkillID and lastCharID are saved before the gates are checked, so they change even
        // on a rejected click. A click counts only while selecting, ordering, in manual mode and
        // with autoTargetFlag off.
        if (EnableLongPressTutorial)
        {
            return;
        }

        lastSkillID = skillID;
        lastCharID = charID;

        if (!selectTargetEnable)
        {
            return;
        }

        if (!isOrdering)
        {
            return;
        }

        if (battleManager.isAutoOn)
        {
            return;
        }

        if (autoTargetFlag)
        {
            return;
        }


        clickedEnemyCharacter = 1;

        // Matches the clicked object to its position. Only a position whose selection effect is
        // active is accepted; otherwise the method logs and returns with the order still open.
        int isClick = 0;
        for (int i = 0; i < 12; i++)
        {
            if (_obj == (RolesRect[i]))
            {
                isClick = 1;
                if (SceneManager3D.GetInstance().selectEffect[i].activeSelf)
                {
                    clickedEnemyCharacter = i;
                    UnityEngine.Debug.Log("按下" + i);
                }
                else
                {
                    UnityEngine.Debug.LogError("rolerect ");
                    return;
                }
            }
        }

        if (isClick == 0)
        {
            UnityEngine.Debug.LogError("不存在rolesRect！");
            return;
        }

        // Makes the frame image transparent on every live position, then clears the highlights and
        // both gates and hides the selection frame. Clearing isOrdering is what IsOrderDone
        // reports back.
        for (int i = 0; i < 12; i++)
        {
            Character c = battleManager.GetCharacter(i);
            if (c.IsDead)
            {
                continue;
            }

            RolesRect[i].transform.GetChild(0).GetComponent<Image>().color = new UnityEngine.Color(1, 1, 1, 0);


        }

        if (autoTargetFlag == false)
        {
            SceneManager3D.GetInstance().DeSelectAll();
            selectTargetEnable = false;
            isOrdering = false;
            SelectIcon.SetActive(false);
        }



    }



    public void OnRolesRect(GameObject _obj)
    {
    }


    /// <summary>
    /// Asks the current character for the skill in that slot, passing whether its actor is
    /// mirrored; StartOrder must already have run.
    /// </summary>
    public Skill GetSkillBySlot(int skillID)
    {
        Skill s = m_NowOrderChar.GetSkillBySlot(skillID, SceneManager3D.GetInstance().actorList[m_NowOrderChar.PosID].isMirroring);
        return s;
    }

    /// <summary>
    /// Greys out a card that can't be released and marks it ready otherwise.
    /// </summary>
    private void SetSkillRelease(int skillSlotID)
    {
        if (SkillCanBeRelease(skillSlotID) == false)
        {
            skillIcons[skillSlotID].SetSkillRelease();
        }
        else
        {
            // 气可以使用技能
            skillIcons[skillSlotID].SetSkillCanRelease();
        }
    }

    #region 条件判断

    //技能释放的条件
    private bool SkillCanBeRelease(int skillSlotID)
    {
        Skill s = GetSkillBySlot(skillSlotID);

        if (s == null)
        {
            return false;
        }

        return s.CanBeReleasedByCharacter(m_NowOrderChar);
    }

    /// <summary>
    /// True only for a skill that exists and is aimed at allies. OnSkillIcon2 uses it to choose the
    /// camera.
    /// </summary>
    private bool SkillForAllices(int skillSlotID)
    {
        Skill s = GetSkillBySlot(skillSlotID);

        return (s != null && s.IsAllices());
    }

    //胜利
    private void OnQuickVictory(GameObject obj)
    {
        SceneManager3D.GetInstance().QuickVictory();
    }

    //失败
    private void OnQuickDefeat(GameObject obj)
    {
		if (LocalTestApp.GetInstance().localTest) 
		{
			GameApp.GetInstance().battleManager = null;
            Application.LoadLevel("BattleTest");
		}
		else
		{
        	SceneManager3D.GetInstance().QuickDefeat();
		}
    }

    #endregion

}
