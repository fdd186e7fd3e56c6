/*
 * Drives the end-of-battle result screen. After SetController supplies a controller holding the
 * win flag and the player before and after the battle, Init plays the win or fail sound and
 * branches on the battle type. Arena-style battles build and animate a portrait, rank and score
 * panel. Type 60 only restyles the title. Every other type lays out level, experience, character
 * and reward widgets up front in WinInit or Defeat, then plays chained coroutines timed in
 * multiples of speedUnit with DOTween tweens and WaitForSeconds. Taps on the layers and buttons
 * advance to the next stage, leave for the city or the gem draw, or fire the public delegates.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Libra.Unity.UI;
using System.IO;
using static g.txt.TXTFactory;
using legend.battle.logic;
using com.tellaren.legend.net.protocol;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// State shared between the coroutines lives here. The card and icon lists and propDic built by the
/// layout methods are read later by the animations, and the bool flags gate waits and taps.
/// </summary>
public class UISettlement : BaseUGUI
{

#region 委托

    /// <summary>
    /// Parameterless callback type for the four hooks below; every hook is null-checked before it
    /// is invoked, so an unassigned hook just skips that step.
    /// </summary>
    public delegate void NoParamFunc();
    /// <summary>
    /// Raised when the reward animation ends, at the close of PropAnimation or StartFiendAnimation;
    /// the arena and type-60 flows do not raise it.
    /// </summary>
    public NoParamFunc UIAnimationEndEvent;
    /// <summary>
    /// Invoked by the retry button handler; that button is shown only after a win of battle type 1
    /// (see PropAnimation).
    /// </summary>
    public NoParamFunc onReChallangeBtn;
    public NoParamFunc onNextChallangeBtn;
    /// <summary>
    /// Called at the very end of TitleAnimation, after the title has snapped to its resting
    /// position.
    /// </summary>
    public NoParamFunc showLevelUpUI;

#endregion


    /// <summary>
    /// Source of isWin, both player snapshots and the transport calls; almost every method
    /// dereferences it, so SetController must run before Init.
    /// </summary>
    private UISettlementController mSettlementController;
    /// <summary>
    /// Reward item id mapped to the count gained in this battle. WinInit builds it as the largest
    /// count per id in the new snapshot minus the count in the old one, and PropItemsAnimation
    /// reads its size for the scroll arrow.
    /// </summary>
    public Dictionary<int,int> propDic = new Dictionary<int, int>();

    /// <summary>
    /// Characters in the new snapshot whose server id is absent from the old one, in order. There
    /// is one entry per copy, so GetNewCharacterNum can count copies of the same characterId.
    /// </summary>
    public List<PCharacter> newCharDic = new List<PCharacter>();
    /// <summary>
    /// Subset of newCharDic not yet in the album, unique by characterId; filled by
    /// SetNeewShowNewCharList and read by ShowNewCharacter.
    /// </summary>
    public List<PCharacter> needShowNewEffectCharList = new List<PCharacter>(); 
    public GameObject settlementLayer;
    public Text goldDelta;
    public Text expDelta;
    public Text nextLvNeedExp;
    public Text lvText;
    public GameObject expValue;
    public GameObject charList;
    public GameObject propList;
    public GameObject bottomTips;
    public GameObject titleBg;
    public GameObject titleBgFailure;
    public GameObject titleTxt;

    /// <summary>
    /// Star images lit by WinInit and MissionPanelAnimation and spun in by TitleAnimation, indexed
    /// in step with sNum.
    /// </summary>
    public GameObject[] starArray;
    public GameObject starParent;
    public GameObject propBg;
    public GameObject levelBar;
    public GameObject abilityUpTips;
    public GameObject[] ablilityUpObjs;
    /// <summary>
    /// Cards and icons created by WinInit or Defeat; ExpBarAnimation and PropItemsAnimation walk
    /// these lists later, so the layout must be built first.
    /// </summary>
    private List<GameObject> charItems;
    private List<GameObject> propItems;
    /// <summary>
    /// Set by the first tap after a loss, so the next tap on the layer leaves the screen instead of
    /// showing the tips again; Init clears it.
    /// </summary>
    private bool isAbilityUpTipsShowed = false;
    /// <summary>
    /// PropAnimation polls this every frame and waits until ExpBarAnimation sets it at the end of
    /// the bar fill.
    /// </summary>
    private bool isExpAnimationOver = false;
    private bool isStartMusic = false;
    public Text selfNameTxt;
    public ComIcon selfPortrait;
    public GameObject selfPortraitEffectObj;
    /// <summary>
    /// Arena panel frame that ArenaFrameMove slides in and that the first tap after a loss hides in
    /// OnSettlementLayer.
    /// </summary>
    public GameObject arenaSettlementFrame;
    public Image tournamentRankImg;
    public Text rankText;
    public Image tournamentScoreImg;
    public Text scoreText;
    bool isShowNewCharInfo = false;
    /// <summary>
    /// Base time step for all animations. Each flow overwrites it with one sixtieth of a second
    /// times Time.timeScale before it starts.
    /// </summary>
    private float speedUnit = 1 / 32f ;//每帧时间
    /// <summary>
    /// Advanced by one each time a new-character layer opened by ShowNewCharacter is destroyed.
    /// </summary>
    private int currentNewCharIndex = 0;
    /// <summary>
    /// Threshold for the reward row: with more than this many rewards the scroll arrow is shown,
    /// and Update toggles its two halves.
    /// </summary>
    private int dropCount = 5;

    [SerializeField]
    private GameObject arrow;
    [SerializeField]
    private GameObject settlementProp;

    /// <summary>
    /// Switched on in the title intros right after the white flash, when the text starts its
    /// bounce.
    /// </summary>
    public GameObject titleTxtEffectObj;
    /// <summary>
    /// White overlay for each star, faded in and out around every star pulse in TitleAnimation.
    /// </summary>
    public GameObject[] starWhiteArray;
    public GameObject titleTxtWhite;
    public GameObject TitleBgObj;
    /// <summary>
    /// Star flags for the level. Indexes 0 to 2 decide which stars are lit, and index 3 decides in
    /// WinInit and MissionPanelAnimation whether any star sprites are changed at all. Defeat clears
    /// all four flags, and battle type 52 sets all four.
    /// </summary>
    private bool[] sNum;

    void Start()
    {
        // Keeps the title background hidden from the start; StartAnimation hides it again once the
        // title has played.
        titleBg.SetActive(false);
    }

    /// <summary>
    /// Entry point after SetController. It clears the tips flag and sets the time scale to 1, which
    /// makes speedUnit one sixtieth of a second. It then plays the success or fail sound and
    /// dispatches on battle type: 11, 12, 31, 51, 71 and 72 use the arena panel for both outcomes,
    /// and 60 only restyles the title. A win of type 70 uses the reward layout with
    /// StartFiendAnimation. Any other type, including a loss of type 70, uses WinInit or Defeat
    /// followed by StartAnimation.
    /// </summary>
    public void Init()
    {
        string path = string.Empty;
        Time.timeScale = 1f;
        isAbilityUpTipsShowed = false;

        // This flag is only logged; the result screen runs either way.
        if (BattleOriginalInfo.GetInstance().ShitNet)
        {
            Debug.LogError("网络有问题。");
        }

        //设置背景音乐  战斗音乐的停止放在这块。主要用于抹除战斗引导音乐
        AudioManager.GetInstance().StopMusic();
        float soundCallTime = 0;
        if (mSettlementController.isWin)
        {
            path = "Audio/battle_success";
        }
        else
        {
            path = "Audio/battle_fail";
        }
        isStartMusic = true;
        AudioManager.GetInstance().StopMusic();
        AudioManager.GetInstance().PlaySound(path);
            
        if (mSettlementController.isWin)
        {
            switch (BattleOriginalInfo.GetInstance().BattleType)
            {
                case 11: //竞技场精英战
                    ArenaWin();
                    break;
                case 12:
                    ArenaWin();
                    break;
                case 31:
                    ArenaWin();
                    break;
                case 51:
                    ArenaWin();
                    break;
                case 60: //活动关卡
                    ChallengeWin();
                    break;
                case 70: //恶魔乐园（优质关）战斗
                    WinInit();
                    StartCoroutine(StartFiendAnimation());
                    break;
                case 71:
                    ArenaWin();
                    break;
                case 72:
                    ArenaWin();
                    break;
                default:
                    WinInit();
                    StartCoroutine(StartAnimation());
                    break;
            }
        }
        else
        {
            switch (BattleOriginalInfo.GetInstance().BattleType)
            {
                case 11:
                    ArenaDefeat();
                    break;
                case 12:
                    ArenaDefeat();
                    break;
                case 31:
                    ArenaDefeat();
                    break;
                case 51:
                    ArenaDefeat();
                    break;
                case 60:
                    ChallengeDefeat();
                    break;
                case 71:
                    ArenaDefeat();
                    break;
                case 72:
                    ArenaDefeat();
                    break;
                default:
                    Defeat();
                    StartCoroutine(StartAnimation());
                    break;
            }
        }

    }

    /// <summary>
    /// Toggles the parent of settlementLayer, so every sibling panel under that parent is shown or
    /// hidden with it.
    /// </summary>
    public void SetPanelsActive(bool isActive)
    {
        settlementLayer.transform.parent.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Win of type 60: reuses the failure title background object, repositions it for this layout,
    /// and hides the stars and rewards. No sprite is swapped, so the prefab's own images are shown.
    /// </summary>
    private void ChallengeWin()
    {
        //标题及动画    胜利
        titleBgFailure.SetActive(true);
        (titleBgFailure.transform as RectTransform).anchoredPosition = new Vector2(-1, 27);
        (titleTxt.transform as RectTransform).anchoredPosition = new Vector2(0, 45);
        titleTxt.GetComponent<Image>().SetNativeSize();
        starParent.SetActive(false);
        propBg.SetActive(false);
        // As on the defeat screen, a tap leaves the result.
        AddBtnDelegateEvent(settlementLayer, OnSettlementLayer);
    }

    /// <summary>
    /// Loss of type 60: same layout as ChallengeWin, but it swaps in the failure background and
    /// title sprites and nudges both. The layer tap goes through OnSettlementLayer, whose first tap
    /// after a loss shows the ability-up tips.
    /// </summary>
    private void ChallengeDefeat()
    {
        titleBgFailure.SetActive(true);
        titleBgFailure.GetComponent<Image>().sprite = PNGs.LoadSprite("failure_bg");
        (titleBgFailure.transform as RectTransform).anchoredPosition = new Vector2((float)(-0.5), (float)(-17));
        titleTxt.GetComponent<Image>().sprite = PNGs.LoadSprite("failure_tnt");
        titleTxt.GetComponent<Image>().SetNativeSize();
        (titleTxt.transform as RectTransform).anchoredPosition = new Vector2((float)(1.5), 57);

        starParent.SetActive(false);
        propBg.SetActive(false);

        AddBtnDelegateEvent(settlementLayer, OnSettlementLayer);
    }

    /// <summary>
    /// Must be called before Init, because Init and every flow after it read isWin and the
    /// snapshots from this controller.
    /// </summary>
    public void SetController(UISettlementController settlementController)
    {
        mSettlementController = settlementController;
    }

    /// <summary>
    /// Arena flow for both outcomes. It fills the leader portrait, the player name and the rank
    /// badge from the pre-battle score and rank. It then reveals the title, frame, portrait, name,
    /// badge and score one after another. Last, it replays the badge if the post-battle score and
    /// rank map to a different tournament table.
    /// </summary>
    private IEnumerator ArenaWinAnimation()
    {
        // At time scale 1 one unit is one sixtieth of a second, so the six-unit portrait grow
        // below lasts a tenth of a second.
        speedUnit = (1f / 60f) * Time.timeScale;
        titleBgFailure.SetActive(true);
        titleTxt.GetComponent<Image>().SetNativeSize();

        //自己信息部分
        CharacterData selfLeaderData = new CharacterData(GameData.GetInstance().GetCharacterByID(BattleOriginalInfo.GetInstance().AttackerFormationList.leader), CharacterOwnership.Self);
        selfPortrait.SetupIcon(LegendCharIcon.Create(selfLeaderData, false));
        selfNameTxt.text = GameData.GetInstance().Player.name;

        //竞技场排名
        TXTtournament originalTable = TournamentReader.GetInstance().GetTable(GameData.GetInstance().GetTournamentTableId(BattleOriginalInfo.GetInstance().selfTournamentOriginalScore, BattleOriginalInfo.GetInstance().selfTournamentOriginalRank));
        rankText.text = GameData.GetInstance().GetTournamentRankName(BattleOriginalInfo.GetInstance().selfTournamentOriginalScore, BattleOriginalInfo.GetInstance().selfTournamentOriginalRank);
        rankText.color = GameData.GetInstance().GetTournamentColor(originalTable);
        PNGs.SetImage(tournamentRankImg, GameData.GetInstance().GetTournamentImageName(originalTable), true);
        tournamentRankImg.SetNativeSize();

        propBg.SetActive(false);
        starParent.SetActive(false);

        // Yielding a started coroutine waits for it to finish, so the title, the frame slide and
        // the reveals below play strictly in sequence.
        yield return StartCoroutine(TitleArenaAnimation());
        yield return new WaitForSeconds(speedUnit * 2);
        arenaSettlementFrame.SetActive(true);
        yield return StartCoroutine(ArenaFrameMove());

        yield return new WaitForSeconds(speedUnit * 3);
        //角色动画
        selfPortrait.transform.parent.GetComponent<CanvasGroup>().DOFade(1, 6 * speedUnit);
        selfPortrait.transform.parent.DOScale(1.25f, 6 * speedUnit);

        yield return new WaitForSeconds(speedUnit * 6);
        selfPortrait.transform.parent.DOScale(1, 2 * speedUnit);
        yield return new WaitForSeconds(speedUnit * 3);
        //名称
        selfNameTxt.gameObject.SetActive(true);

        yield return new WaitForSeconds(speedUnit);
        //机制排名
        tournamentRankImg.transform.parent.gameObject.SetActive(true);
        yield return new WaitForSeconds(speedUnit * 3);
        // The badge pops in from 1.5 down to 0.3 and then grows to its resting 0.6; the score
        // badge below repeats the same timing.
        tournamentRankImg.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        tournamentRankImg.gameObject.SetActive(true);
        tournamentRankImg.transform.DOScale(0.3f, 6 * speedUnit);
        yield return new WaitForSeconds(6 * speedUnit);
        tournamentRankImg.transform.DOScale(0.6f, 3 * speedUnit);

        yield return new WaitForSeconds(4 * speedUnit);
        rankText.gameObject.SetActive(true);
        yield return new WaitForSeconds(4 * speedUnit);

        //分数
        tournamentScoreImg.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        tournamentScoreImg.gameObject.SetActive(true);
        tournamentScoreImg.transform.DOScale(0.3f, 6 * speedUnit);
        yield return new WaitForSeconds(6 * speedUnit);
        tournamentScoreImg.transform.DOScale(0.6f, 3 * speedUnit);

        yield return new WaitForSeconds(4 * speedUnit);
        scoreText.gameObject.SetActive(true);
        // The score text shows the original score followed by a coloured signed delta that counts
        // up from 0. For example, 1500 before and 1475 after rolls -3, -7 … -25 in orange. A gain
        // uses green and a plus sign, and no change shows the bare score.
        if (BattleOriginalInfo.GetInstance().selfTournamentOriginalScore > BattleOriginalInfo.GetInstance().selfTournamentCurrentScore)
        {
            yield return StartCoroutine(NumRolling(7, scoreText, 0, BattleOriginalInfo.GetInstance().selfTournamentOriginalScore - BattleOriginalInfo.GetInstance().selfTournamentCurrentScore,
                BattleOriginalInfo.GetInstance().selfTournamentOriginalScore + "<color=#ff8b3d>-", "</color>"));
        }else if (BattleOriginalInfo.GetInstance().selfTournamentOriginalScore < BattleOriginalInfo.GetInstance().selfTournamentCurrentScore)
        {
            yield return StartCoroutine(NumRolling(7, scoreText, 0, BattleOriginalInfo.GetInstance().selfTournamentCurrentScore - BattleOriginalInfo.GetInstance().selfTournamentOriginalScore,
                    BattleOriginalInfo.GetInstance().selfTournamentOriginalScore + "<color=#48f68e>+", "</color>"));
        }
        else
        {
            scoreText.text = BattleOriginalInfo.GetInstance().selfTournamentOriginalScore + string.Empty;
        }

        //机制排名变动
        TXTtournament currentTable = TournamentReader.GetInstance().GetTable(GameData.GetInstance().GetTournamentTableId(BattleOriginalInfo.GetInstance().selfTournamentCurrentScore, BattleOriginalInfo.GetInstance().selfTournamentCurrentRank));
        // Only a change of tournament table id replays the badge: it grows to 1.2, its sprite and
        // the rank name switch at full size, then it shrinks back to 0.6.
        if (currentTable.id != originalTable.id)
        {
            yield return new WaitForSeconds(9 * speedUnit);
            tournamentRankImg.transform.DOScale(1.2f, 6 * speedUnit);
            yield return new WaitForSeconds(6 * speedUnit);
            PNGs.SetImage(tournamentRankImg, GameData.GetInstance().GetTournamentImageName(currentTable), true);
            tournamentRankImg.SetNativeSize();
            yield return new WaitForSeconds(3 * speedUnit);
            tournamentRankImg.transform.DOScale(0.6f, 3 * speedUnit);

            yield return new WaitForSeconds(3 * speedUnit);
            rankText.transform.DOScale(1.2f, 6 * speedUnit);
            rankText.text = LocalizationManager.GetInstance().GetString(currentTable.name);
            yield return new WaitForSeconds(3 * speedUnit);
            rankText.transform.DOScale(1, 3 * speedUnit);
        }
    }

    //竞技场胜利
    private void ArenaWin()
    {
        // Starts the arena animation without waiting for it, and registers the layer tap right
        // away.
        StartCoroutine(ArenaWinAnimation());
        AddBtnDelegateEvent(settlementLayer, OnSettlementLayer);
    }

    /// <summary>
    /// Loss variant of ArenaWin: swaps the title to the failure sprites, with each reference
    /// null-checked, then plays the same arena animation, which shows a score drop in orange.
    /// </summary>
    private void ArenaDefeat()
    {
        if(titleBgFailure != null)
        {
            titleBgFailure.SetActive(true);
            titleBgFailure.GetComponent<Image>().sprite = PNGs.LoadSprite("failure_bg");
        }

        if (titleTxt != null)
        {
            titleTxt.GetComponent<Image>().sprite = PNGs.LoadSprite("failure_tnt");
            titleTxt.GetComponent<Image>().SetNativeSize();
        }

        StartCoroutine(ArenaWinAnimation());
        AddBtnDelegateEvent(settlementLayer, OnSettlementLayer);
    }

    /// <summary>
    /// Lays out the reward screen before any animation runs. It sets the title position, stars,
    /// level text and experience bar from the old snapshot, and one card per surviving character
    /// with old and new data. It then adds the reward item icons and one icon per newly gained
    /// character id. Icons start transparent through an added CanvasGroup so that
    /// PropItemsAnimation can reveal them.
    /// </summary>
    private void WinInit()
    {
        //标题及动画
        if (titleBgFailure != null)
        {
            titleBgFailure.SetActive(true);
            (titleBgFailure.transform as RectTransform).anchoredPosition = new Vector2(0, 140);
        }
        titleTxt.GetComponent<Image>().SetNativeSize();

        //星级信息
        if (BattleOriginalInfo.GetInstance().BattleType == 52)
        {
            sNum = new bool[4];
            sNum[0] = true;
            sNum[1] = true;
            sNum[2] = true;
            sNum[3] = true;
        }
        else
        {
            sNum = GameData.GetInstance().isLevelPass(BattleOriginalInfo.GetInstance().LevelID);
        }
        // When the fourth flag is set, only earned stars get the active sprite and the rest keep
        // the prefab sprite; when it is clear the whole star row is hidden.
        if (sNum[3])
        {
            for (int i = 0; i < starArray.Length; i++)
            {
                if (sNum[i])
                {
                    starArray[i].GetComponent<Image>().sprite = PNGs.LoadSprite("star_active");
                }
            }
        }
        else
        {
            starParent.SetActive(false);
        }

        //用户信息及动画
        Debug.Log("now exp:" + mSettlementController.nowPlayer.exp + " old exp:" + mSettlementController.originalPlayer.exp);
        // Total experience gained is summed level by level. From level 5 with 30 exp to level 7
        // with 20 exp, with caps of 100 for level 5 and 150 for level 6, the loop adds 70 and 150,
        // then the new 20, giving 240. With no level change it is the plain difference.
        int lvDelta = mSettlementController.nowPlayer.lv - mSettlementController.originalPlayer.lv;
        int totalExpDelta = 0;
        if (lvDelta == 0)
        {
            expDelta.text = "+" + (mSettlementController.nowPlayer.exp - mSettlementController.originalPlayer.exp);
        }
        else
        {
            for (; lvDelta > 0; lvDelta--)
            {
                int tempExpMax = PlayerExpReader.GetInstance().GetTable(mSettlementController.nowPlayer.lv - lvDelta).exp;
                if ((mSettlementController.nowPlayer.lv - lvDelta) == mSettlementController.originalPlayer.lv)
                {
                    totalExpDelta += tempExpMax - mSettlementController.originalPlayer.exp;
                }
                else
                {
                    totalExpDelta += tempExpMax;
                }
            }
            totalExpDelta += mSettlementController.nowPlayer.exp;
            expDelta.text = "+" + totalExpDelta;
        }

        Debug.Log((int)mSettlementController.originalPlayer.lv);
        Debug.Log((int)mSettlementController.nowPlayer.lv);

        // The bar and texts start from the old snapshot, and ExpBarAnimation later moves them
        // toward the new one. The fill is old exp over the level cap, so 30 of 100 gives 0.3.
        int lvMaxExp = PlayerExpReader.GetInstance().GetTable(mSettlementController.originalPlayer.lv).exp;
        int currentMaxExp = lvMaxExp - mSettlementController.originalPlayer.exp;
        lvText.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + (int)mSettlementController.originalPlayer.lv;
        nextLvNeedExp.text = "<color=#ffffffff>到<size=30>" + LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + (mSettlementController.originalPlayer.lv + 1) + "</size>需</color>" + currentMaxExp + "经验";
        expValue.GetComponent<Image>().fillAmount = (mSettlementController.originalPlayer.exp * 1f) / lvMaxExp;

        charItems = new List<GameObject>();
        // Type 70 shows no character cards and collects no new characters. Otherwise each
        // new-snapshot character is matched to the old one by server id. A match copies the old
        // characterId onto the new entry and gets a card at x = -240 + 120 * i (i = 0 to 4 gives
        // -240 to 240). An unmatched character is queued as new, and its slot index is left
        // without a card.
        if (BattleOriginalInfo.GetInstance().BattleType != 70)
		{
			for (int i = 0; i < mSettlementController.nowPlayer.character.Count; i++)
			{
				bool hasFind = false;
				for (int j = 0; j < mSettlementController.originalPlayer.character.Count; j++)
				{
					if (mSettlementController.nowPlayer.character[i].id == mSettlementController.originalPlayer.character[j].id)
					{
						hasFind = true;
						mSettlementController.nowPlayer.character[i].characterId = mSettlementController.originalPlayer.character[j].characterId;
						GameObject itemObj = Util3D.CreatePrefabGameObject("UI/Settlement/SettlementChar");
						charItems.Add(itemObj);
						itemObj.transform.parent = charList.transform;
						itemObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-240 + 120 * i, 0);
						itemObj.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
						CharacterData charDataOriginal = new CharacterData(mSettlementController.originalPlayer.character[j], CharacterOwnership.Self);
						CharacterData charDataResult = new CharacterData(mSettlementController.nowPlayer.character[i], CharacterOwnership.Self);
						itemObj.GetComponent<ComIcon>().SetupIcon(LegendCharIcon.Create(charDataOriginal, false));

						itemObj.GetComponent<ComCharWithExpBar>().SetCharacter(charDataOriginal, charDataResult);
						break;
					}
				}
				if (!hasFind)
				{
					Debug.LogError("`````````````````````````" + mSettlementController.nowPlayer.character[i].characterId);
					newCharDic.Add(mSettlementController.nowPlayer.character[i]);
				}
			}
			for(int j = 0; j < mSettlementController.nowPlayer.character.Count; j++)
            {
                Debug.Log(mSettlementController.nowPlayer.character[j].characterId);
			}
		}

        //道具栏
        propItems = new List<GameObject>();
        // Rewards: the new item list is collapsed by id, keeping the largest count. For every id
        // the old snapshot also holds, the old count is then subtracted, so old 5 and new 8 shows
        // 3, while an item absent before shows its full new count. The subtraction is staged in
        // delDic so propDic is not modified while it is being enumerated, which would throw.
        if (mSettlementController.nowPlayer.items != null)
        {
            for (int i = 0; i < mSettlementController.nowPlayer.items.Count; i++)
            {
                if (!propDic.ContainsKey(mSettlementController.nowPlayer.items[i].id))
                {
                    propDic.Add(mSettlementController.nowPlayer.items[i].id, (int)mSettlementController.nowPlayer.items[i].num);
                }
                else
                {
                    if (propDic[mSettlementController.nowPlayer.items[i].id] < mSettlementController.nowPlayer.items[i].num)
                    {
                        propDic[mSettlementController.nowPlayer.items[i].id] = (int)mSettlementController.nowPlayer.items[i].num;
                    }
                }
            }
            Dictionary<int, int> delDic = new Dictionary<int, int>();
            foreach (KeyValuePair<int, int> item in propDic)
            {
                int orignalNum = 0;
                bool isFound = false;
                for (int i = 0; i < mSettlementController.originalPlayer.items.Count; i++)
                {
                    if (item.Key == mSettlementController.originalPlayer.items[i].id )
                    {
                        isFound = true;
                        orignalNum = mSettlementController.originalPlayer.items[i].num;
                        delDic.Add(item.Key,orignalNum);
                        break;
                    }
                }
            }
            foreach(KeyValuePair<int, int> item in delDic)
            {
                propDic[item.Key] = propDic[item.Key] - item.Value;
            }
        }

        // Type 70 places the reward row at its own fixed offset; PropBgAnimation also gives that
        // type a different background and target.
        if (BattleOriginalInfo.GetInstance().BattleType == 70)
        {
            propList.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -10.5f);
        }
        int propCount = 0;
        foreach (KeyValuePair<int, int> item in propDic)
        {
            // Each reward icon gets the gained count as its label, the child named rare switched
            // on for rarity 4 and above, and a CanvasGroup at alpha 0 for the later reveal.
            BaseTxtItemData itemData = BaseTxtItemData.Create(GameData.GetInstance().GetItemData(item.Key).itemid, (short)item.Value);
            GameObject itemObj = GameObject.Instantiate(settlementProp);
            propItems.Add(itemObj);
            itemObj.transform.parent = propList.transform;
            itemObj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            itemObj.GetComponent<ComIcon>().SetupIcon(LegendItemIcon.Create(itemData));

            Text text = itemObj.GetComponentInChildren<Text>();
            if (text != null)
            {
                text.text = string.Empty + item.Value;
            }
            propCount++;
            //显示物品品质
            if ((int)itemData.rare >= 4)
            {
                itemObj.transform.FindChild("rare").gameObject.SetActive(true);
            }

            CanvasGroup canvasGroup = itemObj.AddComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
        }

        // The album check runs first so that the new-effect list is ready. New characters are then
        // listed once per characterId with a copy count, after the item icons, at x = -300 + 100 *
        // (position in propItems). With two items, the first new character sits at -100.
        if (BattleOriginalInfo.GetInstance().BattleType != 70)
		{
			propCount = 0;
			Debug.LogError("newcharDic count:" + newCharDic.Count);
			SetNeewShowNewCharList();
			List<int> showNewCharList = new List<int>();
			for (int i = 0; i < newCharDic.Count; i++)
			{
				if (!showNewCharList.Contains(newCharDic[i].characterId))
				{
					showNewCharList.Add(newCharDic[i].characterId);
				}
			}
			for (int i = 0; i < showNewCharList.Count; i++)
			{
				GameObject itemObj = Util3D.CreatePrefabGameObject("UI/Settlement/SettlementProp");
				propItems.Add(itemObj);
				itemObj.transform.parent = propList.transform;
				itemObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-300 + 100 * (propItems.Count - 1), 0);
				itemObj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				itemObj.GetComponent<ComIcon>().SetupIcon(LegendCharIcon.Create(new CharacterData(showNewCharList[i], 1, CharacterOwnership.Self, 0, null), false));

				itemObj.transform.FindChild("numTxt").GetComponent<Text>().text = string.Empty + GetNewCharacterNum(showNewCharList[i]);
				CanvasGroup canvasGroup = itemObj.AddComponent<CanvasGroup>();
				canvasGroup.alpha = 0;
				propCount++;
			}
		}
    }

    /// <summary>
    /// Counts the newCharDic entries with the given characterId, so two copies gained in one battle
    /// give 2; an id with no entries gives 0.
    /// </summary>
    private int GetNewCharacterNum(int characterId)
    {
        int newCharacterNum = 0;
        for (int i = 0; i < newCharDic.Count; i++)
        {
            if (newCharDic[i].characterId == characterId)
            {
                newCharacterNum++;
            }
        }
        return newCharacterNum;
    }

    //设置需要播放动画的角色列表
    private void SetNeewShowNewCharList()
    {
        for(int i = 0; i < newCharDic.Count; i++)
        {
            if(!IsActiveInManual(new CharacterData(newCharDic[i], CharacterOwnership.Self)))
            {
                Debug.LogError("图集中不存在！新角色！");
                bool isFind = false;
                for (int j = 0; j < needShowNewEffectCharList.Count; j++)
                {
                    if(needShowNewEffectCharList[j].characterId == newCharDic[i].characterId)
                    {
                        isFind = true;
                    }
                }
                if (!isFind)
                {
                    needShowNewEffectCharList.Add(newCharDic[i]);
                }
            }
            else
            {
                Debug.LogError("新角色不存在");
            }
        }
    }

    //获取角色图集是否激活
    public bool IsActiveInManual(CharacterData charData)
    {
        int index = (charData.characterId - 1) / 8;
        int bit = (charData.characterId - 1) % 8;
        bool fromArray = index < mSettlementController.originalPlayer.album.Length && (mSettlementController.originalPlayer.album[index] & (1 << bit)) != 0;
        bool frombossAlbum = false;
        if (mSettlementController.originalPlayer.bossAlbum != null)
        {
            foreach (short value in mSettlementController.originalPlayer.bossAlbum)
            {
                if (charData.characterId == value)
                {
                    frombossAlbum = true;
                    break;
                }
            }
        }

        return fromArray ? true : frombossAlbum;
    }


    /// <summary>
    /// Loss layout for the common flow. It applies the failure sprites, clears every star flag, and
    /// fills the level text and bar from the old snapshot. It wires the three ability-up shortcuts
    /// and builds one card per formation member, passing the same data as old and new.
    /// </summary>
    private void Defeat()
    {
        //标题及动画
        if (titleBgFailure != null)
        {
            titleBgFailure.SetActive(true);
            (titleBgFailure.transform as RectTransform).anchoredPosition = new Vector2(0, 140);
            titleBgFailure.GetComponent<Image>().sprite = PNGs.LoadSprite("failure_bg");
        }

        //星级信息
        sNum = new bool[4];
        sNum[0] = false;
        sNum[1] = false;
        sNum[2] = false;
        sNum[3] = false;
        titleTxt.GetComponent<Image>().sprite = PNGs.LoadSprite("failure_tnt");
        titleTxt.GetComponent<Image>().SetNativeSize();
        for (int i = 0; i < starArray.Length; i++)
        {
            starArray[i].GetComponent<Image>().sprite = PNGs.LoadSprite("star_unactive");
        }

        //用户信息及动画
        int lvMaxExp = legend.battle.logic.PlayerExpReader.GetInstance().GetTable(mSettlementController.originalPlayer.lv).exp;
        int currentMaxExp = lvMaxExp - mSettlementController.originalPlayer.exp;

        nextLvNeedExp.text = LocalizationManager.GetInstance().GetString("${LOC_BAT_INFO_1}", mSettlementController.originalPlayer.lv + 1, currentMaxExp);
        lvText.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + (int)mSettlementController.originalPlayer.lv;
        expValue.GetComponent<Image>().fillAmount = (mSettlementController.originalPlayer.exp * 1f) / lvMaxExp;

        (charList.transform as RectTransform).anchoredPosition = new Vector2(0, 12.5f);
        propBg.SetActive(false);
        (levelBar.transform as RectTransform).anchoredPosition = new Vector2(2, -117f);

        // Indexes 0 to 2 of ablilityUpObjs become the character, equipment and summon shortcuts,
        // each of which leaves the result screen.
        AddBtnDelegateEvent(ablilityUpObjs[0], OnCharacterUp);
        AddBtnDelegateEvent(ablilityUpObjs[1], OnEquipmentUp);
        AddBtnDelegateEvent(ablilityUpObjs[2], OnSummon);

        Dictionary<int, int> originalPropDic = new Dictionary<int, int>();

        charItems = new List<GameObject>();
        List<PCharacter> battleCharList = GetBattleCharacter();
        // Cards follow formation slot order at x = -240 + 120 * i and full scale, unlike the
        // 0.85-scale cards in WinInit.
        for (int i = 0; i < battleCharList.Count; i++)
        {
            GameObject itemObj = Util3D.CreatePrefabGameObject("UI/Settlement/SettlementChar");
            charItems.Add(itemObj);
            itemObj.transform.parent = charList.transform;
            itemObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-240 + 120 * i, 0);
            itemObj.transform.localScale = Vector3.one;
            CharacterData charData = new CharacterData(battleCharList[i], CharacterOwnership.Self);
            itemObj.GetComponent<ComIcon>().SetupIcon(LegendCharIcon.Create(charData, false));

            ComCharWithExpBar charWithExp = itemObj.GetComponent<ComCharWithExpBar>();
            charWithExp.SetCharacter(charData, charData);
        }


    }

    /// <summary>
    /// Win flow for type 70. It plays the title, then starts the character row slide without
    /// waiting. On a win it then plays the reward background and icons, and last it raises
    /// UIAnimationEndEvent. There is no mission panel step and no button row.
    /// </summary>
    private IEnumerator StartFiendAnimation()
    {
        // Left as the arena's result is, by a tap on the layer (no other way out was wired).
        AddBtnDelegateEvent(settlementLayer, OnSettlementLayer);
        speedUnit = (1f / 60f) * Time.timeScale;
        yield return StartCoroutine(TitleArenaAnimation());
        yield return new WaitForSeconds(speedUnit * 2);
        StartCoroutine(CharListAnimation());
        yield return new WaitForSeconds(speedUnit);
        if (mSettlementController.isWin)
        {
            StartCoroutine(PropBgAnimation());
            yield return StartCoroutine(PropItemsAnimation());
        }

        if (UIAnimationEndEvent != null)
        {
            UIAnimationEndEvent();
        }
    }

    /// <summary>
    /// Common flow: wires the mission layer tap and the three buttons, plays the title, hides
    /// titleBg and shows the mission step. Experience, gold and rewards wait for the mission layer
    /// tap, which starts PropAnimation.
    /// </summary>
    private IEnumerator StartAnimation()
    {
        AddBtnDelegateEvent(missionLayer, OnMissionPanel);
        AddBtnDelegateEvent(reChallangeBtn, OnReChallangeBtn);
        AddBtnDelegateEvent(nextChallangeBtn, OnNextChallangeBtn);
        AddBtnDelegateEvent(gotoCityBtn, OnGotoCityBtn);

        Util3D.CreatePrefabGameObject("Util/StartBattleManager");

        speedUnit = (1f / 60f) * Time.timeScale;
        yield return StartCoroutine(TitleAnimation());

        yield return new WaitForSeconds(speedUnit * 2);
        titleBg.SetActive(false);
        yield return StartCoroutine(MissionPanelAnimation());
    }

    #region 标题
    /// <summary>
    /// Title intro. The text drops from scale 5 to 0.5 while fading in, flashes through its white
    /// copy, bounces to 1.2 and settles at 1. The background then turns opaque and earned stars
    /// spin in for level-type battles. The whole title slides up and shrinks to 0.8 before snapping
    /// to its resting anchor.
    /// </summary>
    private IEnumerator TitleAnimation()
    {
        (titleBgFailure.transform as RectTransform).anchoredPosition = new Vector2(0, 0);
        titleBgFailure.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        titleBgFailure.transform.localScale = new Vector3(1, 1, 1);
        // Reparenting puts the text under the background, so the later move and scale of the
        // background carry the text with it.
        titleTxt.transform.parent = titleBgFailure.transform;
        titleTxt.transform.localPosition = new Vector3(0, 35, 0);
        titleTxt.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        starParent.gameObject.SetActive(false);

        titleTxt.transform.localScale = new Vector3(5, 5, 5);
        titleTxt.transform.DOScale(0.5f, 12 * speedUnit);
        titleTxt.GetComponent<Image>().DOFade(1f, 8 * speedUnit);

        yield return new WaitForSeconds(8 * speedUnit);
        titleTxtWhite.GetComponent<Image>().DOFade(1, 4 * speedUnit);

        yield return new WaitForSeconds(4 * speedUnit);
        titleTxtEffectObj.SetActive(true);
        titleTxt.transform.DOScale(1.2f, 3 * speedUnit);
        titleTxtWhite.GetComponent<Image>().DOFade(0, 3 * speedUnit);

        yield return new WaitForSeconds(3 * speedUnit);
        titleTxt.transform.DOScale(1, 2 * speedUnit);

        yield return new WaitForSeconds(10 * speedUnit);
        titleBgFailure.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);

        // Stars play only for battle types 1, 41, 52, 53 and 54, and only for the first three
        // flags. Each earned star starts at scale 8, tilted 30 degrees, and spins -1110 degrees
        // while shrinking to 0.6 over 16 units. It then pulses to 2 with its white overlay and
        // back to 1. An unearned star is skipped with no wait, so fewer stars shorten the intro.
        if (BattleOriginalInfo.GetInstance().BattleType == 1 || BattleOriginalInfo.GetInstance().BattleType == 41 || BattleOriginalInfo.GetInstance().BattleType == 52
            || BattleOriginalInfo.GetInstance().BattleType == 53 || BattleOriginalInfo.GetInstance().BattleType == 54)
        {
            starParent.SetActive(true);
            for (int i = 0; i < 3; i++)
            {
                if (!sNum[i])
                {
                    continue;
                }
                starArray[i].transform.localScale = new Vector3(8, 8, 8);
                starArray[i].transform.localRotation = Quaternion.Euler(0, 0, 30f);
                starArray[i].SetActive(true);
                starArray[i].transform.DOScale(0.6f, 16 * speedUnit);
                starArray[i].transform.DORotate(new Vector3(0, 0, -1110f), 16 * speedUnit, RotateMode.LocalAxisAdd);

                yield return new WaitForSeconds(speedUnit * 16);
                starArray[i].transform.DOScale(2f, 5 * speedUnit);
                starWhiteArray[i].SetActive(true);
                starWhiteArray[i].GetComponent<Image>().DOFade(1, 5 * speedUnit);

                yield return new WaitForSeconds(speedUnit * 5);
                starArray[i].transform.DOScale(1f, speedUnit * 5);
                starWhiteArray[i].GetComponent<Image>().DOFade(0, 5 * speedUnit);
            }
        }

        yield return new WaitForSeconds(10 * speedUnit);
        // Both tweens last 4 * 5 / 2 = 10 units while the wait is 12.5 units, so the move has
        // finished before the anchored position is snapped to (0, 140).
        titleBgFailure.transform.DOLocalMoveY(165, speedUnit * 4 * 5 / 2).SetRelative();
        titleBgFailure.transform.DOScale(0.8f, speedUnit * 4 * 5 / 2);

        yield return new WaitForSeconds(speedUnit * 5 * 5 / 2);
        (titleBgFailure.transform as RectTransform).anchoredPosition = new Vector2(0, 140);

        if (showLevelUpUI != null)
        {
            showLevelUpUI();
        }
    }

    /// <summary>
    /// Same intro as TitleAnimation, but with no stars and no level-up callback; it lifts the title
    /// by 170 rather than 165 and rests it at (0, 144).
    /// </summary>
    private IEnumerator TitleArenaAnimation()
    {
        (titleBgFailure.transform as RectTransform).anchoredPosition = new Vector2(0, 0);
        titleBgFailure.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        titleBgFailure.transform.localScale = new Vector3(1, 1, 1);
        titleTxt.transform.parent = titleBgFailure.transform;
        titleTxt.transform.localPosition = new Vector3(0, 35, 0);
        titleTxt.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        starParent.gameObject.SetActive(false);

        titleTxt.transform.localScale = new Vector3(5, 5, 5);
        titleTxt.transform.DOScale(0.5f, 12 * speedUnit);
        titleTxt.GetComponent<Image>().DOFade(1f, 8 * speedUnit);

        yield return new WaitForSeconds(8 * speedUnit);
        titleTxtWhite.GetComponent<Image>().DOFade(1, 4 * speedUnit);

        yield return new WaitForSeconds(4 * speedUnit);
        titleTxtEffectObj.SetActive(true);
        titleTxt.transform.DOScale(1.2f, 3 * speedUnit);
        titleTxtWhite.GetComponent<Image>().DOFade(0, 3 * speedUnit);

        yield return new WaitForSeconds(3 * speedUnit);
        titleTxt.transform.DOScale(1, 2 * speedUnit);

        yield return new WaitForSeconds(10 * speedUnit);
        titleBgFailure.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);

        titleBgFailure.transform.DOLocalMoveY(170, speedUnit * 4 * 5 / 2).SetRelative();
        titleBgFailure.transform.DOScale(0.8f, speedUnit * 4 * 5 / 2);

        yield return new WaitForSeconds(speedUnit * 5 * 5 / 2);
        (titleBgFailure.transform as RectTransform).anchoredPosition = new Vector2(0, 144);
    }
    #endregion

    #region 任务界面动画效果
    /// <summary>
    /// Mission step widgets and the retry, next and city buttons, all wired in StartAnimation.
    /// </summary>
    public GameObject missionPanel;
    public GameObject missionLayer;
    public Image[] missionStars;
    public Text[] missionText;

    public GameObject reChallangeBtn;
    public GameObject nextChallangeBtn;
    public GameObject gotoCityBtn;

    /// <summary>
    /// Only battle type 1 has a mission panel. Its mission texts are filled, the star flags
    /// reloaded, and the panel unfolds from zero height over 0.3 seconds. Other types just show the
    /// tap layer. The closing wait is in plain seconds, not speedUnit.
    /// </summary>
    private IEnumerator MissionPanelAnimation()
    {
        if (BattleOriginalInfo.GetInstance().BattleType == 1)
        {
            SetMissionText();
            sNum = GameData.GetInstance().isLevelPass(BattleOriginalInfo.GetInstance().LevelID);
            // When the fourth flag is set, each mission line is lit or greyed to 100/255 by its
            // own flag; when it is clear the prefab look is kept.
            if (sNum[3])
            {
                for (int i = 0; i < missionStars.Length; i++)
                {
                    if (sNum[i])
                    {
                        missionStars[i].GetComponent<Image>().sprite = PNGs.LoadSprite("star_active");
                        missionText[i].color = new Color(1, 1, 1, 1);
                    }
                    else
                    {
                        missionStars[i].GetComponent<Image>().sprite = PNGs.LoadSprite("star_unactive");
                        missionText[i].color = new Color(100 / 255f, 100 / 255f, 100 / 255f, 255 / 255f);
                    }
                }
            }
            missionPanel.GetComponent<RectTransform>().localScale = new Vector3(1, 0, 1);
            missionLayer.SetActive(true);
            missionPanel.SetActive(true);
            missionPanel.GetComponent<RectTransform>().DOScaleY(1, 0.3f);
        }
        else
        {
            missionLayer.SetActive(true);
        }

        yield return new WaitForSeconds(0.3f);
    }
    #endregion

    #region 角色列表及动画效果
    /// <summary>
    /// Slides the character row up from below while fading it in. On a win it starts at -76, moves
    /// up by 157 over five units, and after six units snaps to 72.5. A loss uses -115, 137 and
    /// 12.5. The relative move works on the local position, while the start and end are anchored
    /// positions.
    /// </summary>
    private IEnumerator CharListAnimation()
    {
        float startY = 0;
        float highestY = 0;
        float endY = 0;

        if (mSettlementController.isWin)
        {
            startY = -76;
            highestY = 157;
            endY = 72.5f;
        }
        else
        {
            startY = -115;
            highestY = 137;
            endY = 12.5f;
        }
        (charList.transform as RectTransform).anchoredPosition = new Vector2(0, startY);
        charList.GetComponent<CanvasGroup>().alpha = 0;


        charList.GetComponent<CanvasGroup>().DOFade(1, speedUnit * 5);
        charList.transform.DOLocalMoveY(highestY, speedUnit * 5).SetRelative();

        yield return new WaitForSeconds(speedUnit * 6);
        (charList.transform as RectTransform).anchoredPosition = new Vector2(0, endY);

    }
    #endregion

    #region 经验条及动画效果
    /// <summary>
    /// Moves the player bar from the old snapshot to the new one. For each level gained, the fill
    /// steps by 0.025 per unit up to 1, the level text ticks to the next level, and the fill
    /// restarts at 0. The remaining-experience text is then updated and the fill steps up to the
    /// final ratio. Character cards start their own bar animations at the same moment.
    /// </summary>
    private IEnumerator ExpBarAnimation()
    {
        isExpAnimationOver = false;
        // After a loss the new snapshot is replaced by the live player data before any ratio is
        // computed.
        if (!mSettlementController.isWin)
        {
            mSettlementController.nowPlayer = GameData.GetInstance().Player;
        }

        int originalLvMaxExp = legend.battle.logic.PlayerExpReader.GetInstance().GetTable(mSettlementController.originalPlayer.lv).exp;
        int resultLvMaxExp = legend.battle.logic.PlayerExpReader.GetInstance().GetTable(mSettlementController.nowPlayer.lv).exp;
        float startRate = (mSettlementController.originalPlayer.exp * 1f) / originalLvMaxExp;
        float endRate = (mSettlementController.nowPlayer.exp * 1f) / resultLvMaxExp;

        int lvDelta = mSettlementController.nowPlayer.lv - mSettlementController.originalPlayer.lv;

        float expvalueSpeed = 0.025f;

        yield return new WaitForSeconds(speedUnit * 4);
        // Cards are paired with nowPlayer.character by index, so charItems must not hold more
        // entries than that list.
        for (int i = 0; i < charItems.Count; i++)
        {
            CharacterData targetCharData = new CharacterData(mSettlementController.nowPlayer.character[i], CharacterOwnership.Self);
            charItems[i].GetComponent<ComCharWithExpBar>().PlayExpAnimation();
        }
        float temp = (float)startRate;
        while (lvDelta > 0)
        {
            int times = (int)((1f - temp) / (expvalueSpeed * 2));
            int tempMaxExp = legend.battle.logic.PlayerExpReader.GetInstance().GetTable(mSettlementController.nowPlayer.lv - lvDelta).exp;
            while (temp < 1f)
            {
                expValue.GetComponent<Image>().fillAmount = (float)temp;
                temp += expvalueSpeed;
                yield return new WaitForSeconds(speedUnit);
            }
            expValue.GetComponent<Image>().fillAmount = 1;
            yield return new WaitForSeconds(speedUnit);
            temp = 0;
            lvDelta--;
            lvText.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + (mSettlementController.nowPlayer.lv - lvDelta);
            expValue.GetComponent<Image>().fillAmount = 0;
        }
        // The needed-exp text goes from the amount left at the current fill to the amount left at
        // the final ratio, e.g. a cap of 200, fill 0 and end ratio 0.4 gives 200 to 120. Because
        // the end value is below the start, NumRolling writes it at once.
        int timess = (int)((1f - temp) / 0.05f);
        StartCoroutine(NumRolling(timess, nextLvNeedExp, (int)(resultLvMaxExp - resultLvMaxExp * temp), (int)(resultLvMaxExp - resultLvMaxExp * endRate), "<color=#ffffffff>到<size=30>" + LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + (mSettlementController.nowPlayer.lv + 1) + "</size>需</color>", "经验"));

        while (temp < endRate)
        {
            temp += expvalueSpeed;
            expValue.GetComponent<Image>().fillAmount = (float)temp;
            yield return new WaitForSeconds(speedUnit);
        }

        isExpAnimationOver = true;
    }

    /// <summary>
    /// Unfolds the reward background from 0.2 to full height while moving it from -219.5 to -36.5
    /// over three units. Type 70 first swaps in battle_bg1 and targets -80 over four units. The
    /// tweens are only started, and the coroutine returns after one frame, so callers do not wait
    /// for them.
    /// </summary>
    private IEnumerator PropBgAnimation()
    {
        if (BattleOriginalInfo.GetInstance().BattleType != 70)
        {
            propBg.SetActive(true);
            (propBg.transform as RectTransform).anchoredPosition = new Vector2(0, -219.5f);
            propBg.transform.localScale = new Vector3(1, 0.2f, 1);
            propBg.transform.DOLocalMoveY(-36.5f, speedUnit * 3);
            propBg.transform.DOScaleY(1, speedUnit * 3);
            yield return 0;
        }
        else
        {
            PNGs.SetImage(propBg.GetComponent<Image>(), "battle_bg1",true);
            propBg.SetActive(true);
            (propBg.transform as RectTransform).anchoredPosition = new Vector2(0, -219.5f);
            propBg.transform.localScale = new Vector3(1, 0.2f, 1);
            propBg.transform.DOLocalMoveY(-80, speedUnit * 4);
            propBg.transform.DOScaleY(1, speedUnit * 4);
            yield return 0;
        }
    }

    /// <summary>
    /// Pops the experience box through scales 1.3, 0.6 and 1 in two-unit steps and rolls the gain,
    /// then does the same for gold. Experience gained is recomputed level by level from the old
    /// level: level 5 with 30 of 100 to level 6 with 40 gives 70 + 40 = 110.
    /// </summary>
    private IEnumerator GoldAndExpAnimation()
    {
        GameObject expObj = expDelta.transform.parent.gameObject;
        expObj.SetActive(true);
        expObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        yield return new WaitForSeconds(speedUnit * 2);
        expObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        yield return new WaitForSeconds(speedUnit * 2);
        expObj.transform.localScale = new Vector3(1, 1, 1);

        if (mSettlementController.nowPlayer.HasExp())
        {
            int lvDelta = mSettlementController.nowPlayer.lv - mSettlementController.originalPlayer.lv;
            int expNum = 0;
            int tempExp = mSettlementController.originalPlayer.exp;
            int tempLv = mSettlementController.originalPlayer.lv;
            while (lvDelta > 0)
            {
                expNum += legend.battle.logic.PlayerExpReader.GetInstance().GetTable(tempLv).exp - tempExp;
                tempExp = 0;
                tempLv++;
                lvDelta--;
            }
            expNum += mSettlementController.nowPlayer.exp - tempExp;
            yield return StartCoroutine(NumRolling(6, expDelta, 0, expNum, "+"));
        }
        else
        {
            expDelta.text = "+0";
        }

        yield return new WaitForSeconds(speedUnit * 2);
        GameObject goldObj = goldDelta.transform.parent.gameObject;
        goldObj.gameObject.SetActive(true);
        goldObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        yield return new WaitForSeconds(speedUnit * 2);
        goldObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        yield return new WaitForSeconds(speedUnit * 2);
        goldObj.transform.localScale = new Vector3(1, 1, 1);

        // Gold shown is the plain difference between the two snapshots when HasGoldCoin is true,
        // otherwise +0.
        if (mSettlementController.nowPlayer.HasGoldCoin())
        {
            yield return StartCoroutine(NumRolling(6, goldDelta, 0, mSettlementController.nowPlayer.goldCoin - mSettlementController.originalPlayer.goldCoin, "+"));
        }
        else
        {
            goldDelta.text = "+0";
        }
    }
    #endregion

    #region 道具列表及动画效果
    /// <summary>
    /// When the reward row is wider than its parent it is shifted by half the overflow, so 800
    /// against 600 puts it at x = 100. Each icon then becomes visible and spins a full turn over
    /// ten units. The arrow is shown only when propDic holds more than dropCount entries.
    /// </summary>
    private IEnumerator PropItemsAnimation()
    {
        if (propList.GetComponent<RectTransform>().sizeDelta.x > propList.transform.parent.GetComponent<RectTransform>().sizeDelta.x)
        {
            propList.GetComponent<RectTransform>().anchoredPosition = new Vector2((propList.GetComponent<RectTransform>().sizeDelta.x -
                propList.transform.parent.GetComponent<RectTransform>().sizeDelta.x) / 2, 0);
        }

        for (int i = 0; i < propItems.Count; i++)
        {
            propItems[i].GetComponent<CanvasGroup>().alpha = 1;
            propItems[i].transform.DOLocalRotate(new Vector3(0, 360, 0), speedUnit * 10, RotateMode.LocalAxisAdd);
            yield return 8 * speedUnit;
        }

        if (propDic.Count > dropCount)
        {
            arrow.SetActive(true);
        }
        else
        {
            arrow.SetActive(false);
        }
    }

    /// <summary>
    /// While the reward row has more than dropCount children, arrow child 0 is lit while the row
    /// sits left of +half the overflow, and child 1 while it sits right of -half. With 200 of
    /// overflow at x = 100, only child 1 is lit.
    /// </summary>
    void Update()
    {
        if (propList.transform.childCount > dropCount)
        {
            if (propList.GetComponent<RectTransform>().anchoredPosition.x < (propList.GetComponent<RectTransform>().sizeDelta.x - propList.transform.parent.GetComponent<RectTransform>().sizeDelta.x) / 2)
            {
                arrow.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                arrow.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (propList.GetComponent<RectTransform>().anchoredPosition.x > -(propList.GetComponent<RectTransform>().sizeDelta.x - propList.transform.parent.GetComponent<RectTransform>().sizeDelta.x) / 2)
            {
                arrow.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                arrow.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region 点击事件
    /// <summary>
    /// Leaves for the city through the controller; OnResultLayer2 below does the same.
    /// </summary>
    private void OntpBtnEvent(GameObject btn)
    {
        mSettlementController.TransportToCity();
    }

    private void OnResultLayer2(GameObject obj)
    {
        mSettlementController.TransportToCity();
    }

    /// <summary>
    /// On a win, a tap goes to the city. After a loss, the first tap hides the arena frame, level
    /// bar and character row and shows the ability-up tips, with an extra hint for battle type 1.
    /// The second tap then goes to the city.
    /// </summary>
    private void OnSettlementLayer(GameObject obj)
    {
        if (mSettlementController.isWin)
        {
            mSettlementController.TransportToCity();
        }
        else
        {
            if (isAbilityUpTipsShowed)
            {
                mSettlementController.TransportToCity();
            }
            else
            {
                arenaSettlementFrame.SetActive(false);
                abilityUpTips.SetActive(true);
                levelBar.SetActive(false);
                charList.SetActive(false);
                isAbilityUpTipsShowed = true;
                if (BattleOriginalInfo.GetInstance().BattleType == 1)
                {
                    bottomTips.GetComponent<Text>().text = LocalizationManager.GetInstance().GetString("${UI_BAT_33}");
                }
            }
        }
    }

    /// <summary>
    /// Opens the new-character layer for needShowNewEffectCharList[index], first setting all four
    /// skill levels to 1 on that same list entry. When the layer is destroyed, currentNewCharIndex
    /// moves on by one.
    /// </summary>
    private void ShowNewCharacter(int index)
    {
        PCharacter pCharacter = needShowNewEffectCharList[index];
        pCharacter.skill1Lv = 1;
        pCharacter.skill2Lv = 1;
        pCharacter.skill3Lv = 1;
        pCharacter.skill4Lv = 1;

        LogicNewCharacterLayer newCharLayer = new LogicNewCharacterLayer(pCharacter);
        newCharLayer.onObjDestroy = () =>
        {
            currentNewCharIndex += 1;
        };
        LegendRoot.GetInstance().ActiveObj(newCharLayer);
    }

    /// <summary>
    /// Stores 2 in equipmentAndCharacterAblityUp before leaving for the city; OnEquipmentUp stores
    /// 1 instead.
    /// </summary>
    private void OnCharacterUp(GameObject obj)
    {
        Debug.LogError("char up");
        BattleOriginalInfo.GetInstance().equipmentAndCharacterAblityUp = 2;
        mSettlementController.TransportToCity();
    }

    private void OnEquipmentUp(GameObject obj)
    {
        Debug.LogError("e up");
        BattleOriginalInfo.GetInstance().equipmentAndCharacterAblityUp = 1;
        mSettlementController.TransportToCity();
    }

    /// <summary>
    /// Leaves through the controller's gem draw transport rather than the city.
    /// </summary>
    private void OnSummon(GameObject obj)
    {
        Debug.LogError("summon");
        mSettlementController.TransportToGotoGemDrawCard();
    }
    #endregion

    /// <summary>
    /// Collects formation members in slot order 0 to 5 and skips ids of zero or less, so with only
    /// slots 0 and 3 set the list holds those two characters, in that order.
    /// </summary>
    private List<PCharacter> GetBattleCharacter()
    {
        List<PCharacter> resultList = new List<PCharacter>();
        PBattleFormation formationInfo = BattleOriginalInfo.GetInstance().AttackerFormationList;

        if (formationInfo.member0 > 0)
            resultList.Add(GameData.GetInstance().GetCharacterByID(formationInfo.member0));
        if (formationInfo.member1 > 0)
            resultList.Add(GameData.GetInstance().GetCharacterByID(formationInfo.member1));
        if (formationInfo.member2 > 0)
            resultList.Add(GameData.GetInstance().GetCharacterByID(formationInfo.member2));
        if (formationInfo.member3 > 0)
            resultList.Add(GameData.GetInstance().GetCharacterByID(formationInfo.member3));
        if (formationInfo.member4 > 0)
            resultList.Add(GameData.GetInstance().GetCharacterByID(formationInfo.member4));
        if (formationInfo.member5 > 0)
            resultList.Add(GameData.GetInstance().GetCharacterByID(formationInfo.member5));

        return resultList;
    }

    /// <summary>
    /// Counts a text from startNum to endNum in times steps, two units apart, always ending on
    /// endNum. Each step shows start + num * i / times - num / (times * 20) in integer math, so 0
    /// to 120 in six steps shows 19, 39, 59, 79, 99, then 120. A difference smaller than times,
    /// including any negative one, writes endNum at once.
    /// </summary>
    private IEnumerator NumRolling(int times, Text numTxt, int startNum, int endNum, string prefix = "", string postfix = "")
    {
        int num = endNum - startNum;
        int changeTimes = times;
        if (endNum - startNum < changeTimes)
        {
            numTxt.text = prefix + endNum + postfix;
        }
        else
        {
            for (int i = 1; i < changeTimes; i++)
            {
                numTxt.text = prefix + (startNum + num * i / changeTimes - (num / (changeTimes * 20))) + postfix;
                yield return new WaitForSeconds(speedUnit*2);
            }
            numTxt.text = prefix + endNum + postfix;
        }
    }

    /// <summary>
    /// Starts the arena frame 100 tall at y = -254, slides it up by 180 over five units, then
    /// expands it to 290 tall.
    /// </summary>
    private IEnumerator ArenaFrameMove()
    {
        RectTransform asfRT = arenaSettlementFrame.GetComponent<RectTransform>();
        asfRT.sizeDelta = new Vector2(asfRT.sizeDelta.x, 100);
        asfRT.anchoredPosition = new Vector2(asfRT.anchoredPosition.x, -254);

        asfRT.DOLocalMoveY(180, 5 * speedUnit).SetRelative();

        yield return new WaitForSeconds(5 * speedUnit);
        asfRT.sizeDelta = new Vector2(asfRT.sizeDelta.x, 290);
    }

    //任务界面动画效果
    void OnMissionPanel(GameObject obj)
    {
        // A tap on the mission layer starts the rest of the common flow.
        StartCoroutine(PropAnimation());
    }

    /// <summary>
    /// Second half of the common flow. It hides the mission step, fades the character row in, and
    /// starts the experience bar. On a win, it waits for the bar and then plays the gold and exp
    /// counts, the reward icons and the button row. After a loss it wires the layer tap instead.
    /// Both outcomes end by setting isOverUIShow and raising UIAnimationEndEvent.
    /// </summary>
    private IEnumerator PropAnimation()
    {
        missionLayer.SetActive(false);
        missionPanel.SetActive(false);
        titleBg.SetActive(false);
        bottomTips.SetActive(false);

        // The row is made transparent and faded back in over five units before the bar starts.
        charList.GetComponent<CanvasGroup>().alpha = 0;


        charList.GetComponent<CanvasGroup>().DOFade(1, speedUnit * 5);

        yield return new WaitForSeconds(speedUnit * 5);
        // Started without waiting. The win branch polls isExpAnimationOver, so the count-ups begin
        // only after the bar is done, while the title lift and background unfold run alongside it.
        StartCoroutine(ExpBarAnimation());
        yield return new WaitForSeconds(speedUnit);
        if (mSettlementController.isWin)
        {
            titleBgFailure.transform.DOLocalMoveY(60, speedUnit * 3).SetRelative();
            StartCoroutine(PropBgAnimation());
            while (!isExpAnimationOver)
            {
                yield return 0;
            }
            yield return StartCoroutine(GoldAndExpAnimation());
            yield return StartCoroutine(PropItemsAnimation());
            // The button row appears only on a win. Battle types other than 1 hide the retry and
            // next buttons. A type 1 level whose table row has story_mark 3 or hard_mark 1 hides
            // only the next button.
            reChallangeBtn.transform.parent.gameObject.SetActive(true);

            if (BattleOriginalInfo.GetInstance().BattleType != 1)
            {
                reChallangeBtn.gameObject.SetActive(false);
                nextChallangeBtn.gameObject.SetActive(false);
            }
            else if (LevelReader.GetInstance().GetTable(BattleOriginalInfo.GetInstance().LevelID).story_mark == 3 || LevelReader.GetInstance().GetTable(BattleOriginalInfo.GetInstance().LevelID).hard_mark == 1)
            {
                nextChallangeBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            // After a loss the layer tap is wired only here, so it first leads to the ability-up
            // tips through OnSettlementLayer.
            AddBtnDelegateEvent(settlementLayer, OnSettlementLayer);
            bottomTips.SetActive(true);
        }
        // Set for both outcomes just before UIAnimationEndEvent is raised.
        BattleOriginalInfo.GetInstance().isOverUIShow = true;

        if (UIAnimationEndEvent != null)
        {
            UIAnimationEndEvent();
        }
    }

    private void OnReChallangeBtn(GameObject obj)
    {
        if (onReChallangeBtn != null)
        {
            onReChallangeBtn();
        }
    }

    private void OnNextChallangeBtn(GameObject obj)
    {
        if (onNextChallangeBtn != null)
        {
            onNextChallangeBtn();
        }
    }

    private void OnGotoCityBtn(GameObject obj)
    {
        mSettlementController.TransportToCity();
    }


    /// <summary>
    /// Fills the three mission lines of the current level through localized templates keyed by
    /// mission id. Ids 7 and 10 hold comma-separated ids that become localized character or buff
    /// names joined by the localized comma, so the value 3,5 gives name3, comma, name5. Other ids
    /// pass their value as a number when it parses, and otherwise use the bare template.
    /// </summary>
    private void SetMissionText()
    {
        TXTlevel levelTable = LevelReader.GetInstance().GetTable(BattleOriginalInfo.GetInstance().LevelID);
        // The arrays are sized to missionText, but only indexes 0 to 2 are filled, so missionText
        // needs at least three entries.
        int[] missionIds = new int[missionText.Length];
        string[] missionValues = new string[missionText.Length];
        missionIds[0] = levelTable.mission1_id;
        missionIds[1] = levelTable.mission2_id;
        missionIds[2] = levelTable.mission3_id;
        missionValues[0] = levelTable.mission1_value;
        missionValues[1] = levelTable.mission2_value;
        missionValues[2] = levelTable.mission3_value;

        for (int i = 0; i < missionIds.Length; i++)
        {
            if (missionIds[i] == 7)
            {
                string[] value = missionValues[i].Split(new char[] { ',' });
                string target = string.Empty;
                for (int j = 0; j < value.Length; j++)
                {
                    // int.Parse throws a FormatException on any entry that is not an integer.
                    var charTable = CharacterReader.GetInstance().GetTable(int.Parse(value[j]));
                    string charName = LocalizationManager.GetInstance().GetString(charTable.name);
                    target += charName;
                    if (j != value.Length - 1)
                    {
                        target += LocalizationManager.GetInstance().GetString("${MISSION_QUEST_COMMA}");
                    }

                }
                missionText[i].text = LocalizationManager.GetInstance().GetString("${MISSION_QUEST_" + missionIds[i] + "}", target);
            }
            else if (missionIds[i] == 10)
            {
                string[] value = missionValues[i].Split(new char[] { ',' });
                string target = string.Empty;
                for (int j = 0; j < value.Length; j++)
                {
                    var charTable = BuffTypeReader.GetInstance().GetTable(int.Parse(value[j]));
                    string charName = LocalizationManager.GetInstance().GetString(charTable.gen);
                    target += charName;
                    if (j != value.Length - 1)
                    {
                        target += LocalizationManager.GetInstance().GetString("${MISSION_QUEST_COMMA}");
                    }

                }
                missionText[i].text = LocalizationManager.GetInstance().GetString("${MISSION_QUEST_" + missionIds[i] + "}", target);
            }
            else
            {
                int num = 0;
                bool canParse = int.TryParse(missionValues[i], out num);
                if (canParse)
                {
                    missionText[i].text = LocalizationManager.GetInstance().GetString("${MISSION_QUEST_" + missionIds[i] + "}", num);
                }
                else
                {
                    missionText[i].text = LocalizationManager.GetInstance().GetString("${MISSION_QUEST_" + missionIds[i] + "}");
                }

            }
        }
    }
}
