/*
 * Base for story dialog menus. DialogSetting applies one story line: it plays the line's voice and
 * sound effect and updates three avatar slots, left, middle and right. StartToShowDialog then
 * types the line's text into m_TxtDialog step by step. In each slot a nonzero role id swaps in a
 * prefab from StoryCharacter2D named by that id, and a zero id fades out or destroys the current
 * avatar. The avatar fields persist between lines. m_DialogAnim is the shared flag that keeps the
 * typewriter running.
 */
using DG.Tweening;
using g.txt;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIStoryBoxBase : UIMenuBase
{
    /// <summary>
    /// The current avatar per slot; it is removed with DestroyImmediate, and Unity's overloaded
    /// null check then treats the destroyed Image as null, so the later != null tests skip it.
    /// </summary>
    protected Image m_ImgAvatarL, m_ImgAvatarM, m_ImgAvatarR;
    [SerializeField]
    protected Transform m_ImgAvatarLParent, m_ImgAvatarMParent, m_ImgAvatarRParent;
    [SerializeField]
    protected Text m_TxtDialog;
    /// <summary>
    /// Set while StartToShowDialog is typing; setting it false from elsewhere stops the loop, and
    /// the coroutine then shows the whole line at once.
    /// </summary>
    protected bool m_DialogAnim = false;

    [SerializeField]
    protected GameObject m_BtnSkip;

    /// <summary>
    /// Seconds per typing step; at 0.1 a 20-character line without colour tags takes about 2
    /// seconds.
    /// </summary>
    [SerializeField, Range(0f, 10f)]
    private float m_DialogDelay = 0.1f;

    /// <summary>
    /// 对话框显示方法
    /// </summary>
    protected void DialogSetting(TXTFactory.TXTstory currentText)
    {
        //语音
        if (currentText.npc_voice != string.Empty)
        {
            CastManager.GetInstance().PlayStoryCast(currentText.npc_voice);
        }

        //音效
        if (currentText.sound_effect != string.Empty)
        {
            AudioManager.GetInstance().PlaySound("Audio/" + currentText.sound_effect);
        }


        // Left slot: PrefabExist is checked before the old avatar is destroyed, so an id with no
        // prefab keeps the previous avatar on screen. The right slot does the same; the middle
        // slot skips the check.
        if (currentText.l_role != 0)
        {
            Debug.Log("currentText.l_role" + currentText.l_role);
            if (Util3D.PrefabExist("StoryCharacter2D/" + currentText.l_role, string.Empty))
            {
                if (m_ImgAvatarL != null)
                {
                    DestroyImmediate(m_ImgAvatarL.gameObject);
                }
                GameObject go = Util3D.CreatePrefabGameObject("StoryCharacter2D/" + currentText.l_role, string.Empty);
                if (go != null)
                {
                    m_ImgAvatarL = go.GetComponent<Image>();
                }
                if (m_ImgAvatarL != null)
                {
                    #region 保存原来的坐
                    // SetParent keeps the world position by default, which would rewrite the local
                    // values. Saving them first and restoring them afterwards puts the avatar at
                    // the prefab's own offset, scale and rotation under the slot parent, with
                    // localPosition reused as anchoredPosition.
                    Vector3 poba = m_ImgAvatarL.transform.localPosition;
                    Vector3 scba = m_ImgAvatarL.transform.localScale;
                    Quaternion roba = m_ImgAvatarL.transform.localRotation;
                    #endregion

                    m_ImgAvatarL.transform.SetParent(m_ImgAvatarLParent);

                    #region 重新设置坐标
                    m_ImgAvatarL.rectTransform.anchoredPosition = poba;
                    m_ImgAvatarL.transform.localScale = scba;
                    m_ImgAvatarL.transform.localRotation = roba;
                    #endregion

                }
            }
            // fadein lists slot letters, e.g. "lr" fades left and right in. Alpha is set to 0
            // first so DOFade runs from 0 to 1 over 0.4 seconds; if the prefab was missing, the
            // kept old avatar fades in again.
            if (currentText.fadein.Contains("l") && m_ImgAvatarL != null)
            {
                m_ImgAvatarL.color = new Color(m_ImgAvatarL.color.r, m_ImgAvatarL.color.g, m_ImgAvatarL.color.b, 0f);
                m_ImgAvatarL.DOFade(1f, 0.4f);
            }

        }
        else
        {
            if (currentText.fadeout.Contains("l") && m_ImgAvatarL != null)
            {

                // On fadeout the avatar stays alive at alpha 0 and is destroyed only when a later
                // line replaces or clears it without fading; the fade runs only when
                // m_ImgAvatarL exists.
                m_ImgAvatarL.DOFade(0f, 0.4f);
            }
            else
            {
                // With no fadeout letter for this slot, a zero role id removes the avatar at once.
                if (m_ImgAvatarL != null)
                {
                    DestroyImmediate(m_ImgAvatarL.gameObject);
                }
            }
        }

        // Middle slot: the old avatar is destroyed before creation is tried, so if the prefab
        // cannot be created the slot ends up empty.
        if (currentText.m_role != 0)
        {
            if (m_ImgAvatarM != null)
            {
                DestroyImmediate(m_ImgAvatarM.gameObject);
            }
            GameObject go = Util3D.CreatePrefabGameObject("StoryCharacter2D/" + currentText.m_role, string.Empty);
            if (go != null)
            {
                m_ImgAvatarM = go.GetComponent<Image>();
            }
            if (m_ImgAvatarM != null)
            {
                #region 保存原来的坐
                Vector3 poba = m_ImgAvatarM.transform.localPosition;
                Vector3 scba = m_ImgAvatarM.transform.localScale;
                Quaternion roba = m_ImgAvatarM.transform.localRotation;
                #endregion

                m_ImgAvatarM.transform.SetParent(m_ImgAvatarMParent);

                #region 重新设置坐标
                m_ImgAvatarM.rectTransform.anchoredPosition = poba;
                m_ImgAvatarM.transform.localScale = scba;
                m_ImgAvatarM.transform.localRotation = roba;
                #endregion

                // face mirrors the middle avatar by rotating it 180 degrees around Y; this runs
                // after the restore, so it overrides the prefab's own rotation.
                if (currentText.face)
                {
                    m_ImgAvatarM.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                }
            }

            if (currentText.fadein.Contains("m") && m_ImgAvatarM != null)
            {
                m_ImgAvatarM.color = new Color(m_ImgAvatarM.color.r, m_ImgAvatarM.color.g, m_ImgAvatarM.color.b, 0f);
                m_ImgAvatarM.DOFade(1f, 0.4f);
            }

        }
        else
        {
            if (currentText.fadeout.Contains("m") && m_ImgAvatarM != null)
            {

                m_ImgAvatarM.DOFade(0f, 0.4f);
            }
            else
            {
                if (m_ImgAvatarM != null)
                {
                    DestroyImmediate(m_ImgAvatarM.gameObject);
                }
            }
        }
        if (currentText.r_role != 0)
        {
            Debug.Log("currentText.r_role" + currentText.r_role);
            if (Util3D.PrefabExist("StoryCharacter2D/" + currentText.r_role, string.Empty))
            {
                if (m_ImgAvatarR != null)
                {
                    DestroyImmediate(m_ImgAvatarR.gameObject);
                }
                GameObject go = Util3D.CreatePrefabGameObject("StoryCharacter2D/" + currentText.r_role, string.Empty);
                if (go != null)
                {
                    m_ImgAvatarR = go.GetComponent<Image>();
                }
                if (m_ImgAvatarR != null)
                {
                    #region 保存原来的坐
                    Vector3 poba = m_ImgAvatarR.transform.localPosition;
                    Vector3 scba = m_ImgAvatarR.transform.localScale;
                    Quaternion roba = m_ImgAvatarR.transform.localRotation;
                    #endregion

                    m_ImgAvatarR.transform.SetParent(m_ImgAvatarRParent);

                    #region 重新设置坐标
                    m_ImgAvatarR.rectTransform.anchoredPosition = poba;
                    m_ImgAvatarR.transform.localScale = scba;
                    m_ImgAvatarR.transform.localRotation = roba;
                    #endregion

                }
            }
            if (currentText.fadein.Contains("r") && m_ImgAvatarR != null)
            {
                m_ImgAvatarR.color = new Color(m_ImgAvatarR.color.r, m_ImgAvatarR.color.g, m_ImgAvatarR.color.b, 0f);
                m_ImgAvatarR.DOFade(1f, 0.4f);
            }

        }
        else
        {
            if (currentText.fadeout.Contains("r") && m_ImgAvatarR != null)
            {

                m_ImgAvatarR.DOFade(0f, 0.4f);
            }
            else
            {
                if (m_ImgAvatarR != null)
                {
                    DestroyImmediate(m_ImgAvatarR.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Typewriter coroutine. currentLen is the length of the visible prefix, and it grows by one
    /// character per step of m_DialogDelay seconds. Colour tags are skipped whole so rich text
    /// never shows a half tag.
    /// </summary>
    protected IEnumerator StartToShowDialog(string dialogStr, string fadeOut)
    {
        Debug.Log("dialogStr "+ dialogStr);
        m_DialogAnim = true;
        int currentLen = 0;
        int len = dialogStr.Length;
        string colorStart = "<color=#";
        string colorEnd = "</color>";
        bool colorOn = false;

        while (currentLen < len && m_DialogAnim)
        {
            // Example "A<color=#f00>B</color>": the first step shows "", and the next jumps past
            // '>' to 13 and shows "A<color=#f00></color>". The step after that sees "</color>" at
            // 14, jumps to 22 and shows the whole string.
            if (currentLen + colorStart.Length < len && dialogStr.Substring(currentLen, colorStart.Length).Equals(colorStart))
            {
                colorOn = true;
                currentLen = currentLen + dialogStr.Substring(currentLen).IndexOf('>') + 1;
            }
            else if (currentLen + colorEnd.Length <= len && dialogStr.Substring(currentLen, colorEnd.Length).Equals(colorEnd))
            {
                colorOn = false;
                currentLen = currentLen + colorEnd.Length;
            }

            if (colorOn)
            {
                // While inside a colour run, a closing tag is appended so the partial text stays
                // balanced and renders in colour.
                m_TxtDialog.text = dialogStr.Substring(0, currentLen) + colorEnd;
            }
            else
            {
                m_TxtDialog.text = dialogStr.Substring(0, currentLen);
            }

            currentLen++;
            yield return new WaitForSeconds(m_DialogDelay);
        }

        // Setting the full string covers both normal completion and an early stop through
        // m_DialogAnim.
        m_TxtDialog.text = dialogStr;
        m_DialogAnim = false;
    }
}
