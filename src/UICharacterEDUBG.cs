/*
 * Controls the background of the character training screen, which shows the character as a 3D
 * model or a 2D sprite. Refresh stores the character and rebuilds the current view. It greys the
 * voice button when no voice entry exists and chooses a glow by rarity. The 2D and 3D buttons swap
 * which view is active and rebuild it. The voice button plays the character's cast.
 */
using UnityEngine;
using UnityEngine.UI;
using legend.battle.logic;

public class UICharacterEDUBG : MonoBehaviour
{
    [SerializeField]
    private ComCharacter3D m_ComCharacter3D;
    public ComCharacter3D comCharacter3D
    {
        get { return m_ComCharacter3D; }
    }
    [SerializeField]
    private GameObject m_2DSprite;
    [SerializeField]
    private Button m_Btn2D;
    [SerializeField]
    private Button m_Btn3D;
    [SerializeField]
    private LegendButton m_BtnVoice;
    [SerializeField]
    private GameObject m_glow;
    [SerializeField]
    private GameObject m_glow_max;

    public CharacterData m_CharData;

    private Material m_GreyMaterial;
    private Material m_OriginalMaterial;

    public void Refresh(CharacterData charData)
    {
        m_CharData = charData;

        SetCharacter2D3D();

        //控制播放语音按钮的灰度
        g.txt.TXTFactory.TXTvoice voiceData = SkillVoiceReader.GetInstance().GetTable(m_CharData.characterId , 9);
        if (voiceData == null)
        {
            m_BtnVoice.SetGrey();
        }
        else
        {
            m_BtnVoice.SetNormal();
        }


        // For example, rare 5 or higher shows m_glow_max, and rare 4 shows m_glow.
        if ((int)m_CharData.rare >= 5)
        {
            m_glow.SetActive(false);
            m_glow_max.SetActive(true);
        }
        else
        {
            m_glow.SetActive(true);
            m_glow_max.SetActive(false);
        }
    }

    //更新3D形象
    public void Update3DCharacter()
    {
        // Unity reports a destroyed component as null. In that case the stored data goes to a live
        // UICharacterEDUBG found by name, if one exists.
        if (this != null)
        {
            Refresh(m_CharData);
        }
        else
        {
            GameObject detail = Libra.Unity.UI.UIRootScript.SearchUI("UICharacterEDUBG");
            if (detail != null)
            {
                detail.GetComponent<UICharacterEDUBG>().Refresh(m_CharData);
            }
        }
    }

    private void SetCharacter2D3D()
    {
        // The mode follows whether the 2D sprite is active. 3D mode destroys the old model before
        // building the new one.
        if (m_2DSprite.gameObject.activeSelf)
        {
            m_ComCharacter3D.Set2D(m_CharData, m_2DSprite.transform);
        }
        else
        {
            m_ComCharacter3D.Destroy3D();
            m_ComCharacter3D.Set3D(m_CharData);
        } 
        // After the swap, unused assets are unloaded and a garbage collection is forced.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void EnableVoiceAnd2DBtns(bool bYes)
    {
        // Only the voice button's GameObject is toggled. LogicCharacterPlusUp calls this with true
        // when it closes.
        m_BtnVoice.gameObject.SetActive(bYes);
    }

    void Awake()
    {
        // Each mode button hides itself, shows the other, swaps the active view, and then rebuilds
        // the character for that view.
        m_Btn2D.onClick.AddListener(() =>
        {
            m_Btn3D.gameObject.SetActive(true);
            m_Btn2D.gameObject.SetActive(false);
            m_ComCharacter3D.gameObject.SetActive(false);
            m_2DSprite.gameObject.SetActive(true);
            SetCharacter2D3D();
        });

        m_Btn3D.onClick.AddListener(() =>
        {
            m_Btn3D.gameObject.SetActive(false);
            m_Btn2D.gameObject.SetActive(true);
            m_ComCharacter3D.gameObject.SetActive(true);
            m_2DSprite.gameObject.SetActive(false);
            SetCharacter2D3D();
        });

        m_BtnVoice.onClick.AddListener(() =>
        {
            CastManager.GetInstance().PlayCharacterEDUCast(m_CharData.characterId);
        });
    }
}
