/*
 * Holds the tutorial overlay's click light and tip bubble, both wired through serialized fields.
 * Awake hides the label and the light. SetLightPos moves the light and starts a coroutine that,
 * one frame later, places the tip, shows the light and turns on per-frame placement in Update.
 * RefreshPos keeps the bubble on screen by mirroring its background and shifting the label when it
 * would cross the left, right or top edge.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using System.Collections;

public class UITutorialResource : MonoBehaviour
{
    [SerializeField]
    RectTransform m_RectTransClickLight;
    [SerializeField]
    ComLabel m_TxtTips;
    [SerializeField]
    Image m_ImgTipsBG;

    /// <summary>
    /// False until the first StartToInitPos finishes, and never reset afterwards.
    /// </summary>
    bool m_InitPos;

    public void SetTips(string txt)
    {
        // Only the empty string hides the bubble; a null tip takes the other branch, and that
        // branch does not re-show the background.
        if (txt == string.Empty)
        {
            m_ImgTipsBG.gameObject.SetActive(false);
            m_TxtTips.gameObject.SetActive(false);
        }
        else
        {
            m_TxtTips.gameObject.SetActive(true);
        }
        m_TxtTips.SetLabel(txt);
    }

    public RectTransform GetRectTransClickLight()
    {
        return m_RectTransClickLight;
    }

    /// <summary>
    /// With worldPos the value is a world position; otherwise it is the offset from the light's
    /// anchors.
    /// </summary>
    public void SetLightPos(Vector2 pos, bool worldPos = false)
    {
        if (worldPos == true)
        {
            m_RectTransClickLight.position = pos;
        }
        else
        {
            m_RectTransClickLight.anchoredPosition = pos;
        }

        // Each call starts its own coroutine, so frequent calls can have several pending, each of
        // which refreshes placement and shows the light.
        StartCoroutine(StartToInitPos());
    }

    void Awake()
    {
        if (m_TxtTips != null)
        {
            m_TxtTips.gameObject.SetActive(false);
        }

        if (m_RectTransClickLight != null)
        {
            m_RectTransClickLight.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (m_InitPos)
        {
            RefreshPos();
        }
    }

    void RefreshPos()
    {
        // 限制在屏幕里
        Vector2 pos = UIRootScript.GetGameScreenPos(m_ImgTipsBG.rectTransform);

        // 在左边显示不完
        if (pos.x - m_ImgTipsBG.rectTransform.sizeDelta.x / 2.0f < 0)
        {
            // Example: a 200-wide bubble centred at x = 80 reaches 80 − 100 = −20, so this branch
            // runs.
            RectTransform rtxt = m_TxtTips.transform as RectTransform;
            // This sets the sign of x, so repeated calls from RefreshPos every frame keep the text
            // offset on the same side while the overflow lasts.
            rtxt.anchoredPosition = new Vector2(Mathf.Abs(rtxt.anchoredPosition.x), rtxt.anchoredPosition.y);
            // A negative x scale mirrors the background horizontally.
            m_ImgTipsBG.rectTransform.localScale = new Vector3(-1, 1, 1);
        }
        // 在右边显示不完
        else if (pos.x + m_ImgTipsBG.rectTransform.sizeDelta.x / 2.0f > UIRootScript.UIScreenWidth)
        {
            // Example: with a screen width of 1280 and a 200-wide bubble at x = 1220, the right
            // edge is 1320 > 1280.
            RectTransform rtxt = m_TxtTips.transform as RectTransform;
            rtxt.anchoredPosition = new Vector2(-Mathf.Abs(rtxt.anchoredPosition.x), rtxt.anchoredPosition.y);
            m_ImgTipsBG.rectTransform.localScale = new Vector3(1, 1, 1);
        }

        // Only the top edge is tested vertically, and this check is independent of the horizontal
        // ones.
        if (pos.y + m_ImgTipsBG.rectTransform.sizeDelta.y / 2.0f > UIRootScript.UIScreenHeight)
        {
            RectTransform rtxt = m_TxtTips.transform as RectTransform;
            // Overflow at the top mirrors the bubble vertically and places the text on the left and
            // below, by sign as above, then fixes the label offset at (0,-8).
            rtxt.anchoredPosition = new Vector2(-Mathf.Abs(rtxt.anchoredPosition.x), -Mathf.Abs(rtxt.anchoredPosition.y));
            // This scale replaces any horizontal mirror set just above.
            m_ImgTipsBG.rectTransform.localScale = new Vector3(1, -1, 1);
            m_TxtTips.SetLabelPos(0, -8);
        }
    }

    IEnumerator StartToInitPos()
    {
        // 等ugui
        yield return 0;

        // Placement runs before the light is activated, and setting m_InitPos afterwards makes
        // Update repeat it every frame.
        RefreshPos();
        m_RectTransClickLight.gameObject.SetActive(true);

        m_InitPos = true;
    }
}
