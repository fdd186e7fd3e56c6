/*
 * Plays the result sequence for a batch of sweep runs. Each run is appended as an entry and
 * scrolled into view, followed by a summary, a finish panel for two seconds, and finally the OK
 * button. Awake hides the summary, OK button and finish panel. Refresh starts a coroutine that
 * consumes the given list front to back, which empties the caller's list, and calls onRefreshOk at
 * the very end. Start swaps the title image for every language except Chinese.
 */
using System.Collections;
using System.Collections.Generic;
using legend.battle.logic;
using Libra;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;
using Libra.Unity;

public class UISweep : MonoBehaviour
{
    [SerializeField]
    private Button m_BtnOk;

    [SerializeField]
    private ComIconLayoutGroup m_SweepItemLayout;
    [SerializeField]
    private RectTransform m_SweepItemContent;

    [SerializeField]
    private ComSweepResult m_ComSweepResult;

    [SerializeField]
    private GameObject m_PnlFinish;

    [SerializeField]
    private Image titleImg;

    public UnityAction onTapOk
    {
        set
        {
            m_BtnOk.onClick.AddListener(value);
        }
    }

    private void Start()
    {
        if (titleImg != null)
        {
            var newLanguage = LocalizationManager.GetInstance().currentLanguage;
            // Only "Chinese" keeps the prefab's title image. Any other language loads a different
            // image and resizes it to native size.
            switch (newLanguage)
            {
                case "Chinese":
                    break;
                default:
                    {
                        PNGs.SetImage(titleImg, "tnt_end_jp", true);
                        titleImg.SetNativeSize();
                        break;
                    }
            }
        }
    }

    public void Refresh(List<SweepInfo> infoList, int levelID, UnityAction onRefreshOk)
    {
        StartCoroutine(StartToRefresh(infoList, levelID, onRefreshOk));
    }

    private IEnumerator StartToRefresh(List<SweepInfo> infoList, int levelId, UnityAction onRefreshOk)
    {
        //初始刷新
        int startLv = infoList[0].prevLv;
        //直接减能量
        int startEnergy = infoList[0].prevEnergy - infoList.Count * LevelReader.GetInstance().GetTable(levelId).cost;
        Debug.LogError("start e"+startEnergy);
        // Start values come from the first run and end values from the last, so the list must be
        // non-empty. They are read before the loop empties it. The start energy above is the first
        // prevEnergy minus the whole batch cost: for example, 100 − 10 × 6 = 40.
        var startCharacterList = infoList[0].prevCharacters;
        int lastLv = infoList[infoList.Count - 1].nextLv;
        int lastEnergy = infoList[infoList.Count - 1].nextEnergy;
        var lastCharacterList = infoList[infoList.Count - 1].nextCharacters;

        // The viewport height, used to work out how far the content must scroll to show its
        // bottom.
        float height = m_SweepItemLayout.rectTransform.sizeDelta.y;
        int round = 1;
        while (infoList.Count > 0)
        {
            var sweepInfo = infoList[0];
            // Removes the run from the caller's own list.
            infoList.RemoveAt(0);
            var sweepItem = m_SweepItemLayout.CreateItem().GetComponent<ComSweepItem>();
            sweepItem.Refresh(round, sweepInfo);
            round++;
            // Waits one frame so the layout updates the content size before it is measured.
            yield return 0;
            // Scroll target is content height minus viewport height, clamped at 0. Content 900
            // with a 600 viewport scrolls to 300; content 500 stays at 0.
            float targetContentY = m_SweepItemContent.sizeDelta.y - height >= 0 ? m_SweepItemContent.sizeDelta.y - height : 0;
            float deltaY = targetContentY - m_SweepItemContent.anchoredPosition.y;
            // Eases toward the target by deltaY × frame time × 6, capped at the remaining
            // distance. At 60 fps that is a tenth of deltaY per frame. The loop stops within 1
            // unit, and the next line snaps to the exact target.
            while (targetContentY - m_SweepItemContent.anchoredPosition.y > 1)
            {
                float step = Mathf.Min(deltaY * Time.deltaTime * 6, targetContentY - m_SweepItemContent.anchoredPosition.y);
                m_SweepItemContent.anchoredPosition += new Vector2(0, step);
                yield return 0;
            }
            m_SweepItemContent.anchoredPosition = new Vector2(m_SweepItemContent.anchoredPosition.x, targetContentY);
            AudioManager.GetInstance().PlaySound("Audio/UISFX/ME13");
            // A short pause after each entry's sound before the next entry appears.
            yield return new WaitForSeconds(0.3f);
        }
        m_ComSweepResult.gameObject.SetActive(true);
        m_ComSweepResult.Refresh(startLv, lastLv, startEnergy, lastEnergy, startCharacterList, lastCharacterList);
        // One frame lets the summary's size settle before the final scroll is measured.
        yield return 0;
        //最终滚动
        float lastDeltaY = m_SweepItemContent.sizeDelta.y >= height ? ((RectTransform)m_ComSweepResult.transform).sizeDelta.y : 0;
        float lastContentY = m_SweepItemContent.anchoredPosition.y + lastDeltaY;
        float time = Time.time;
        while (lastContentY - m_SweepItemContent.anchoredPosition.y > 1)
        {
            float step = Mathf.Min(lastDeltaY * Time.deltaTime * 6, lastContentY - m_SweepItemContent.anchoredPosition.y);
            m_SweepItemContent.anchoredPosition += new Vector2(0, step);
            // The final scroll stops after 0.2 s even if the target is not reached. No snap
            // follows, unlike the per-entry scroll.
            if(Time.time - time > 0.2f)
            {
                break;
            }
            yield return 0;
        }
        m_PnlFinish.SetActive(true);
        yield return new WaitForSeconds(2f);
        m_PnlFinish.SetActive(false);
        m_BtnOk.gameObject.SetActive(true);
        if (onRefreshOk != null)
        {
            onRefreshOk();
        }
    }

    /// <summary>
    /// Everything revealed at the end of the sequence starts hidden.
    /// </summary>
    private void Awake()
    {
        m_ComSweepResult.gameObject.SetActive(false);
        m_BtnOk.gameObject.SetActive(false);
        m_PnlFinish.SetActive(false);
    }
}
