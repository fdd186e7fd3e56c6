/*
 * Coin version of the draw-card view. On top of the base draw UI, it shows the coin counter and
 * the shop and friendship-scene buttons. Awake fills the one- and ten-draw cost labels from
 * formulas. Each frame, Update switches the one-draw button between free and paid when the next
 * free-draw time string changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIDrawCardCoin : UIDrawCardBase {
    [SerializeField]
    private GameObject m_GoCoin;
    [SerializeField]
    private Button m_BtnShop;
	[SerializeField]
	private Button m_BtnFriendshipScene;
    [SerializeField]
    private GameObject m_FreeToOneDraw;
    [SerializeField]
    private GameObject m_PayToOneDraw;
    public Text oneDrawText;
    public Text tenDrawText;
    public Text oneDrawAgainText;
    public Text tenDrawAgainText;
    public Text oneDrawFreeTimeText;

    /// <summary>
    /// Last free-time string applied; Update changes labels and buttons only when the new string
    /// differs from this one.
    /// </summary>
    string m_LastFreeTimeStr = "xxxxx";
	public UnityAction onGotoFriendshipScene
	{
		set
		{
			m_BtnFriendshipScene.onClick.AddListener(value);
		}
	}

    public UnityAction onTapShop {
        set {
            m_BtnShop.onClick.AddListener(value);
        }
    }

    public void Awake()
    {
        base.Awake();

        // Each cost comes from a formula on a ConstantData value and is written to both the
        // first-draw label and the again label.
        int oneDrawCoins = g.formula.GFormula.runIntFormula(ConstantData.Frm_OneDrawCoinNum);
        int tenDrawCoins = g.formula.GFormula.runIntFormula(ConstantData.Frm_TenDrawCoinNum);

        oneDrawText.text =  oneDrawCoins.ToString();
        oneDrawAgainText.text = oneDrawCoins.ToString();

        tenDrawText.text = tenDrawCoins.ToString();
        tenDrawAgainText.text = tenDrawCoins.ToString();
    }

    /// <summary>
    /// Each override calls the base first, then shows or hides the coin-specific parts on top of
    /// it.
    /// </summary>
    public override void EnableFirstUI()
    {
        base.EnableFirstUI();
        m_GoCoin.SetActive(true);
        m_BtnShop.gameObject.SetActive(true);
        m_BtnFriendshipScene.gameObject.SetActive(true);
    }

    public override void EnableDraw1AgainUI()
    {
        base.EnableDraw1AgainUI();
        // The again screens bring back only the coin counter, not the shop or friendship buttons.
        m_GoCoin.SetActive(true);
    }

    public override void EnableDraw10AgainUI()
    {
        base.EnableDraw10AgainUI();
        m_GoCoin.SetActive(true);
    }

    public override void DisableUI()
    {
        base.DisableUI();
        m_GoCoin.SetActive(false);
        m_BtnShop.gameObject.SetActive(false);
        m_BtnFriendshipScene.gameObject.SetActive(false);
    }

    public void Update()
    {
        string nextFreeTime = GameData.GetInstance().GetNextFreeDrawTime();
        // Comparing against the last applied string means the labels are rewritten only when the
        // time text changes, not on every frame.
        if(false == m_LastFreeTimeStr.Equals(nextFreeTime))
        {
            // An empty time string means the one draw is free: the cost shows 0 and the free
            // button replaces the paid one.
            if(nextFreeTime == string.Empty)
            {
                oneDrawFreeTimeText.text = string.Empty;
                oneDrawText.text = "0";
                m_FreeToOneDraw.gameObject.SetActive(true);
                m_PayToOneDraw.gameObject.SetActive(false);
            }
            else
            {
                // Recomputes the one-draw cost, replacing the 0 shown while free, and puts the
                // time into the localized countdown text.
                int oneDrawCost = g.formula.GFormula.runIntFormula(ConstantData.Frm_OneDrawCoinNum);
                oneDrawText.text = oneDrawCost.ToString();
                oneDrawFreeTimeText.text = LocalizationManager.GetInstance().GetString("${UI_SUM_8}", nextFreeTime);
                m_FreeToOneDraw.gameObject.SetActive(false);
                m_PayToOneDraw.gameObject.SetActive(true);
            }

            m_LastFreeTimeStr = nextFreeTime;
        }
    }
}
