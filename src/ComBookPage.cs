/*
 * Shows a paged book of character icons beside a detail panel for the selected character. Refresh
 * splits the list into pages. A horizontal drag past 120 units turns one page, but only while the
 * turn animator rests in its Normal state. SetPage fills either the previous-page or the next-page
 * columns. Only the next-page columns get a single-select handler; a selection stores the
 * character in charData and fills the name, stats, skills, avatar and the 2D or 3D model. Awake
 * wires the style/ability toggles, the 2D/3D switch and the voice button, all of which read
 * charData.
 */
using static g.txt.TXTFactory;
using legend.battle.logic;
using Libra.Unity.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ComBookPage : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    [SerializeField]
    private Animator m_TurnPageAnimator;

    [SerializeField]
    private ComIconLayoutGroup[] m_PrevPageCols;

    [SerializeField]
    private ComIconLayoutGroup[] m_NextPageCols;

    [SerializeField]
    private ComCharacter3D m_ComCharacter3D;

    [SerializeField]
    private Text m_TxtCharName;

    [SerializeField]
    private Text m_TxtCharComment;

    [SerializeField]
    private ComStar m_ComStar;

    [SerializeField]
    private RawImage m_Character3DImage;

    [SerializeField]
    private Toggle m_TglStyle;

    [SerializeField]
    private Toggle m_TglAbility;

    [SerializeField]
    private GameObject m_PanelStyle;

    [SerializeField]
    private GameObject m_PanelAbility;

    [SerializeField]
    private ComIcon m_IconCharAvatar;

    [SerializeField]
    private ComLabel m_ComRace;

    [SerializeField]
    private Image m_ImgRace;

    [SerializeField]
    private ComLabel m_ComAtkType;

    [SerializeField]
    private Image m_ImgAtkType;

    [SerializeField]
    private Text m_TxtCharLv;

    [SerializeField]
    private Text m_TxtCharMaxLv;

    [SerializeField]
    private ComAbility m_AbilityHp;

    [SerializeField]
    private ComAbility m_AbilityMp;

    [SerializeField]
    private ComAbility m_AbilityStr;

    [SerializeField]
    private ComAbility m_AbilityDef;

    [SerializeField]
    private ComAbility m_AbilityInt;

    [SerializeField]
    private ComAbility m_AbilityRes;

    [SerializeField]
    private ComAbility m_AbilitySpd;

    [SerializeField]
    private ComSkillLayout m_ActiveSkillLayout;

    [SerializeField]
    private ComSkillLayout m_PassiveSkillLayout;

    [SerializeField]
    private GameObject m_2DSprite;

    [SerializeField]
    private GameObject m_LockSprite;

    [SerializeField]
    private Button m_Btn2D;

    [SerializeField]
    private Button m_Btn3D;

    [SerializeField]
    private LegendButton m_BtnVoice;

    /// <summary>
    /// Number of icon rows per column; a page holds column count times this many characters, so 2
    /// columns give 20 per page.
    /// </summary>
    [SerializeField]
    private int m_IconMaxRow = 10;

    /// <summary>
    /// Horizontal pointer travel summed since the drag began; positive means the pointer moved
    /// right.
    /// </summary>
    private float m_DragDistance;

    /// <summary>
    /// Zero-based index of the page shown on the next-page columns.
    /// </summary>
    private int m_PageIndex;

    /// <summary>
    /// Page count, used as an exclusive upper bound for m_PageIndex; it is zero when the list is
    /// empty.
    /// </summary>
    private int m_MaxPageIndex;

    /// <summary>
    /// Set when a page-up turn starts, so LateUpdate refills the next-page columns once the
    /// animation is back in Normal.
    /// </summary>
    private bool m_IsPageUp;

    private List<CharacterData> m_CharacterList = new List<CharacterData>();

    /// <summary>
    /// Character last chosen by the selection handler; the 2D/3D switch and the voice button use
    /// it.
    /// </summary>
    private CharacterData charData;

    /// <summary>
    /// Layout update handler that adds a Mask sub-view to icons of characters whose isManualActive
    /// is false and removes it from the rest, so each icon's mask follows its current data.
    /// </summary>
    private class MaskUpdate : ComIconLayoutGroup.IUpdateHandler
    {
        public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
        {
            foreach (KeyValuePair<IconView, ComIcon> item in dic)
            {
                // Icons in these layouts are created from CharacterData lists in SetPage, which is
                // what makes this cast hold.
                CharacterData characterData = (CharacterData)item.Key.obj;
                ComIcon value = item.Value;
                if (!characterData.isManualActive)
                {
                    value.AddSubView("Mask", new LegendSubMaskIcon());
                }
                else
                {
                    value.RemoveSubView("Mask");
                }
            }
        }

        public void Init()
        {
        }
    }

    public void Refresh(List<CharacterData> characterList)
    {
        m_CharacterList = characterList;
        m_PageIndex = 0;
        // Page size comes from the next-page column count; for example, 25 characters with 2
        // columns and 10 rows give ceil(25 / 20) = 2 pages.
        m_MaxPageIndex = Mathf.CeilToInt((float)m_CharacterList.Count / (float)(m_NextPageCols.Length * m_IconMaxRow));
        // Fills the visible columns, which also picks a default selection.
        SetNextPage(m_PageIndex);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_DragDistance = 0f;
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_DragDistance += eventData.delta.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Drags are ignored while layer 0 of the animator is mid-turn, so page changes can't
        // stack.
        if (m_TurnPageAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal"))
        {
            // Dragging right by more than 120 goes back a page; the earlier page goes into the
            // previous-page columns, which the PageUp animation brings into view.
            if (m_DragDistance > 120f && m_PageIndex - 1 >= 0)
            {
                m_PageIndex--;
                SetPrevPage(m_PageIndex);
                m_TurnPageAnimator.SetTrigger("PageUp");
                m_IsPageUp = true;
            }
            else if (m_DragDistance < -120f && m_PageIndex + 1 < m_MaxPageIndex)
            {
                SetPrevPage(m_PageIndex);
                m_PageIndex++;
                SetNextPage(m_PageIndex);
                m_TurnPageAnimator.SetTrigger("PageDown");
            }
        }
    }

    private void LateUpdate()
    {
        // After a page-up animation ends, the next-page columns are rebuilt with the now-current
        // page, which re-runs the default selection.
        if (m_IsPageUp && m_TurnPageAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal"))
        {
            m_IsPageUp = false;
            SetNextPage(m_PageIndex);
        }
    }

    /// <summary>
    /// Fills the previous-page columns, without a selection handler, with the page at m_PageIndex.
    /// </summary>
    private void SetPrevPage(int pageIndex)
    {
        SetPage(m_PageIndex, m_PrevPageCols);
    }

    /// <summary>
    /// Fills the next-page columns with the page at m_PageIndex and attaches the selection handler.
    /// </summary>
    private void SetNextPage(int pageIndex)
    {
        SetPage(m_PageIndex, m_NextPageCols, true);
    }

    private void SetPage(int pageIndex, ComIconLayoutGroup[] cols, bool enableSelect = false)
    {
        int pageSize = cols.Length * m_IconMaxRow;
        int startIndex = pageIndex * pageSize;
        // Clamped to the list size, so the last page may be partial; a start past the end leaves
        // every column empty.
        int endIndex = ((startIndex + pageSize > m_CharacterList.Count) ? m_CharacterList.Count : (startIndex + pageSize));
        List<CharacterData>[] columnData = new List<CharacterData>[cols.Length];
        for (int i = 0; i < cols.Length; i++)
        {
            columnData[i] = new List<CharacterData>();
        }
        // Characters are dealt round-robin across columns; with 3 columns, items 0 to 6 go 0,3,6 /
        // 1,4 / 2,5, so the grid reads row by row.
        int column = 0;
        for (int j = startIndex; j < endIndex; j++)
        {
            columnData[column].Add(m_CharacterList[j]);
            column = (column + 1) % cols.Length;
        }
        ComSingleSelect comSingleSelect = null;
        if (enableSelect)
        {
            // ClearIcons runs on the selector before any column registers its new icons.
            comSingleSelect = ComSelect.Build<ComSingleSelect>(base.gameObject);
            comSingleSelect.enableAdd = true;
            comSingleSelect.ClearIcons();
            // Stores the chosen character, rebuilds the 2D/3D view and fills every detail field;
            // it returns true for each selection.
            comSingleSelect.onSelect = delegate(IconView iconView)
            {
                charData = (CharacterData)iconView.obj;
                SetCharacter2D3D();
                m_TxtCharName.text = charData.name;
                m_TxtCharComment.text = charData.comment;
                m_ComStar.Set(charData.rare);
                // The lock sprite shows for characters that are not manually active, the same rule
                // MaskUpdate uses for icon masks.
                m_LockSprite.SetActive(!charData.isManualActive);
                LegendCharIcon item = (LegendCharIcon)LegendCharIcon.Create(charData);
                item.enableLongTouchForDetail = false;
                m_IconCharAvatar.SetupIcon(item);
                m_ComRace.SetLabel(charData.raceTxt);
                PNGs.SetImage(m_ImgRace, charData.raceSpriteName);
                m_ComAtkType.SetLabel(charData.atkTypeTxt);
                PNGs.SetImage(m_ImgAtkType, charData.atkTypeSpriteName);
                m_TxtCharLv.text = string.Concat(string.Empty, charData.lv);
                m_AbilityHp.Set(charData.abilityHp);
                m_AbilityMp.Set(charData.abilityMp);
                m_AbilityStr.Set(charData.abilityStr);
                m_AbilityDef.Set(charData.abilityDef);
                m_AbilityInt.Set(charData.abilityInt);
                m_AbilityRes.Set(charData.abilityRes);
                m_AbilitySpd.Set(charData.abilitySpd);
                m_ActiveSkillLayout.SetActiveSkill(charData);
                m_PassiveSkillLayout.SetPassiveSkill(charData);
                // The voice button is greyed when the voice table returns null for this character
                // id and the value 9.
                TXTvoice voice = SkillVoiceReader.GetInstance().GetTable(charData.characterId, 9);
                if (voice == null)
                {
                    m_BtnVoice.SetGrey();
                }
                else
                {
                    m_BtnVoice.SetNormal();
                }
                return true;
            };
        }
        for (int k = 0; k < columnData.Length; k++)
        {
            // The previous-page columns receive a null handler, because comSingleSelect is built
            // only for the next page.
            cols[k].SetSelectHandler(comSingleSelect);
            List<IconView> list = LegendCharIcon.Create(columnData[k]);
            // Long touch for details is turned off on every grid icon, as on the avatar icon.
            foreach (LegendCharIcon item2 in list)
            {
                item2.enableLongTouchForDetail = false;
            }
            cols[k].SetIconData(list);
            cols[k].SetUpdateHandler(new MaskUpdate());
            cols[k].Build(true, false);
        }
        if (comSingleSelect != null)
        {
            // Called only after every column has been built with its icons.
            comSingleSelect.SetDefaultSelect();
        }
    }

    /// <summary>
    /// Waits one frame, then sizes the raw image to its texture.
    /// </summary>
    private IEnumerator Character3DImageSetNativeSize()
    {
        yield return 0;
        m_Character3DImage.SetNativeSize();
    }

    private void Awake()
    {
        // The two toggles drive the same pair of panels in opposite senses, so one panel shows at
        // a time.
        m_TglStyle.onValueChanged.AddListener(delegate(bool isOn)
        {
            m_PanelStyle.SetActive(isOn);
            m_PanelAbility.SetActive(!isOn);
        });
        m_TglAbility.onValueChanged.AddListener(delegate(bool isOn)
        {
            m_PanelStyle.SetActive(!isOn);
            m_PanelAbility.SetActive(isOn);
        });
        // Starts on the style panel.
        m_TglStyle.isOn = true;
        // The 2D and 3D buttons swap which of them is visible and which view is active, then
        // rebuild the character view for charData.
        m_Btn2D.onClick.AddListener(delegate
        {
            m_Btn3D.gameObject.SetActive(true);
            m_Btn2D.gameObject.SetActive(false);
            m_ComCharacter3D.transform.parent.gameObject.SetActive(false);
            m_2DSprite.SetActive(true);
            SetCharacter2D3D();
        });
        m_Btn3D.onClick.AddListener(delegate
        {
            m_Btn3D.gameObject.SetActive(false);
            m_Btn2D.gameObject.SetActive(true);
            m_ComCharacter3D.transform.parent.gameObject.SetActive(true);
            m_2DSprite.SetActive(false);
            SetCharacter2D3D();
        });
        m_BtnVoice.onClick.AddListener(delegate
        {
            CastManager.GetInstance().PlayCharacterEDUCast(charData.characterId);
        });
    }

    private void SetCharacter2D3D()
    {
        // The mode follows the 2D sprite's active state set by those buttons; in 3D the previous
        // model is destroyed before the new one is set.
        if (m_2DSprite.activeSelf)
        {
            m_ComCharacter3D.Set2D(charData, m_2DSprite.transform);
        }
        else
        {
            m_ComCharacter3D.Destroy3D();
            m_ComCharacter3D.Set3D(charData);
        }
        // Unloads unused assets and forces a garbage collection after each model change.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
