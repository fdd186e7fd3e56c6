/*
 * Shows a loading screen whose picture and sound change at random. Start makes a first pick and
 * wires both arrow buttons to pick again, and each pick loads the matching image and sound from
 * Resources under BeforeRes/Loading.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using Libra.Unity;
using g.txt;

public class DownLoadLoading : BaseUGUI, ILoadingTips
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
    /// <summary>
    /// Index of the image and sound on show. Because it starts at 1, the first pick in Start always
    /// lands on 2 to 5.
    /// </summary>
    protected int m_currentID=1;
    public  void EnableTips()
    {
    }
    void Start()
    {
        RandomID();
        m_leftBtn.onClick.AddListener(() => { RandomID(); });
        m_rightBtn.onClick.AddListener(() => { RandomID(); });
    }

    void RandomID()
    {
       
        // Random.Range with ints excludes its upper bound, so each draw is 1 to 5. The loop
        // retries until the value differs from the current one; for example, with 3 on show, a
        // draw of 3 loops again.
        while (true)
        {
            int randomIndex = Random.Range(1, 6);
            if (randomIndex != m_currentID)
            {
                m_currentID = randomIndex;
                break;
            }
        }
        PNGs.SetImageByResourceLoad(m_ImgTips, "BeforeRes/Loading/loading_" + m_currentID);
        AudioManager.GetInstance().StopSound();
        AudioManager.GetInstance().PlaySoundFromResourcesLoad("BeforeRes/Loading/" + m_currentID);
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
    }
}
