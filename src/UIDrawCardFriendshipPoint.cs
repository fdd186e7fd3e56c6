/*
 * Friendship-point version of the draw-card view. Awake fills the one- and ten-draw labels from
 * the friendship formulas. The overrides add the friendship counter and the coin-scene button on
 * top of the base UI states.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIDrawCardFriendshipPoint : UIDrawCardBase {
    [SerializeField]
    private GameObject m_GoFP;
    [SerializeField]
	private Button m_BtnCoinScene;
    public Text oneDrawText;
    public Text tenDrawText;
    public Text oneDrawAgainText;
    public Text tenDrawAgainText;

	public UnityAction onGotoCoinScene
	{
		set
		{
			// AddListener stacks handlers, so each assignment adds another one.
			m_BtnCoinScene.onClick.AddListener(value);
		}
	}

    public void Awake()
    {
        base.Awake();

        int oneDrawFriendNum = g.formula.GFormula.runIntFormula(ConstantData.Frm_OneDrawFriendNum);
        int tenDrawFriendNum = g.formula.GFormula.runIntFormula(ConstantData.Frm_TenDrawFriendNum);

        oneDrawText.text = oneDrawFriendNum.ToString();
        oneDrawAgainText.text = oneDrawFriendNum.ToString();
        tenDrawText.text = tenDrawFriendNum.ToString();
        tenDrawAgainText.text = tenDrawFriendNum.ToString();
    }

    public override void EnableFirstUI()
    {
		// Clears the base's coinDraw flag before the base sets up the first UI.
		coinDraw = false;
        base.EnableFirstUI();
        m_GoFP.SetActive(true);
        m_BtnCoinScene.gameObject.SetActive(true);
    }

    public override void EnableDraw1AgainUI()
    {
        base.EnableDraw1AgainUI();
        m_GoFP.SetActive(true);
    }

    public override void EnableDraw10AgainUI()
    {
        base.EnableDraw10AgainUI();
        m_GoFP.SetActive(true);
    }

    public override void DisableUI()
    {
        base.DisableUI();
        m_GoFP.SetActive(false);
        m_BtnCoinScene.gameObject.SetActive(false);
    }
}
