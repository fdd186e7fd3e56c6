/*
 * When editing ends, the input field's text is replaced with the version returned by the game
 * data's text filter.
 */
using UnityEngine;
using UnityEngine.UI;

public class FilterInputField : MonoBehaviour
{
        [SerializeField]
        private InputField m_InputField;

        void Awake ()
        {
                m_InputField.onEndEdit.AddListener ((text) => {
                        m_InputField.text = GameData.GetInstance().FilterText(text);
                });
        }
}
