/*
 * Writes a stored string into a target Text whenever the Toggle on this object turns on; turning
 * it off leaves the text as is.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Drarador.Unity.UI
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Toggle))]
    public class ToggleOnText : MonoBehaviour
    {
        [SerializeField]
        private Text m_TargetText;

        [SerializeField]
        private string m_TextWhenToggleOn;

        private Toggle m_Toggle;

        [SerializeField]
        private bool m_UseChildText = true;

        void Awake()
        {
            m_Toggle = GetComponent<Toggle>();
            m_Toggle.onValueChanged.AddListener(OnToggle);

            // With m_UseChildText, the first Text found on this object or its children replaces
            // the serialized string at Awake.
            if(m_UseChildText)
            {
                Text childText = GetComponentInChildren<Text>();

                if(childText != null)
                {
                    m_TextWhenToggleOn = childText.text;
                }
            }
        }

        void OnToggle(bool isOn)
        {
            if(isOn)
            {
                m_TargetText.text = m_TextWhenToggleOn;
            }
        }
    }
}
