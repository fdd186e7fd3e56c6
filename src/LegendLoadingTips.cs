/*
 * Loading overlay that shows a random localized tip and a random picture. Awake hides it,
 * EnableTips fills it and shows it except in the Entry scene, and DisableTips hides it again.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using Libra.Unity;
using g.txt;
using legend.battle.logic;

public class LegendLoadingTips : BaseUGUI, ILoadingTips
{
	[SerializeField]
	Text m_TxtTipsTitle;
	[SerializeField]
	Text m_TxtTipsContent;
    [SerializeField]
    Image m_ImgTips;
    [SerializeField]
    private Button m_leftBtn;
    [SerializeField]
	private Button m_rightBtn;
	private bool b_Init = false;
	public void EnableTips()
	{
        if (b_Init == false)
        {
            b_Init = true;
        }
        string scenenName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // Returns before SetActive, so in the scene named Entry the tips stay hidden and keep
        // their old text.
        if (scenenName == "Entry")
        {
            return;
        }
        gameObject.SetActive(true);
        // Random.Range over ints excludes the upper bound, so the tip index runs from 0 to
        // GetSize() minus 1 and the picture suffix below runs from 1 to 5.
        int randomIndex = Random.Range(0, TipsReader.GetInstance().GetSize());
		TXTFactory.TXTtips tips = TipsReader.GetInstance().GetTable(randomIndex);
		m_TxtTipsTitle.text = LocalizationManager.GetInstance().GetString(tips.name);
		m_TxtTipsContent.text = LocalizationManager.GetInstance().GetString(tips.description);
        int iRandom = Random.Range(1, 6);
        PNGs.SetImage(m_ImgTips, "loading_" +iRandom);
    }
    void Start()
    {

	}

    public void DisableTips()
	{
		gameObject.SetActive(false);
	}

	public void UpdateProgress(float p)
	{
	}

	public RectTransform GetRectTransform()
	{
		return rectTransform;
	}

	void Awake()
	{
		gameObject.SetActive(false);
	}
}
