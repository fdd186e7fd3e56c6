/*
 * Each time this component is enabled, the assigned Text's color is set to the configured color,
 * which defaults to black.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeColorOnEnableScript : MonoBehaviour {

    [SerializeField]
    private Text m_TargetText;

    [SerializeField]
    private Color m_TargetColor = Color.black;

    public void OnEnable()
    {
        m_TargetText.color = m_TargetColor;
    }
}
