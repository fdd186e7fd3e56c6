/*
 * Drives the panel for raising a character's plus level. Refresh stores the character, switches
 * between the max and not-max widgets, and builds the material icon list; the layout group then
 * calls UpdateIconView, which decorates each icon with counts. The confirm button checks pieces,
 * awaken stones and money against the stored character, in that order, and only then raises
 * onCharacterPlusUp. PlayPlusUpSuccess hides the panel, plays the light effect and the 3D
 * character's attack animation, then runs a callback; ResumeFromPlay shows the panel again.
 * Refresh must run before confirm is tapped or icons are built, since both read m_CharData.
 */
using Libra.Unity.UI;
using legend.battle.logic;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Drarador.Unity.UI;

public class UICharacterPlusUp : MonoBehaviour, ComIconLayoutGroup.IUpdateHandler
{
    [SerializeField]
    private GameObject m_UIPanel;
    [SerializeField]
    private Button m_BtnCloseAll;
    [SerializeField]
    private ComIconLayoutGroup m_MaterialLayoutGroup;
    [SerializeField]
    private UICharacterPlusUpFinish m_UICharacterPlusUpFinish;
    [SerializeField]
    private Button m_BtnConfirmSelect;
    [SerializeField]
    private Button m_BtnConfirm;
    [SerializeField]
    private GameObject m_GoDisableConfirm;
    [SerializeField]
    private GameObject m_GoMaxPlus;
    [SerializeField]
    private GameObject m_GoNotMaxPlus;
    [SerializeField]
    private GameObject m_EffectPlusLight;
    [SerializeField]
    private PanelManager m_SelectPanelManager;
    [SerializeField]
    private Animator m_AnimSelectPanel;
    /// <summary>
    /// Write-only: each assignment adds another listener and does not replace earlier ones, so
    /// setting it twice runs both handlers on one tap.
    /// </summary>
    public UnityAction onTapCloseAll { set { m_BtnCloseAll.onClick.AddListener(value); } }

    /// <summary>
    /// Set only by Refresh and read by the confirm handler and UpdateIconView, so both need Refresh
    /// to have run first.
    /// </summary>
    private CharacterData m_CharData;

    public delegate void CharacterPlusUp();
    /// <summary>
    /// Starts as an empty delegate so the confirm handler can invoke it without a null check;
    /// subscribers add with +=.
    /// </summary>
    public CharacterPlusUp onCharacterPlusUp = delegate { };

