/*
 * Drives a tutorial story dialog box. SetStory loads a list of story lines, resolves the
 * protagonist's name and shows the first line. Each click on the next button advances one line,
 * and when the list runs out, or skip is pressed, Close is invoked once. UpdateNextDialog renders
 * a line by highlighting the speaking avatar and dimming the others, picking the speaker name,
 * driving black or white screen fades and starting the dialog coroutine. It then applies per-line
 * effects keyed on the line's serial number: camera shake, mask, effects, music and the skip
 * button. The index into the list, the pending fade flags and endStory are shared across lines.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using DG.Tweening;
using static g.txt.TXTFactory;
using legend.battle.logic;
using Libra.Unity.UI;
using Drarador.Unity.UI;

public class UIStoryTutorialBox : UIStoryBoxBase
{
    /// <summary>
    /// Invoked with no null check when the story ends or is skipped, so it must be assigned before
    /// the player can click.
    /// </summary>
    public UnityAction Close;

    [SerializeField]
    GameObject m_BntNextDialog;

    [SerializeField]
    Text m_TxtName;

    [SerializeField]
    GameObject m_MaskGacha;

    [SerializeField]
    FadePanel fade;

    [SerializeField]
    GameObject m_LaZhu;

    [SerializeField]
    GameObject m_LaZhu2;

    [SerializeField]
    GameObject m_ShanDian;

    /// <summary>
    /// Lines being played; index points at the next line to show and is advanced only after that
    /// line is rendered.
    /// </summary>
    private List<g.txt.TXTFactory.TXTstory> sList;
    private float startTime;
    private int index = 0;
    private int m_CurrentDialogR;
    /// <summary>
    /// Set when a line fades in with zero delay; the fade then stays until a later line with a
    /// nonzero bwover plays the matching fade-out.
    /// </summary>
    private bool isFadeInBlack = false;
    private bool isFadeInWhite = false;
    /// <summary>
    /// Keeps Close to at most one call per story even if both next and skip fire; SetStory resets
    /// it.
    /// </summary>
    private bool endStory = false;
    /// <summary>
    /// Set by SkipTutorial only when one of its tutorial branches matches, and never cleared in
    /// this class.
    /// </summary>
    public bool clickSkip = false;
    private Coroutine m_ShowDialogRoutine;

    /// <summary>
    /// Localized name of the player's starting character, passed as the second format argument to
    /// every line's text.
    /// </summary>
    string protectname = string.Empty;

    void Start()
    {
        AddBtnDelegateEvent(m_BntNextDialog.gameObject, OnUpdateNextDialog);
        AddBtnDelegateEvent(m_BtnSkip, OnSkipDialog);
        startTime = Time.time;
        m_LaZhu.SetActive(false);
        m_LaZhu2.SetActive(false);
    }

    void Update()
    {
    }

    public void SetStory(List<g.txt.TXTFactory.TXTstory> list)
    {
        // Resetting index and endStory lets the same box play a new list.
        index = 0;
        sList = list;
        endStory = false;

        if (TutorialManagerHelper.IsTutorialRunning(TutorialType.CharacterEDU1))
        {
            m_TxtDialog.lineSpacing = 1.0f;
        }
        Debug.Log("Start UIStoryTutorialBox" + sList.Count);
        // In local test mode character table row 4 is used instead of the player's initial
        // character.
        int nCharId = 4;
        if (!LocalTestApp.GetInstance().localTest)
        {
            nCharId = GameData.GetInstance().Player.initCharacterId;
        }

        var tableChar = CharacterReader.GetInstance().GetTable(nCharId);
        if (tableChar != null)
        {
            protectname = LocalizationManager.GetInstance().GetString(tableChar.name);
        }

        // With an empty list nothing is shown; the first next click then finds no line and closes
        // the box.
        if (sList.Count > 0)
        {
            UpdateNextDialog();
        }

    }

    public void OnUpdateNextDialog(GameObject _obj)
    {
        // A click while m_DialogAnim is set only clears that flag and does not advance; the
        // following click moves to the next line.
        if (this.m_DialogAnim)
        {
            this.m_DialogAnim = false;
        }
        else if (!UpdateNextDialog())
        {
            if (!endStory)
            {
                endStory = true;
                Close();
                Debug.Log("Close UIStoryTutorialBox");
            }
        }
    }

    public void OnSkipDialog(GameObject _obj)
    {
        SkipTutorial();
        if (!endStory)
        {
            endStory = true;
            Close();
            Debug.Log("Close UIStoryTutorialBox");
        }
    }

    public void SkipTutorial()
    {
        // Branches are tested in order and only the first match sets its skip flag; if none
        // matches, clickSkip is left unchanged.
        if (TutorialManagerHelper.GetCurrentTutorialType() < TutorialType.DrawCard)
        {
            LegendTutorial.SkipToDrawCard = true;
            clickSkip = true;
        }
        else if (TutorialManagerHelper.IsTutorialRunning(TutorialType.SetFormation))
        {
            LegendTutorial.SkipToFirstBattle = true;
            clickSkip = true;
        }
        else if (TutorialManagerHelper.IsTutorialRunning(TutorialType.FirstBattle))
        {
            LegendTutorial.SkipFirstBattle = true;
            clickSkip = true;
        }
        else if (TutorialManagerHelper.IsTutorialRunning(TutorialType.CharacterEDU1))
        {
            LegendTutorial.SkipToEndStory = true;
            clickSkip = true;
        }
        else if (TutorialManagerHelper.IsTutorialRunning(TutorialType.StoryTutorialEnd))
        {
            LegendTutorial.SkipEndStory = true;
            clickSkip = true;
        }
    }

    public bool UpdateNextDialog()
    {
        // index + 1 > Count means every line has been shown: with 3 lines, indices 0 to 2 render
        // and index 3 returns false.
        if (index + 1 > sList.Count)
        {
            return false;
        }
        var currentText = sList[index];

        TXTcharacter character = null;
        short characterId = 0;
        string str = LocalizationManager.GetInstance().GetString(currentText.text, GameData.GetInstance().playerName, protectname);
        DialogSetting(currentText);
        // A nonzero bwover closes any fade left open by an earlier zero-delay fade-in, before this
        // line's own fade is considered.
        if (currentText.bwover != 0)
        {
            if (isFadeInWhite)
            {
                fade.PlayFadeOutWhite();
            }
            if (isFadeInBlack)
            {
                fade.PlayFadeOut();
            }
            isFadeInWhite = false;
            isFadeInBlack = false;
        }
        // lr picks the speaker slot: 0 is left, 1 is right, any other value is middle. The
        // speaker's parent moves to last sibling so it draws on top, and the other two avatars are
        // greyed to 125/255 with their alpha kept.
        if (currentText.lr == 0)
        {
            ((Component)m_ImgAvatarLParent).transform.SetAsLastSibling();
            if (m_ImgAvatarL != null)
            {
                var color = m_ImgAvatarL.color;
                // Color channels run 0 to 1, so a speaker dimmed on an earlier line is restored
                // to white; otherwise the speaker keeps its current color.
                if (color.r < 1f)
                {
                    m_ImgAvatarL.color = new Color(1f, 1f, 1f, m_ImgAvatarL.color.a);
                }
            }
            if (m_ImgAvatarM != null)
            {
                m_ImgAvatarM.color = new Color(125f / 255f, 125f / 255f, 125f / 255f, m_ImgAvatarM.color.a);
            }
            if (m_ImgAvatarR != null)
            {
                m_ImgAvatarR.color = new Color(125f / 255f, 125f / 255f, 125f / 255f, m_ImgAvatarR.color.a);
            }

            // A role id with no character table row is kept in characterId so a name can still be
            // found by id below.
            character = CharacterReader.GetInstance().GetTable(currentText.l_role);
            if (character == null)
            {
                characterId = currentText.l_role;
            }
        }
        else if (currentText.lr == 1)
        {
            ((Component)m_ImgAvatarRParent).transform.SetAsLastSibling();
            if (m_ImgAvatarR != null)
            {
                var color = m_ImgAvatarR.color;
                if (color.r < 1f)
                {
                    m_ImgAvatarR.color = new Color(1f, 1f, 1f, m_ImgAvatarR.color.a);
                }
            }
            if (m_ImgAvatarL != null)
            {
                m_ImgAvatarL.color = new Color(125f / 255f, 125f / 255f, 125f / 255f, m_ImgAvatarL.color.a);
            }
            if (m_ImgAvatarM != null)
            {
                m_ImgAvatarM.color = new Color(125f / 255f, 125f / 255f, 125f / 255f, m_ImgAvatarM.color.a);
            }

            character = CharacterReader.GetInstance().GetTable(currentText.r_role);
            if (character == null)
            {
                characterId = currentText.r_role;
            }
        }
        else
        {
            ((Component)m_ImgAvatarMParent).transform.SetAsLastSibling();
            if (m_ImgAvatarM != null)
            {
                var color = m_ImgAvatarM.color;
                if (color.r < 1f)
                {
                    m_ImgAvatarM.color = new Color(1f, 1f, 1f, m_ImgAvatarM.color.a);
                }
            }
            if (m_ImgAvatarL != null)
            {
                m_ImgAvatarL.color = new Color(125f / 255f, 125f / 255f, 125f / 255f, m_ImgAvatarL.color.a);
            }
            if (m_ImgAvatarR != null)
            {
                m_ImgAvatarR.color = new Color(125f / 255f, 125f / 255f, 125f / 255f, m_ImgAvatarR.color.a);
            }
            character = CharacterReader.GetInstance().GetTable(currentText.m_role);
            if (character == null)
            {
                characterId = currentText.m_role;
            }
        }

        // No table row and role id 0 means no speaker, so the name is blanked.
        if (character == null && characterId == 0)
        {
            m_TxtName.text = string.Empty;
        }
        else
        {
            // When a table row was found, characterId stays 0, so this switch does nothing and the
            // row's localized name below is used.
            switch (characterId)
            {
                case 0:
                    break;
                // Ids 2000 and 2001 show the player's own name; any other id builds a key from the
                // id, so 7 gives ${TUTORIAL_CHARA_NAME_7}.
                case 2000:
                case 2001:
                    m_TxtName.text = GameData.GetInstance().playerName;
                    break;
                default:
                    m_TxtName.text = LocalizationManager.GetInstance().GetString("${TUTORIAL_CHARA_NAME_" + characterId + "}");
                    break;
            }

            if (character != null)
            {
                m_TxtName.text = LocalizationManager.GetInstance().GetString(character.name);
            }
        }

        // bwout 2 fades to white and any other nonzero value fades to black. A nonzero delay
        // schedules the fade-out after that many seconds; zero sets the matching flag so a later
        // bwover line closes it.
        if (currentText.bwout != 0)
        {
            if (currentText.bwout == 2)
            {
                fade.PlayFadeInWhite();
                if (currentText.delay != 0)
                {
                    LegendRoot.GetInstance().DoWaitForTime(Time.time, currentText.delay, delegate ()
                    {
                        // The callback runs later, so fade is checked again; a destroyed Unity
                        // object compares equal to null.
                        if (fade != null)
                        {
                            fade.PlayFadeOutWhite();
                        }
                    });
                }
                else
                {
                    isFadeInWhite = true;
                }
            }
            else
            {
                fade.PlayFadeIn();
                if (currentText.delay != 0)
                {
                    LegendRoot.GetInstance().DoWaitForTime(Time.time, currentText.delay, delegate ()
                    {
                        if (fade != null)
                        {
                            fade.PlayFadeOut();
                        }
                    });
                }
                else
                {
                    isFadeInBlack = true;
                }
            }
        }

        // Stopping the previous coroutine keeps two lines from writing into the dialog at the same
        // time.
        if (m_ShowDialogRoutine != null)
        {
            StopCoroutine(m_ShowDialogRoutine);
        }
        m_ShowDialogRoutine = StartCoroutine(StartToShowDialog(str, currentText.fadeout));
        Shake(currentText);
        SetMask(currentText);
        SetEffect(currentText);
        PlayBGM(currentText);
        SetSkip(currentText);
        // index advances only after the line is fully set up, so once the last line is shown it
        // equals Count.
        index++;
        return true;
    }

    private void PlayBGM(g.txt.TXTFactory.TXTstory currentText)
    {
        // Serial 39 stops the music, 40 and the JieDao2 start line switch to the dungeon track,
        // and 68 switches to the city track.
        if (currentText.serial == 39)
        {
            AudioManager.GetInstance().StopMusic();
        }
        if (currentText.serial == 40)
        {
            AudioManager.GetInstance().PlayMusic("Audio/BGM/Dungeon");
        }
        if (currentText.serial == LegendTutorial.Dialog_JieDao2_Start)
        {
            AudioManager.GetInstance().PlayMusic("Audio/BGM/Dungeon");
        }
        if (currentText.serial == 68)
        {
            AudioManager.GetInstance().PlayMusic("Audio/BGM/City");
        }
    }

    private void SetEffect(g.txt.TXTFactory.TXTstory currentText)
    {
        if (currentText.serial == 5)
        {
            m_LaZhu.SetActive(true);
            m_LaZhu2.SetActive(true);
        }
        // m_ShanDian is shown and then hidden by a callback scheduled 2.5 seconds later.
        if (currentText.serial == 39)
        {
            m_ShanDian.SetActive(true);
            LegendRoot.GetInstance().DoWaitForTime(Time.time, 2.5f, delegate ()
            {
                m_ShanDian.SetActive(false);
            });
        }
    }

    private void SetSkip(g.txt.TXTFactory.TXTstory currentText)
    {
        if (currentText.serial <= 114 || currentText.serial > 117 || currentText.serial == 202 || currentText.serial < 228)
        {
            m_BtnSkip.SetActive(true);
        }
    }

    void Shake(g.txt.TXTFactory.TXTstory currentText)
    {
        if (currentText.serial == 8 || currentText.serial == 17 || currentText.serial == 21 || currentText.serial == 39 || currentText.serial == 143)
        {
            CameraShakeScript.GetInstance().shakeCamera(2.0f);
        }
    }

    private void SetMask(g.txt.TXTFactory.TXTstory currentText)
    {
        // The mask is hidden first so it appears only on the listed formation and first-battle
        // lines. At Formation_Start + 1 its position is not set, so it keeps the last placement.
        m_MaskGacha.SetActive(false);

        if (currentText.serial == LegendTutorial.Dialog_Formation_Start + 1)
        {
            m_MaskGacha.SetActive(true);
        }
        if (currentText.serial == LegendTutorial.Dialog_Formation_Start + 3)
        {
            m_MaskGacha.SetActive(true);
            RectTransform rc = (RectTransform)m_MaskGacha.transform;
            rc.anchoredPosition = new Vector2(491f, 453f);
        }
        if (currentText.serial == LegendTutorial.Dialog_FirstBattle_Start || currentText.serial == LegendTutorial.Dialog_FirstBattle_Start + 1)
        {
            m_MaskGacha.SetActive(true);
            RectTransform rc = (RectTransform)m_MaskGacha.transform;
            rc.anchoredPosition = new Vector2(322f, 259f);
        }
    }
}
