/*
 * Resizes an ability panel to fit a sub-ability count and, every frame, shows up or down arrows
 * for its scrollable content. SetSubAbilityCount stores the count that Update reads, so the arrows
 * stay hidden until it is called with a count above 4.
 */
using UnityEngine;
using DG.Tweening;

public class ComEquipmentAbilityEDU : MonoBehaviour
{
    [SerializeField]
    private RectTransform m_AbilityPanel;
    [SerializeField]
    private GameObject[] m_GoSubs;
    [SerializeField]
    private RectTransform m_Mask;
    [SerializeField]
    private RectTransform m_Content;
    [SerializeField]
    private GameObject m_GoUpArrow;
    [SerializeField]
    private GameObject m_GoDownArrow;

    private int m_Count;

    /// <summary>
    /// Maps the count to a panel height: 0 gives 194 with sub objects hidden, 1 gives 227, each
    /// further step up to 4 adds 19 (246, 265, 284), and 5 or more, or a negative count, gives 289
    /// with subs shown.
    /// </summary>
    public void SetSubAbilityCount(int count)
    {
        m_Count = count;
        switch (m_Count)
        {
            case 0:
                SetView(194f, false);
                break;
            case 1:
                SetView(227, true);
                break;
            case 2:
                SetView(246f, true);
                break;
            case 3:
                SetView(265f, true);
                break;
            case 4:
                SetView(284f, true);
                break;
            default:
                SetView(289f, true);
                break;
        }
    }

    /// <summary>
    /// Keeps the panel's current width and replaces only its height; every object in m_GoSubs gets
    /// the same visibility.
    /// </summary>
    private void SetView(float height , bool subVisible)
    {
        m_AbilityPanel.sizeDelta = new Vector2(m_AbilityPanel.sizeDelta.x , height);
        foreach (var goSub in m_GoSubs)
        {
            goSub.SetActive(subVisible);
        }
    }

    private void Awake()
    {
        m_GoUpArrow.SetActive(false);
        m_GoDownArrow.SetActive(false);
    }

    private void Update()
    {
        if (m_Count <= 4) 
        {
            if (m_GoUpArrow.activeSelf)
            {
                m_GoUpArrow.SetActive(false);
            }
            if (m_GoDownArrow.activeSelf)
            {
                m_GoDownArrow.SetActive(false);
            }
        }
        else
        {
            var yPosition = m_Content.anchoredPosition.y;
            var maxPosition = m_Content.rect.height;
            var maskHeight = m_Mask.rect.height;
            // The up arrow shows once the content has moved up past its start. The down arrow
            // shows while the content below the top edge is taller than the mask. For example,
            // with height 400, mask 200 and y 150, 250 > 200 shows it, while at y 200 it hides.
            // SetActive is only called when the state actually changes.
            if (yPosition > 0)
            {
                if (m_GoUpArrow.activeSelf == false)
                    m_GoUpArrow.SetActive(true);
            }
            else
            {
                if (m_GoUpArrow.activeSelf == true)
                    m_GoUpArrow.SetActive(false);
            }
            if (maxPosition - yPosition > maskHeight)
            {
                if (m_GoDownArrow.activeSelf == false)
                    m_GoDownArrow.SetActive(true);
            }
            else
            {
                if (m_GoDownArrow.activeSelf == true)
                    m_GoDownArrow.SetActive(false);
            }
        }
    }

}
