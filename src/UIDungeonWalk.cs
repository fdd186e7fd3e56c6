/*
 * Top bar and side panel for a dungeon walk, showing score, dungeon coins, gems, floor and node
 * counters, the reset button state, bottom tips, a fade mask and the player's buff list. Button
 * handlers come in through write-only properties that add listeners. SetBuffListUI rebuilds the
 * buff list from the player's buff dictionary; ShowNewBuffAnimation then adds the buffs queued in
 * BattleOriginalInfo with a delayed pop-in and empties that queue. Timed effects run as coroutines
 * and DOTween tweens whose durations scale with Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;
using DG.Tweening;
using com.tellaren.legend.net.protocol;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

public class UIDungeonWalk : BaseUGUI
{
    [SerializeField]
    private Button m_BtnDungeonActivity;
    [SerializeField]
    private Button m_BtnReset;
    [SerializeField]
    private Button m_BtnEsc;
    [SerializeField]
    private Button m_BtnShop;
    // 最顶部的 分数
    [SerializeField]
    private Text scoreText;
    // 顶部 fili币
    [SerializeField]
    private Text dungeonCoinText;
    // 顶部游戏币粉钻
    [SerializeField]
    private Text gameCoinText;
    // 顶部目前层数
    [SerializeField]
    private Text floorsText;
    // 顶部当前节点
    [SerializeField]
    private Text currentBattleText;
    // 顶部总的节点
    [SerializeField]
    private Text allBattleText;
    // buff 列表的父集   
    [SerializeField]
    private Transform buffListParent;
    // 底部提醒条
    [SerializeField]
    private GameObject bottomTips;
    // 中心提示
    [SerializeField]
    private Transform centerP;
    // right top 遮罩
    [SerializeField]
    private GameObject overTips;
    // buff 列表父集的子集物体
    [SerializeField]
    private GameObject buffItemTemp;
    // 顶部增加减少动画
    public float fadeTime = 1.5f;
    // 商店和重置兑换 false为隐藏
    public bool shopAndResetActive = true;

    public Transform crossRoadParent;

    public GameObject chooseRoadTip;

    public GameObject maskObj;

    public Button treviCoinRuleBtn;

    [SerializeField]
    private Button helpPageBtn;

    /// <summary>
    /// Each assignment adds another listener rather than replacing earlier ones, and the same holds
    /// for the other handler properties below.
    /// </summary>
    public UnityAction onExitUI
    {
        set
        {
            this.m_BtnEsc.onClick.AddListener(value);
        }
    }

    public UnityAction onShopUI
    {
        set
        {
            this.m_BtnShop.onClick.AddListener(value);
        }
    }

    public UnityAction onResetUI
    {
        set
        {
            this.m_BtnReset.onClick.AddListener(value);
        }
    }

    public UnityAction onTreviCoinRuleBtn
    {
        set
        {
            this.treviCoinRuleBtn.onClick.AddListener(value);
        }
    }

    public UnityAction onDungeonActivityBtn
    {
        set
        {
            this.m_BtnDungeonActivity.onClick.AddListener(value);
        }
    }

    void Awake()
    {
        // The counters are filled from GameData in Awake so they show values before the first
        // frame; RefreshUI can be called again when those values change.
        this.RefreshUI();
        this.helpPageBtn.onClick.AddListener(() => 
        {
            LogicUIHelpPage helpPage = new LogicUIHelpPage();
            helpPage.SetText(LocalizationManager.GetInstance().GetString("${HELP_BUTTON_DUNGEON}"));
            LegendRoot.GetInstance().ActiveObj(helpPage);
        });

    }

    /// <summary>
    /// 刷新 fili币 金币 魔法币
    /// </summary>
    public void RefreshUI()
    {
        this.scoreText.text = "" + GameData.GetInstance().Player.dungeonScore;
        this.dungeonCoinText.text = "" + GameData.GetInstance().Player.playerFight.dungeon.dungeonCoin;
        // The gem count is read from GameData directly, while score and dungeon coins come from
        // the player and its fight dungeon data.
        this.gameCoinText.text = "" + GameData.GetInstance().gem;
        // 总的地节点 我们取15
        this.allBattleText.text = " / " + (15);
    }

    public void StopResetFade()
    {
        this.m_BtnReset.GetComponentInChildren<UguiAutoBlink>().StopFade(1);
    }

    /// <summary>
    /// 重置兑换解锁
    /// </summary>
    /// <param name="resetValue"></param>
    public void SetResetBtn(int resetValue)
    {
        // Values 1 and 2 show button text 7, and 4 and 5 show text 6, both in yellow with
        // blinking. A value of 3 or any other value shows text 2 in white with blinking stopped.
        switch (resetValue)
        {
            case 3:
            default:
                this.m_BtnReset.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_BUTTON_2}");
                this.m_BtnReset.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f);
                this.StopResetFade();
                break;
            case 1:
            case 2:
                // 如果等于1 和 2 都是变化的 
                this.m_BtnReset.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_BUTTON_7}");
                this.m_BtnReset.GetComponentInChildren<Text>().color = new Color(234.0f / 255, 211.0f / 255, 22.0f / 255);
                this.m_BtnReset.GetComponentInChildren<UguiAutoBlink>().StartFader();
                break;
            case 4:
            case 5:
                this.m_BtnReset.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_BUTTON_6}");
                this.m_BtnReset.GetComponentInChildren<Text>().color = new Color(234.0f / 255, 211.0f / 255, 22.0f / 255);
                this.m_BtnReset.GetComponentInChildren<UguiAutoBlink>().StartFader();
                break;
        }
    }

    /// <summary>
    /// 设置当前节点
    /// </summary>
    /// <param name="x"></param>
    /// <param name="isOverComplete">通关后调用</param>
    public void SetCurrentBattleIndex(int x, bool isOverComplete)
    {
        // 当前节点 
        this.currentBattleText.text = x + "";
        // 层数
        if(!isOverComplete)
            this.floorsText.text = "" + GameData.GetInstance().Player.playerFight.dungeon.dungeonLv;
        else
            this.floorsText.text = "" + (GameData.GetInstance().Player.playerFight.dungeon.dungeonLv - 1);
        // The counters are revealed only here. The floor set above shows dungeonLv, or dungeonLv -
        // 1 when isOverComplete; for example, level 4 shows 3 after a clear.
        allBattleText.gameObject.SetActive(true);
        currentBattleText.gameObject.SetActive(true);
    }

    /// <summary>
    /// 如果三十秒未选择状态栏提醒
    /// </summary>
    public void ShowBottomTips(string str)
    {
        // Shows the text as given; alpha is not touched here, unlike in PopIsOverTips.
        this.bottomTips.SetActive(true);
        this.bottomTips.transform.GetComponentInChildren<Text>().text = str;
    }
    /// <summary>
    /// 弹出全部阵亡
    /// </summary>
    public void PopAllDeadText()
    {
        LegendRoot.GetInstance().PopAutoFadeTips(LocalizationManager.GetInstance().GetString("${UI_WARNING_26}"));
    }
    /// <summary>
    /// 如果通关， 如果通关弹出boss 3~5 秒
    /// </summary>
    public void PopIsOverTips()
    {
        this.bottomTips.SetActive(true);
        // Only alpha is forced to 1 on the tip's background and text, keeping their colors, so a
        // faded tip becomes fully visible.
        Color c1 = this.bottomTips.transform.GetComponent<Image>().color;
        Color c2 = this.bottomTips.transform.GetComponentInChildren<Text>().color;
        this.bottomTips.transform.GetComponent<Image>().color = new Color(c1.r, c1.g, c1.b, 1f);
        this.bottomTips.transform.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_10}");
        this.bottomTips.transform.GetComponentInChildren<Text>().color = new Color(c2.r, c2.g, c2.b, 1f);
    }
    /// <summary>
    /// 让底部消失
    /// </summary>
    public void HideBottomTips()
    {
        // Hiding deactivates the tip object; ShowBottomTips and PopIsOverTips reactivate it.
        this.bottomTips.SetActive(false);
    }
    /// <summary>
    /// 隐藏所有buff UI
    /// </summary>
    private void ShowHideBuffListUI()
    {
        // Each child shrinks in its own coroutine, so all of them run at the same time.
        for (int i = 0; i < this.buffListParent.childCount; i++)
        {
            GameObject buffItem = this.buffListParent.GetChild(i).gameObject;
            this.StartCoroutine(this.HideBuffListUI(buffItem.transform));
        }
    }
    /// <summary>
    /// 隐藏某个buff UI的协同
    /// </summary>
    /// <param name="tf"></param>
    /// <returns></returns>
    private IEnumerator HideBuffListUI(Transform tf)
    {
        // speed scales with Time.timeScale, so the durations below are multiples of this base
        // step: the item grows to 1.2 over 2 steps, then shrinks to 0 over 4.
        float speed = 0.0166666675f * Time.timeScale;

        tf.DOScale(1.2f,speed*2);
        yield return new WaitForSeconds(speed * 2);
        tf.DOScale(0f, speed*4);
        yield break;
    }

    /// <summary>
    /// 设置buff列表UI
    /// </summary>
    public void SetBuffListUI()
    {
        string words = string.Empty;
        int temp = 0;
        // 玩家buff集合
        Dictionary<int, PDungeonBuf> dungeonBuffInfo = GameData.GetInstance().Player.playerFight.dungeon.dungeonBufList;
        // 初始化Buff UI  激活数量
        // 初始化buff UI false
        for (int i = 0; i < this.buffListParent.childCount; i++)
        {
            // Existing entries are deactivated and destroyed (except the template) before new
            // children are added under the list parent.
            GameObject oldItem = this.buffListParent.GetChild(i).gameObject;
            // Destroy is deferred to the end of the frame, so childCount stays the same while this
            // loop runs. The template is only deactivated and is kept for cloning.
            oldItem.SetActive(false);
            if (oldItem != this.buffItemTemp)
                GameObject.Destroy(oldItem);
        }
        // 对所有的buffUI 重新激活
        // 添加buff UI
        foreach (var buff in dungeonBuffInfo.Values)
        {
            // 如果这个战斗前的初始buffId 已经被打破，  那么buff的uid 会更新 反则不变
            bool isExist = false;
            // Buffs whose bufId is queued in newDungeonBuff are skipped here, because
            // ShowNewBuffAnimation adds them afterwards with their own animation. Matching is by
            // bufId only.
            foreach (var buffInFo in BattleOriginalInfo.GetInstance().newDungeonBuff.Values)
            {
                if (buffInFo.bufId == buff.bufId)
                {
                    isExist = true;
                    break;
                }
            }
            // 如果战斗前buff 和现有buff 相同则跳过 不生成新的buff
            if (isExist)
            {
                continue;
            }
            else
            {
                GameObject go = GameObject.Instantiate(this.buffItemTemp);
                // 赋值为生成的父集
                go.transform.parent = this.buffListParent;
                // 大小不变 1
                go.transform.localScale = Vector3.one;

                go.SetActive(true);
                // Each remaining buff gets an active clone at unit scale, filled through its
                // ComDungeonBuff component.
                go.GetComponent<ComDungeonBuff>().SetDungeonBuff(buff);
            }
        }
        // 表演动画
        this.ShowNewBuffAnimation();
    }
    /// <summary>
    /// 老buff动画
    /// </summary>
    private void ShowOldBuffAnimation()
    {
        for (int i = 0; i < this.buffListParent.childCount; i++)
        {
            GameObject buffItem = this.buffListParent.GetChild(i).gameObject;
            this.StartCoroutine(this.OldBuffAnimation(buffItem.transform));
        }
    }
    /// <summary>
    /// 老buff 表演
    /// </summary>
    /// <param name="tf"></param>
    /// <returns></returns>
    private IEnumerator OldBuffAnimation(Transform tf)
    {
        // Resets to unit scale, grows to 1.3 over 4 steps, then returns to 1 over 2; every current
        // list item gets this in parallel.
        float speed = 0.0166666675f * Time.timeScale;
        tf.localScale = new Vector3(1f,1f,1f);
        tf.DOScale(1.3f, (4f) * speed);
        yield return new WaitForSeconds((4f) * speed);
        tf.DOScale(1f, (2f) * speed);
        yield break;
    }
    /// <summary>
    /// 新buff 动画
    /// </summary>
    private void ShowNewBuffAnimation()
    {
        // Each queued buff gets a fresh clone and its own animation coroutine. Clearing the queue
        // afterwards means a later SetBuffListUI shows these buffs as ordinary items.
        foreach (var buff in BattleOriginalInfo.GetInstance().newDungeonBuff.Values)
        {
            // 同时生成
            GameObject go = GameObject.Instantiate(this.buffItemTemp);
            // 赋值为生成的父集
            go.transform.parent = this.buffListParent;
            // 大小不变 1
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.GetComponent<ComDungeonBuff>().SetDungeonBuff(buff);
            this.StartCoroutine(this.NewBuffAnimation(go.transform));
        }
        // 清空buff 列表
        BattleOriginalInfo.GetInstance().newDungeonBuff.Clear();
    }
    /// <summary>
    /// 新buff的表演
    /// </summary>
    /// <param name="tf"></param>
    /// <returns></returns>
    private IEnumerator NewBuffAnimation(Transform tf)
    {
        float speed = 0.0166666675f * Time.timeScale;
        // 延迟
        yield return new WaitForSeconds((35f) * speed);
        if (tf == null)
            yield break;
        tf.gameObject.SetActive(true);
        // Pop-in: from scale 0.1 and alpha 0, the item fades in and grows to 1.4 over 7 steps,
        // shrinks to 0.6 over 4, then settles at 1 over 2. The template must carry a CanvasGroup.
        tf.localScale = new Vector3(0.1f,0.1f,0.1f);
        tf.GetComponent<CanvasGroup>().alpha = 0f;
        tf.GetComponent<CanvasGroup>().DOFade(1,(7f) * speed);
        tf.DOScale(1.4f, (7f) * speed);
        yield return new WaitForSeconds((7f) * speed);
        tf.DOScale(0.6f , (4f) * speed);
        yield return new WaitForSeconds((4f) * speed);
        tf.DOScale(1f, (2f) * speed);
        yield break;
    }

    /// <summary>
    /// 在特殊地方 透明度遮罩 bValue true 是显示false是隐藏
    /// </summary>
    /// <param name="bValue"></param>
    public void FadeMask(bool bValue)
    {
        Debug.LogError("fadadadaedadad" + bValue);
        // The mask is activated in both cases. True starts it opaque and fades it out over 0.5
        // seconds; false starts it transparent and fades it in over 1 second.
        this.maskObj.SetActive(true);
        if (bValue)
        {
            this.maskObj.GetComponent<CanvasGroup>().alpha = 1;
            this.StartCoroutine(this.ModifyMaskAlpha(0.5f, 0));
        }
        else
        {
            this.maskObj.GetComponent<CanvasGroup>().alpha = 0;
            this.StartCoroutine(this.ModifyMaskAlpha(1, 1));
        }
    }

    private IEnumerator ModifyMaskAlpha(float time, float endValue)
    {
        // Uses 30 steps per second of the requested time, one step per frame. For example, time
        // 0.5 from alpha 1 to 0 gives 15 steps of -1/15 each.
        int allClip = (int)(time * 30);
        float delta = (endValue - this.maskObj.GetComponent<CanvasGroup>().alpha) / allClip;
        while (allClip > 0)
        {
            Debug.LogError(delta);
            allClip--;
            this.maskObj.GetComponent<CanvasGroup>().alpha += delta;
            yield return 0;
        }
        // Only a fade to zero deactivates the mask, so a fade-in leaves it active.
        if (endValue == 0)
        {
            this.maskObj.SetActive(false);
        }
    }
}
