/*
 * Drives the pre-battle dungeon formation panel. It fills the reward texts from the dungeon or
 * dungeon-event level table, and draws the player's and the enemy's slots with icons, HP/MP bars
 * and battle-point totals. It also lets the player drag one filled slot onto another or pick a
 * leader. Start wires the click and drag handlers onto every self slot, so those handlers only
 * work after Start has run. Swaps and leader choices are not applied here but handed out through
 * onExchangeChar and setLeader, while isMasking and isDragging keep the leader picker and dragging
 * from running at the same time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using com.tellaren.legend;
using g.txt;
using g.formula;
using legend.battle.logic;
using Libra.Unity.UI;
using com.tellaren.legend.net.protocol;
using Libra.Unity;
using TXTdungeonlevel = g.txt.TXTFactory.TXTdungeonlevel;
using TXTdungeonlevel_event = g.txt.TXTFactory.TXTdungeonlevel_event;

public class UIDungeonFormation : BaseUGUI {

    /// <summary>
    /// Receives the dragged slot index and the slot index it was dropped on.
    /// </summary>
    public delegate void ExchangeChar(int i,int j);

    /// <summary>
    /// Consulted while dragging; returning true for a slot index stops that slot from being
    /// dragged.
    /// </summary>
    public delegate bool IsGridIsNull(int i);

    public delegate void NoParamFunc();

    public delegate void OneParamFunc(int i);

    [SerializeField] private Button escBtn;

    [SerializeField] private Button battleBtn;

    [SerializeField] private Text battleRewardScore;

    [SerializeField] private Image battleRewardScoreImg;

    [SerializeField] private Text treviCoinTxt;

    [SerializeField] private Image treviCoinImg;

    [SerializeField] private Text kakuseiTxt;

    /// <summary>
    /// Self slots, indexed the same as the dungeonFormation list; indices below 6 count toward the
    /// first formation's battle point, the rest toward the next one.
    /// </summary>
    [SerializeField] private GameObject[] selfDungeonFormationObj;

    /// <summary>
    /// Enemy slots addressed by PDungeonEnemy.position; ShowEnemyFormation resets the first six to
    /// empty before filling.
    /// </summary>
    [SerializeField] private GameObject[] enemyDungeonFormationObj;
    [SerializeField] private Button leaderBtn;
    [SerializeField] private GameObject maskObj;
    [SerializeField] private GameObject leaderFlagObj;

    [SerializeField] private Text firstFormationBattlePoint;
    [SerializeField] private Text nextFormtaionBattlePoint;
    [SerializeField] private Text enemyFormationBattlePoint;

    /// <summary>
    /// Slot index saved by BeginDragNowArmyIcon and read by the drag and drop handlers; the sibling
    /// index and sorting order below are saved with it and restored on drop.
    /// </summary>
    private int dragIndex;
    private int oldSiblingIndex;
    private int renderSort;
    /// <summary>
    /// Canvases whose overrideSorting is switched on while the leader picker is open and off
    /// otherwise.
    /// </summary>
    public Canvas[] selfCharIconCanvas;

    /// <summary>
    /// Anchored position of the dragged slot before the drag, put back when it is dropped.
    /// </summary>
    private Vector2 oldAnchorPostion;
    private GameObject hpPrefab;
    private Material deadMaterial;
    /// <summary>
    /// Receives the chosen slot index through setLeader; showLeaderSelectTips runs when the picker
    /// opens, and escFunc is called at the end of the close animation.
    /// </summary>
    public ExchangeChar onExchangeChar;
    public IsGridIsNull isGridIsNull;
    public OneParamFunc setLeader;
    public NoParamFunc showLeaderSelectTips;
    public NoParamFunc escFunc;

    public Animator _animator;

    List<GameObject> NotDarkObjs;

    /// <summary>
    /// True while the leader picker is open; drag handlers ignore input then, and slot clicks are
    /// treated as leader choices.
    /// </summary>
    private bool isMasking;

    /// <summary>
    /// Canvas scale factor computed in Start, used to turn pointer pixels into canvas units while
    /// dragging.
    /// </summary>
    private float scaleValue;

    /// <summary>
    /// True from a successful drag start until a completed drop; it blocks opening the leader
    /// picker and starting a second drag.
    /// </summary>
    private bool isDragging;
    /// <summary>
    /// Each assignment adds another listener instead of replacing the previous one; onBattleBtn
    /// below works the same way.
    /// </summary>
    public UnityAction onEscBtn {
        set {
            escBtn.onClick.AddListener(value);
        }
    }

    public UnityAction onBattleBtn {
        set {
            battleBtn.onClick.AddListener(value);
        }
    }

    void Awake() {
        isMasking = false;
        // The HP bar prefab is loaded once and unloaded in OnDestroy; SetHpPct clones it per slot,
        // and IconNormaled reads its Image material to undo greying.
        hpPrefab = ResourcesLoad.LoadAsset("UI/Dungeon/DungeonHpBar");
        deadMaterial = Resources.Load(ConstantData.UsedShaderFolder + "DefaultGrey") as Material;
        NotDarkObjs = new List<GameObject>();
    }

	void Start () {
        // Takes the smaller of the width and height ratios against the CanvasScaler reference
        // resolution; a 2048x1536 screen against 1280x720 gives min(1.6, 2.13) = 1.6.
        scaleValue = ((float)Screen.width / (float)transform.root.GetComponent<CanvasScaler>().referenceResolution.x) < ((float)Screen.height / (float)transform.root.GetComponent<CanvasScaler>().referenceResolution.y) ? (float)Screen.width / (float)transform.root.GetComponent<CanvasScaler>().referenceResolution.x : (float)Screen.height / (float)transform.root.GetComponent<CanvasScaler>().referenceResolution.y;
        if (BattleOriginalInfo.GetInstance().BattleType == (int)BATTLE_TYPE.BATTLE_TYPE_DUNGEON)
        {
            TXTdungeonlevel dungeonLevel = DungeonLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeon.dungeonLv, BattleOriginalInfo.GetInstance().LevelID);
            battleRewardScore.text = dungeonLevel.base_points + "";

            // Only the part after the first colon is shown, so "x:15" displays 15; a value without
            // a colon shows 0.
            string[] drop = dungeonLevel.base_drop.Split(':');
            if (drop.Length >= 2)
            {
                kakuseiTxt.text = drop[1];
            }
            else {
                kakuseiTxt.text = "0";
            }

            // The coin reward comes from the named formula applied to the level type, truncated to
            // an integer.
            treviCoinTxt.text = (int)GFormula.runFormula("reward_dungeonshop_coin", dungeonLevel.type) + "";
        }
        else {
            // Event levels show both drops as "min~max" ranges and take their icons from the item
            // table.
            TXTdungeonlevel_event dungeonEventLevel = DungeonEventLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv, BattleOriginalInfo.GetInstance().LevelID);
            battleRewardScore.text = dungeonEventLevel.base_drop1_min + "~" + dungeonEventLevel.base_drop1_max;
            PNGs.SetImage(battleRewardScoreImg, ItemReader.GetInstance().GetTable(dungeonEventLevel.base_drop1).icon + "", true);

            treviCoinTxt.text = dungeonEventLevel.base_drop2_min + "~" + dungeonEventLevel.base_drop2_max;
            PNGs.SetImage(treviCoinImg, ItemReader.GetInstance().GetTable(dungeonEventLevel.base_drop2).icon + "", true);
        }

        AddBtnDelegateEvent(maskObj, OnMaskObj);
        AddBtnDelegateEvent(leaderBtn.gameObject, OnLeaderBtn);

        for (int i = 0; i < selfDungeonFormationObj.Length; i++) {
            // Each self slot gets click, begin-drag, drag and end-drag handlers; enemy slots get
            // none.
            AddBtnDelegateEvent(selfDungeonFormationObj[i], OnHandleObjDungeonFormation);
            AddBtnBeginDragDelegateEvent(selfDungeonFormationObj[i],BeginDragNowArmyIcon);
            AddBtnDragDelegateEvent(selfDungeonFormationObj[i], DragNowArmyIcon);
            AddBtnEndDragDelegateEvent(selfDungeonFormationObj[i], EndDragNowArmyIcon);
        }

        // Icons start without their own sorting until the leader picker switches it on.
        ModifyCharIconCanvansOverridSorting(false);
    }

    private void ModifyCharIconCanvansOverridSorting(bool boolValue)
    {
        for (int i = 0; i < selfCharIconCanvas.Length; i++)
        {
            selfCharIconCanvas[i].overrideSorting = boolValue;
        }
    }

    void OnDestroy() {
        ResourcesLoad.UnloadAsset(hpPrefab);
    }

    /// <summary>
    /// Redraws every self slot from dungeonFormation, which needs at least as many entries as
    /// selfDungeonFormationObj; a null entry means an empty slot, and leaderIndex must be a valid
    /// slot index for the flag.
    /// </summary>
    public void RefreshDungeonFormation(List<PDungeonCharacter> dungeonFormation,int leaderIndex)
    {
        // The buff list is taken from the regular or the event dungeon, matching the current
        // battle type.
        Dictionary<int, PDungeonBuf> dungeonBufs = new Dictionary<int, PDungeonBuf>();
        if (BattleOriginalInfo.GetInstance().BattleType == (int)BATTLE_TYPE.BATTLE_TYPE_DUNGEON)
        {
            dungeonBufs = GameData.GetInstance().Player.playerFight.dungeon.dungeonBufList;
        }
        else
        {
            dungeonBufs = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonBufList;
        }
        // Multipliers start at 1 and buffs add percentages: two attack buffs (id 4) of 20 and 30
        // give 1 + 0.2 + 0.3 = 1.5; ids other than 4 to 7 are ignored.
        double buffDamageDeltTrevi = 1.0f;
        double buffDefenseDeltTrevi = 1.0f;
        double buffHPDeltTrevi = 1.0f;
        double buffAttackDeltTrevi = 1.0f;
        foreach (PDungeonBuf buff in dungeonBufs.Values)
        {
            switch (buff.bufId)
            {
                case 4:
                    buffAttackDeltTrevi += buff.bufVal / 100d;
                    break;
                case 5:
                    buffDefenseDeltTrevi += buff.bufVal / 100d;
                    break;
                case 6:
                    buffHPDeltTrevi += buff.bufVal / 100d;
                    break;
                case 7:
                    buffDamageDeltTrevi += buff.bufVal / 100d;
                    break;
            }
        }       
        int firstFormationBattlePointValue = 0;
        int nextFormationBattlePointValue = 0;
        for (int i = 0; i < selfDungeonFormationObj.Length; i++)
        {
            if (dungeonFormation[i] != null)
            {
                // A character at 0 HP still gets an icon and a bar but adds nothing to the battle
                // points.
                if (dungeonFormation[i].hpPct != 0)
                {
                    // Slots 0 to 5 sum into the first formation total, later slots into the next
                    // formation total.
                    if (i < 6)
                    {
                        firstFormationBattlePointValue += BattlePointUtil.GetCharacterBattlePoint(GameData.GetInstance().GetCharacterByID(dungeonFormation[i].id), GameData.GetInstance().Player.items, 1, buffAttackDeltTrevi, buffDefenseDeltTrevi, buffHPDeltTrevi, buffDamageDeltTrevi);
                    }
                    else
                    {
                        nextFormationBattlePointValue += BattlePointUtil.GetCharacterBattlePoint(GameData.GetInstance().GetCharacterByID(dungeonFormation[i].id), GameData.GetInstance().Player.items, 1, buffAttackDeltTrevi, buffDefenseDeltTrevi, buffHPDeltTrevi, buffDamageDeltTrevi);
                    }
                }
                selfDungeonFormationObj[i].GetComponentInChildren<ComIcon>().SetupIcon(DungeonCharIcon.Create(new CharacterData(GameData.GetInstance().GetCharacterByID(dungeonFormation[i].id), CharacterOwnership.Self, null), false));
                // hpPct and mpPct are stored in ten-thousandths, so 7500 becomes a 0.75 fill.
                SetHpPct(selfDungeonFormationObj[i], (float)dungeonFormation[i].hpPct / 10000.0f, (float)dungeonFormation[i].mpPct / 10000.0f);
            }
            else
            {
                // An empty slot gets the placeholder icon and loses any HP bar and dead marker.
                selfDungeonFormationObj[i].GetComponentInChildren<ComIcon>().SetupIcon(new LegendCharGridIcon("character_empty_D", true));
                RemoveHpPct(selfDungeonFormationObj[i]);
            }
            selfDungeonFormationObj[i].transform.GetChild(0).localScale.Set(0.9f, 0.9f, 0.9f);
        }
        SetLeaderFlag(selfDungeonFormationObj[leaderIndex].transform);
        firstFormationBattlePoint.text = firstFormationBattlePointValue + "";
        nextFormtaionBattlePoint.text = nextFormationBattlePointValue + "";
    }

    /// <summary>
    /// Reparents the single leader flag under the given slot at a fixed offset from its anchor, so
    /// only one slot shows it at a time.
    /// </summary>
    private void SetLeaderFlag(Transform tf) {
        leaderFlagObj.transform.SetParent(tf);
        leaderFlagObj.transform.localScale = Vector3.one;
        (leaderFlagObj.transform as RectTransform).anchoredPosition = new Vector2(-15, -42);
    }

    public void ModifyFormationPanelsAnchors(Vector2 vMax,Vector2 vMin) {
        // Sets the anchors of the panel two levels above the first battle point text.
        firstFormationBattlePoint.transform.parent.parent.GetComponent<RectTransform>().anchorMax = vMax;
        firstFormationBattlePoint.transform.parent.parent.GetComponent<RectTransform>().anchorMin = vMin;
    }

    /// <summary>
    /// Rebuilds the enemy slots from the enemy list of the current dungeon type and sums their
    /// battle points using that level's rates.
    /// </summary>
    public void ShowEnemyFormation() {
        int atkDef;
        int hp;
        List<PDungeonEnemy> dungeonEnemyList = new List<PDungeonEnemy>();
        if (BattleOriginalInfo.GetInstance().BattleType == (int)BATTLE_TYPE.BATTLE_TYPE_DUNGEON)
        {
            TXTdungeonlevel dungeonLevel = DungeonLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeon.dungeonLv, BattleOriginalInfo.GetInstance().LevelID);
            atkDef = dungeonLevel.atkdef_rate;
            hp = dungeonLevel.hp_rate;
            dungeonEnemyList = GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList;
        }
        else {
            TXTdungeonlevel_event dungeonLevel = DungeonEventLevelReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv, BattleOriginalInfo.GetInstance().LevelID);
            atkDef = dungeonLevel.atkdef_rate;
            hp = dungeonLevel.hp_rate;
            dungeonEnemyList = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList;
        }

        int firstFormationBattlePointValue = 0;
        // All six enemy slots are reset to the empty icon first, so positions without an enemy
        // stay blank.
        for (int i = 0; i < 6; i++) {
            enemyDungeonFormationObj[i].GetComponentInChildren<ComIcon>().SetupIcon(new LegendCharGridIcon("character_empty2", false));
        }
        // An empty item list is passed, so enemy battle points use only the fields copied onto
        // each PCharacter below.
        List<PItem> itemList = new List<PItem>();
        foreach (PDungeonEnemy dungeonEnemy in dungeonEnemyList)
        {
            PCharacter character = new PCharacter();
            character.lv = dungeonEnemy.lv;
            character.characterId = dungeonEnemy.id;
            character.plus = dungeonEnemy.plusLv;
            character.equipment1 = dungeonEnemy.equipment1;
            character.equipment2 = dungeonEnemy.equipment2;
            character.equipment3 = dungeonEnemy.equipment3;
            character.equipment4 = dungeonEnemy.equipment4;

            // Rates are in thousandths: atkdef_rate 1200 fills all four multipliers with 1.2,
            // including the HP one, while hp_rate goes into the third argument that self
            // characters pass as 1.
            double deltaValue = atkDef / 1000d;
            firstFormationBattlePointValue += BattlePointUtil.GetCharacterBattlePoint(character, itemList, hp / 1000d, deltaValue, deltaValue, deltaValue, deltaValue);
            IconView charIcon = LegendCharIcon.Create(new CharacterData(character, CharacterOwnership.Self, null), false);
            // Each enemy is placed by its own position field, which must be a valid index into
            // enemyDungeonFormationObj.
            enemyDungeonFormationObj[dungeonEnemy.position].GetComponentInChildren<ComIcon>().SetupIcon(charIcon);
            SetHpPct(enemyDungeonFormationObj[dungeonEnemy.position], (float)dungeonEnemy.hpPct / 10000.0f, (float)dungeonEnemy.mpPct / 10000.0f);
            enemyDungeonFormationObj[dungeonEnemy.position].transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        }
        enemyFormationBattlePoint.text = firstFormationBattlePointValue + "";
    }

    /// <summary>
    /// Slot clicks only matter while the picker is open; clicking a slot without a visible
    /// selection frame just closes the picker, otherwise that slot becomes leader and then the
    /// picker closes.
    /// </summary>
    private void OnHandleObjDungeonFormation(GameObject obj) {
        for (int i = 0;i < selfDungeonFormationObj.Length;i++) {
            if (selfDungeonFormationObj[i] == obj) {
                Debug.Log("i"+i);
             
                if (isMasking)
                {
                    if (!obj.transform.FindChild("leaderSelectFrame").gameObject.activeSelf)
                    {
                        StartCoroutine(HideMaskObj());
                        return;
                    }

                    SetLeaderFlag(obj.transform);
                    if (setLeader != null) {
                        setLeader(i);
                    }

                    StartCoroutine(HideMaskObj());
                    return;
                }
            }
        }
    }

    private void OnMaskObj(GameObject obj) {
        StartCoroutine(HideMaskObj());
    }

    /// <summary>
    /// Hides the mask and the first six selection frames and drops icon sorting, but clears
    /// isMasking only one frame later, so handlers firing in the same frame still see the picker as
    /// open.
    /// </summary>
    IEnumerator HideMaskObj() {
        maskObj.SetActive(false);
        for (int i = 0; i < 6; i++)
        {
            selfDungeonFormationObj[i].transform.FindChild("leaderSelectFrame").gameObject.SetActive(false);
        }
        ModifyCharIconCanvansOverridSorting(false);

        yield return 0;
        isMasking = false;
    }
	
    /// <summary>
    /// Opens the leader picker unless a drag is in progress; icon canvases switch to their own
    /// sorting while the mask is shown.
    /// </summary>
    private void OnLeaderBtn(GameObject obj) {
        if (isDragging)
        {
            return;
        }

        ModifyCharIconCanvansOverridSorting(true);

        maskObj.SetActive(true);
        isMasking = true;

        if (showLeaderSelectTips != null) {
            showLeaderSelectTips();
        }
    }

    /// <summary>
    /// Shows the selection frame on each of the first six slots that holds a character; charList
    /// needs at least six entries.
    /// </summary>
    public void SetLeaderSelectTipsActive(List<PDungeonCharacter> charList) {
        for (int i = 0; i < 6; i++)
        {
            if (charList[i] != null)
            {
                selfDungeonFormationObj[i].transform.FindChild("leaderSelectFrame").gameObject.SetActive(true);
            }
        }  
    }

    /// <summary>
    /// Starts a drag only when no drag or picker is active and the slot is not reported empty; the
    /// slot's position, sibling index and sorting order are saved, then raised to 100 so it renders
    /// above its siblings.
    /// </summary>
    private void BeginDragNowArmyIcon(GameObject obj, Vector2 delta) {
        if (isDragging)
        {
            return;
        }

        if (isMasking)
        {
            return;
        }
        for (int i = 0; i < selfDungeonFormationObj.Length; i++)
        {
            if (selfDungeonFormationObj[i] == obj)
            {
                dragIndex = i;
            }
        }

        if (isGridIsNull != null)
        {
            if (isGridIsNull(dragIndex))
            {
                return;
            }
        }

        oldAnchorPostion = (obj.transform as RectTransform).anchoredPosition;      
        oldSiblingIndex = obj.transform.GetSiblingIndex();

        obj.transform.SetSiblingIndex(100);
        renderSort = obj.GetComponent<Canvas>().sortingOrder;
        obj.GetComponent<Canvas>().sortingOrder = 100;

        isDragging = true;
    }

    /// <summary>
    /// Moves the slot only if it is the one that began the drag.
    /// </summary>
    private void DragNowArmyIcon(GameObject obj, Vector2 delta) {
        if (isMasking)
        {
            return;
        }

        if (isGridIsNull != null)
        {
            if (isGridIsNull(dragIndex))
            {
                return;
            }
        }

        for (int i = 0; i < selfDungeonFormationObj.Length; i++)
        {
            if (selfDungeonFormationObj[i] == obj)
            {
                if (dragIndex != i)
                {
                    return;
                }
                // The delta argument is used as a screen position: the origin is shifted to the
                // top centre of the screen, the result is divided by scaleValue, and the
                // grandparent's anchored position is subtracted; at 1920x1080 with scale 1.5, a
                // pointer at (960, 540) gives (0, -360) before that offset.
                Debug.Log("delta:" + delta.ToString());
                (obj.transform as RectTransform).anchoredPosition = new Vector2((delta.x - (Screen.width) / 2) / scaleValue, (delta.y - (Screen.height)) / scaleValue) - (obj.transform.parent.parent as RectTransform).anchoredPosition;
                break;
            }
        }
    }

    /// <summary>
    /// The first other self slot whose anchor lies within half its width of the dragged slot is
    /// reported through onExchangeChar(dragIndex, i); the dragged slot then returns to its saved
    /// position, sibling index and sort order whether or not a swap was reported.
    /// </summary>
    private void EndDragNowArmyIcon(GameObject obj, Vector2 delta) {
        if (isMasking)
        {
            return;
        }

        if (isGridIsNull != null)
        {
            if (isGridIsNull(dragIndex))
            {
                return;
            }
        }

        for (int i = 0; i < selfDungeonFormationObj.Length; i++)
        {
            if (obj == selfDungeonFormationObj[i])
            {
                // A drop from a slot that did not begin the drag exits before anything is
                // restored.
                if (dragIndex != i)
                    return;
                else
                    continue;
            }
            else {
                if (IsFormationObjCollider(obj, selfDungeonFormationObj[i])) {
                    if (onExchangeChar != null) {
                        onExchangeChar(dragIndex,i);
                    }
                    break;
                }
            }
        }
        (obj.transform as RectTransform).anchoredPosition = oldAnchorPostion;
        obj.transform.SetSiblingIndex(oldSiblingIndex);
        obj.GetComponent<Canvas>().sortingOrder = renderSort;

        isDragging = false;
    }

    /// <summary>
    /// Two slots count as overlapping when their anchored positions are no farther apart than half
    /// the second slot's width, for example within 50 units for a slot 100 wide.
    /// </summary>
    private bool IsFormationObjCollider(GameObject obj1,GameObject obj2) {
        RectTransform rectTransform1 = obj1.transform as RectTransform;
        RectTransform rectTransform2 = obj2.transform as RectTransform;
        if (Vector2.Distance(rectTransform1.anchoredPosition,rectTransform2.anchoredPosition) <= rectTransform2.sizeDelta.x/2) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Creates the HP bar under the slot's first child on first use, then sets the HP fill (full
    /// when percent is negative), the MP fill, the bar colour and the dead state.
    /// </summary>
    private void SetHpPct(GameObject obj, float percent, float mpPct)
    {
        // The second lookup below relies on the cloned bar carrying this exact name.
        Transform tf = obj.transform.GetChild(0).FindChild("DungeonHpBar(Clone)(Clone)");
        if (tf == null)
        {
            GameObject prefabInstance = ResourcesLoad.CloneAsset(hpPrefab);
            prefabInstance.transform.parent = obj.transform.GetChild(0);
            (prefabInstance.transform as RectTransform).anchoredPosition = new Vector2(0, -62);
            prefabInstance.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        tf = obj.transform.GetChild(0).FindChild("DungeonHpBar(Clone)(Clone)");
        // The bar is red for 0 < percent <= 0.25 and normal above 0.25 or below 0; at exactly 0
        // the sprite is left as it was.
        if (percent > 0.25f || percent < 0)
        {
            tf.GetChild(0).GetComponent<Image>().sprite = PNGs.LoadSprite("bloodbar_hp");
        }
        else if (percent > 0 && percent <= 0.25f) {
            tf.GetChild(0).GetComponent<Image>().sprite = PNGs.LoadSprite("bloodbar_hpred");
        }

        if (percent >= 0)
        {
            tf.GetChild(0).GetComponent<Image>().fillAmount = percent;
        }
        else {
            tf.GetChild(0).GetComponent<Image>().fillAmount = 1.0f;
        }
        tf.GetChild(1).GetComponent<Image>().fillAmount = mpPct;

        Transform iconTF = obj.transform.GetChild(0).FindChild("DeadImg");
        // At exactly 0 HP the avatar is greyed and a "DeadImg" marker is created or made opaque;
        // any other value restores the avatar and hides the marker by setting its alpha to zero.
        if (percent == 0)
        {
            StartCoroutine(IconGreyed(obj.transform.GetChild(0)));
            if (iconTF == null)
            {
                GameObject charDeadImg = new GameObject("DeadImg");
                charDeadImg.transform.SetParent(obj.transform.GetChild(0) as Transform);
                RectTransform charRTF = charDeadImg.AddComponent<RectTransform>();
                charRTF.anchoredPosition = Vector2.zero;
                charRTF.sizeDelta = new Vector2(72f, 49f);
                charRTF.localScale = Vector3.one;
                charDeadImg.AddComponent<Image>();
                PNGs.SetImage(charDeadImg.GetComponent<Image>(), "character_dead", true);
                charDeadImg.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            else {
                PNGs.SetImage(iconTF.gameObject.GetComponent<Image>(), "character_dead", true);
                iconTF.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
        }
        else {
            StartCoroutine(IconNormaled(obj.transform.GetChild(0)));
            if (iconTF != null) {
                iconTF.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
        }
    }

    public void StartOpenAnimation() {
        StartCoroutine(OpenAnimation());
    }

    /// <summary>
    /// The animator is enabled after 0.3 s; nothing follows the final one-second wait.
    /// </summary>
    IEnumerator OpenAnimation() {
        yield return new WaitForSeconds(0.3f);
        _animator.enabled = true;     
        yield return new WaitForSeconds(1f);
    }

    public void StartCloseAnimation() {
        StartCoroutine(CloseAnimation());
    }

    /// <summary>
    /// Plays the exit state and calls escFunc 0.2 s later, so escFunc must be assigned before this
    /// runs.
    /// </summary>
    IEnumerator CloseAnimation() {
        _animator.Play("dExit");
        yield return new WaitForSeconds(0.2f);
        escFunc();
    }

    /// <summary>
    /// Waits until ComIcon reports the icons as built, so the Avatar child exists before its
    /// material is swapped.
    /// </summary>
    IEnumerator IconGreyed(Transform obj) {
        while (!ComIcon.IsBuildIconFinish)
        {
            yield return 0;
        }
        Transform avatarTF = obj.FindChild("Avatar");
        avatarTF.gameObject.GetComponent<Image>().material = deadMaterial;
    }
 
    IEnumerator IconNormaled(Transform obj) {
        while (!ComIcon.IsBuildIconFinish)
        {
            yield return 0;
        }
        Transform avatarTF = obj.FindChild("Avatar");
        // Undoes greying by copying the Image material from the HP bar prefab.
        avatarTF.gameObject.GetComponent<Image>().material = hpPrefab.GetComponent<Image>().material;
    }

    /// <summary>
    /// Used for empty slots: destroys the HP bar at once and hides any dead marker by zero alpha
    /// instead of removing it.
    /// </summary>
    private void RemoveHpPct(GameObject obj)
    {
        if (obj.transform.GetChild(0).FindChild("DungeonHpBar(Clone)(Clone)") != null)
        {
            DestroyImmediate(obj.transform.GetChild(0).FindChild("DungeonHpBar(Clone)(Clone)").gameObject);
        }

        if (obj.transform.GetChild(0).FindChild("DeadImg") != null)
        {
            obj.transform.GetChild(0).FindChild("DeadImg").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

    }


}
