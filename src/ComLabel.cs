/*
 * Shows a text or number in one label. It tints the label with an error color when a compared
 * value is above its limit, and otherwise with the label's own starting color.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComLabel : MonoBehaviour
{
    [SerializeField]
    private Text m_TxtLabel;

    /// <summary>
    /// Red is only the default; Awake replaces it with the shared shortage color.
    /// </summary>
    private Color m_ErrorColor = Color.red;
    private Color m_NormalColor;
    private bool m_IsSetNormalColor;

    public void SetLabel(string txtStr)
    {
        CheckNormalColor();
        m_TxtLabel.text = txtStr;
        m_TxtLabel.color = m_NormalColor;
    }

    public void SetLabel(int num)
    {
        CheckNormalColor();
        m_TxtLabel.text = string.Empty + num;
        m_TxtLabel.color = m_NormalColor;
    }

    public void SetLabelCompare(int num1, int num2)
    {
        CheckNormalColor();
        m_TxtLabel.text = string.Empty + num1;
        // num1 above num2 counts as lacking: 5 against 3 is tinted, 3 against 3 is normal.
        m_TxtLabel.color = (num1 <= num2) ? m_NormalColor : m_ErrorColor;
    }

    public void SetLabelPos(float x, float y)
    {
        m_TxtLabel.rectTransform.anchoredPosition = new Vector2(x, y);
    }

    /// <summary>
    /// Caches the text's color on the first set call, before any tint is applied, so later calls
    /// can restore it.
    /// </summary>
    private void CheckNormalColor()
    {
        if (!m_IsSetNormalColor)
        {
            m_IsSetNormalColor = true;
            m_NormalColor = m_TxtLabel.color;
        }
    }

    void Awake()
    {
        m_ErrorColor = ConstantData.COLOR_NUM_LACK_C;
    }
}
