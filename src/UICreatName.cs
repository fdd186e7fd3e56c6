/*
 * View for the name-entry screen. It exposes the input text and the enter button to LogicCreatName
 * and hides a logo object on Awake. It also limits the name length as the player types and strips
 * the listed punctuation and spaces from the field every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity;
using Libra.Unity.UI;
using System;
using System.Text.RegularExpressions;

public class UICreatName : MonoBehaviour
{

    [SerializeField]
    InputField m_IFName;

    [SerializeField]
    Button m_BtnEnterGame;

    /// <summary>
    /// Adds a listener instead of replacing one, so each assignment adds another handler.
    /// </summary>
    public UnityAction onTapEnterGame
    {
        set { m_BtnEnterGame.onClick.AddListener(value); }
    }

    public string nameInputed
    {
        get { return m_IFName.text; }
    }

    void Awake()
    {
        GameObject ui = GameObject.Find("ui_logo(Clone)");
        if (ui != null)
        {
            ui.SetActive(false);
        }

        // Each character in the CJK ideograph ranges counts 2 and any other counts 1 (Length +
        // count). A new character is accepted only while the current text weighs under 10; for
        // example, 3 ideographs plus 2 letters weigh 8. Returning (char)0 rejects the character.
        m_IFName.onValidateInput = (string text, int charIndex, char addedChar) =>
        {
            int count = Regex.Matches(text, "[\u4e00-\u9fa5\uf900-\ufa2d]").Count;
            int length = count * 2 + text.Length - count;
            return length < 10 ? addedChar : (char)0;
        };
    }

    public static string RemoveSpecialCharacter(string hexData)
    {
        return Regex.Replace(hexData, @"[ \[ \] \^ \-_*×――(^)$%~!@#$…&%￥—+=<>《》\\\\()'/{}!！??？:：•`·、。，；,.;""‘’“”-]", String.Empty);
    }

    /// <summary>
    /// Runs every frame, so text that reaches the field by any route is also stripped.
    /// </summary>
    void Update()
    {
        m_IFName.text = RemoveSpecialCharacter(m_IFName.text);
    }
}
