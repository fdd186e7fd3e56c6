/*
 * Shows a sequence of dialog lines one at a time with a typewriter effect. Refresh takes the lines
 * as a stack and shows the first. The next-button handler uses the shared m_DialogAnim flag: a
 * click during typing makes the typing coroutine finish the line, and a click after it advances to
 * the next line. When no lines remain, the handler raises onDialogOver instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;


namespace Drarador.Unity.UI
{
    public class UIDialogBox : MonoBehaviour
    {

        /// <summary>
        /// Defaults to an empty action, so the click handler can raise it without a null check.
        /// </summary>
        public UnityEngine.Events.UnityAction onDialogOver = () => { };


        /// <summary>
        /// 下一句
        /// </summary>
        [SerializeField]
        Button m_BntNextDialog;
        /// <summary>
        /// 角色名
        /// </summary>
        [SerializeField]
        Text m_TxtName;
        /// <summary>
        /// 对话语句
        /// </summary>
        [SerializeField]
        Text m_TxtDialog;
        /// <summary>
        /// 角色形象
        /// </summary>
        [SerializeField]
        Image m_ImgAvatar;
        /// <summary>
        /// 对话显示速度
        /// </summary>
        [SerializeField]
        [Range(0, 10)]
        float m_DialogDelay = 0.1f;

        /// <summary>
        /// 待显示对话
        /// </summary>
        Stack<DialogData.SingleDialog> m_DialogStack;
        /// <summary>
        /// 对话标记
        /// </summary>
        bool m_DialogAnim;
        /// <summary>
        /// Kept so that advancing to a new line stops the previous line's typing first.
        /// </summary>
        Coroutine m_ShowDialogRoutine;

        /// <summary>
        /// 刷对话
        /// </summary>
        public void Refresh(DialogData dialogData)
        {
            // Lines are shown in Pop order, so the top of the returned stack is shown first.
            m_DialogStack = dialogData.GetDialogs();
            _GotoNextDialog();
        }

        /// <summary>
        /// 下一个对话
        /// </summary>
        /// <returns></returns>
        bool _GotoNextDialog()
        {
            // Returns false once the stack is empty, which tells the click handler the dialog is
            // over.
            if (m_DialogStack.Count > 0)
            {
                var data = m_DialogStack.Pop();
                if (m_ShowDialogRoutine != null)
                {
                    StopCoroutine(m_ShowDialogRoutine);
                }
                m_ShowDialogRoutine = StartCoroutine(_StartToShowDialog(data.text));
                m_TxtName.text = data.name;
                // The avatar image is hidden for lines without an avatar id.
                if (string.IsNullOrEmpty(data.avatarId))
                {
                    m_ImgAvatar.gameObject.SetActive(false);
                }
                else
                {
                    m_ImgAvatar.gameObject.SetActive(true);
                    PNGs.SetImage(m_ImgAvatar, data.avatarId, true);
                    m_ImgAvatar.SetNativeSize();
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 开始显示对话
        /// </summary>
        IEnumerator _StartToShowDialog(string dialogStr)
        {
            Debug.Log("dialogStr " + dialogStr);
            m_DialogAnim = true;
            int currentLen = 0;
            int len = dialogStr.Length;
            string colorStart = "<color=#";
            string colorEnd = "</color>";
            bool colorOn = false;

            // Reveals one more character every m_DialogDelay seconds. Clearing m_DialogAnim ends
            // the loop at its next resume, so the full text appears up to one delay after the
            // click.
            while (currentLen < len && m_DialogAnim)
            {
                // A colour opening tag is skipped in one step, so tag text is never shown half
                // typed. For "<color=#ff0000>Hi</color>", currentLen jumps from 0 to 15 and the
                // next pass shows "<color=#ff0000>H</color>".
                if (currentLen + colorStart.Length < len)
                {
                    var substr = dialogStr.Substring(currentLen, colorStart.Length);
                    if (substr.Equals(colorStart))
                    {
                        colorOn = true;
                        currentLen += dialogStr.Substring(currentLen).IndexOf('>') + 1;
                    }
                    else if (currentLen + colorEnd.Length < len)
                    {
                        substr = dialogStr.Substring(currentLen, colorEnd.Length);
                        if (substr.Equals(colorEnd))
                        {
                            colorOn = false;
                            currentLen += colorEnd.Length;
                        }
                    }
                }

                // While inside a colour span, a closing tag is appended so the partial string
                // still has balanced rich-text tags.
                if (colorOn)
                {
                    m_TxtDialog.text = dialogStr.Substring(0, currentLen) + colorEnd;
                }
                else
                {
                    m_TxtDialog.text = dialogStr.Substring(0, currentLen);
                }

                currentLen++;
                yield return new WaitForSeconds(m_DialogDelay);
            }
            // Shows the whole line whether the loop finished or was cut short.
            m_TxtDialog.text = dialogStr;
            m_DialogAnim = false;
        }


        void Awake()
        {
            // A click during typing only stops the animation. Only a click after the line is
            // complete advances or ends the dialog.
            m_BntNextDialog.onClick.AddListener(() =>
            {
                if (m_DialogAnim)
                {
                    m_DialogAnim = false;
                }
                else
                {
                    if (!_GotoNextDialog())
                    {
                        onDialogOver();
                    }
                }
            });
        }

    }
}