    public void Init()
    {
    }
    void Awake()
    {
        // Checks run in a fixed order and stop at the first shortfall, so only one dialog shows.
        // For example, with too few pieces and too little money, only the piece message appears.
        m_BtnConfirm.onClick.AddListener(delegate
        {
            int pieceNum = GameData.GetInstance().GetSameTypeCharacterPiecesCount(m_CharData);
            if (pieceNum < m_CharData.GetPlusCardCount())
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_CHA_57}"));
            }
            else if (GameData.GetInstance().awakenstone < m_CharData.GetPlusStoneCost())
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_24}"));
            }
            else if (GameData.GetInstance().money < m_CharData.plusMoney)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_6}"));
            }
            else
            {
                onCharacterPlusUp();
            }
        });
        // Confirming the selection closes whatever panel the select panel manager currently has
        // open.
        m_BtnConfirmSelect.onClick.AddListener(delegate
        {
            m_SelectPanelManager.CloseCurrent();
        });
    }
     
    /// <summary>
    /// Called back by the layout group with the built icons, and branches on the type of each
    /// icon's payload. The first matching branch wins, so reordering the type checks can change
    /// which decoration an object gets.
    /// </summary>
    public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
    {
        foreach (KeyValuePair<IconView, ComIcon> kv in dic)
        {
            ComIcon icon = kv.Value;
            if (kv.Key.obj is AwakenStoneData)
            {
                AwakenStoneData awakenStoneData = (AwakenStoneData)kv.Key.obj;
                // If the required count is above the held count, FF3B31FF is used; equal or below
                // keeps FFFFFFFF. For example, cost 5 with 3 held is flagged, but cost 3 with 3
                // held is not.
                string colorNum = awakenStoneData.GetCount() > GameData.GetInstance().awakenstone ? "FF3B31FF" : "FFFFFFFF";
                icon.AddSubView("num", new LegendSubNumIncludeIcon(GameData.GetInstance().awakenstone, awakenStoneData.GetCount(), colorNum,"FFFFFFFF"));
            }
            else if (kv.Key.obj is MoneyData)
            {
                MoneyData moneyData = (MoneyData)kv.Key.obj;
                string colorNum = moneyData.GetCount() > GameData.GetInstance().money ? "FF3B31FF" : "FFFFFFFF";
                icon.AddSubView("num", new LegendSubNumIcon(moneyData.GetCount(), colorNum));
            }
            else if (kv.Key.obj is IItemData)
            {
                // This branch is the character's piece card, and its counts come from m_CharData,
                // not from the icon's own data.
                int pieceNum = GameData.GetInstance().GetSameTypeCharacterPiecesCount(m_CharData);
                string colorNum = m_CharData.GetPlusCardCount() > pieceNum ? "FF3B31FF" : "ACF68FFF";
                icon.AddSubView("num", new LegendSubNumIncludeIcon(pieceNum, m_CharData.GetPlusCardCount(), colorNum, "FFFFFFFF"));
                icon.AddSubView("Pieces", new LegendSubPieces());
                // The mask is added only when pieces fall short, the same case that picks FF3B31FF
                // for the count.
                if (m_CharData.GetPlusCardCount() > pieceNum)
                {
                    icon.AddSubView("mask", new LegendSubMaskIcon());
                }
            }
        }
    }

    public void Refresh(CharacterData charData)
    {
        m_CharData = charData;
        if (charData.isMaxPlus)
        {
            m_GoMaxPlus.SetActive(true);
            m_GoDisableConfirm.SetActive(true);
            m_GoNotMaxPlus.SetActive(false);
            m_BtnConfirm.gameObject.SetActive(false);
        }
        else
        {
            m_GoMaxPlus.SetActive(false);
            m_GoDisableConfirm.SetActive(false);
            m_GoNotMaxPlus.SetActive(true);
            m_BtnConfirm.gameObject.SetActive(true);
            var iconViewList = new List<IconView>();
            // The piece card id comes from the character's table row. The icon is created with
            // quantity 1, and the real counts are drawn later by UpdateIconView.
            int bookID = CharacterReader.GetInstance().GetTable(m_CharData.characterId).resolve_item_id;
            BaseTxtItemData card = BaseTxtItemData.Create(bookID, 1);
            IconView bookIcon = LegendItemIcon.Create((IItemData)card);
            // Pieces and stones are listed only when their cost is above zero, while money is
            // always listed, even at zero.
            if (charData.GetPlusCardCount() > 0)
                iconViewList.Add(bookIcon);
            int awakenstonecount = charData.GetPlusStoneCost();
            if (awakenstonecount > 0)
                iconViewList.Add(LegendItemIcon.Create(new AwakenStoneData(awakenstonecount)));
            iconViewList.Add(LegendItemIcon.Create(new MoneyData(charData.plusMoney)));

            // The update handler is set before Build, so it is in place when the group builds the
            // icons.
            m_MaterialLayoutGroup.SetIconData(iconViewList);
            m_MaterialLayoutGroup.SetUpdateHandler(this);
            m_MaterialLayoutGroup.Build();
        }

        // The preview pairs the current character with the result of
        // CharacterData.GetNextPlusCharacter, and it runs in both the max and not-max cases.
        m_UICharacterPlusUpFinish.Refresh(
            charData, CharacterData.GetNextPlusCharacter(charData));
        Debug.Log("charData.plusCardCount " + charData.GetPlusCardCount());
        m_BtnConfirm.gameObject.SetActive(!charData.isMaxPlus);
        m_GoDisableConfirm.SetActive(charData.isMaxPlus);
    }

    public void ResumeFromPlay()
    {
        m_UIPanel.SetActive(true);
    }

    /// <summary>
    /// Plays the sound, hides the main panel, and shows the light effect for 1.8 seconds. It then
    /// plays attack01 on the 3D model of the UICharacterEDUBG screen when one exists, and finally
    /// invokes onPlayOver. The panel stays hidden until ResumeFromPlay is called.
    /// </summary>
    private IEnumerator StartToPlayPlusFinish(UnityAction onPlayOver)
    {
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME23");

        m_UIPanel.SetActive(false);
        m_EffectPlusLight.SetActive(true);
        yield return new WaitForSeconds(1.8f);
        m_EffectPlusLight.SetActive(false);

        // Finds the background screen by name; the attack animation is skipped when its 3D model
        // is null.
        var objUI = UIRootScript.SearchUI("UICharacterEDUBG");
        GameObject char3DObj = objUI.GetComponent<UICharacterEDUBG>().comCharacter3D.Get3D();
        if (char3DObj != null)
        {
            char3DObj.GetComponent<Animator>().Play("attack01");
        }

        if (onPlayOver != null)
            onPlayOver();

    }

    /// <summary>
    /// The coroutine runs on this MonoBehaviour, so it stops if this GameObject is deactivated or
    /// destroyed.
    /// </summary>
    public void PlayPlusUpSuccess(UnityAction onPlayOver)
    {
        StartCoroutine(StartToPlayPlusFinish(onPlayOver));
    }
}
