/*
 * Makes a Text's color swing back and forth between startColor and endColor, with each sweep
 * interpolating linearly over duration seconds.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class SplashTextScript : MonoBehaviour {

    private Color m_CurrentColor;
    private Color m_TargetColor;
    public Color startColor = Color.white;
    public Color endColor = Color.black;
    public float duration = 1;

    private Text m_Text;
    private float m_StartTime;

    void Start() {
        this.m_Text = base.gameObject.GetComponent<Text>();
        this.m_Text.color = startColor;
        m_CurrentColor = startColor;
        m_TargetColor = endColor;
        m_StartTime = Time.time;
    }

    void Update() {
        // 颜色更改
        float testProgress = Mathf.Min(1, (Time.time - m_StartTime) / duration);
        Color testColor = (m_TargetColor - m_CurrentColor) * testProgress;
        m_Text.color = testColor + m_CurrentColor;

        // 当颜色完成更改时，交换颜色
        if (testProgress >= 1) {
            Color tmpColor = m_CurrentColor;
            m_CurrentColor = m_TargetColor;
            m_TargetColor = tmpColor;
            m_StartTime = Time.time;
        }
    }

}
