/*
 * View for picking the first main character from the list that GameData.GetInitCharacters returns.
 * Awake loads that list and the radar asset, disables the scene's StepMouseScript, binds each
 * label toggle to its index and switches the first toggle on. Turning a toggle on calls Select,
 * which fills the avatar, texts, skills, element image and five-value radar, then swaps the large
 * image through SetChar. LogicSelectMainCharacter calls Refresh once after creation and reads
 * mainCharacterIndex when enter is tapped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity;
using Libra.Unity.UI; 
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Drarador.Unity.UI;

public class UISelectMainCharacter : MonoBehaviour {

    [SerializeField]
    InputField m_IFName;

    [SerializeField]
    Button m_BtnEnterGame;

    [SerializeField]
    Button m_BtnRandomName;

    [SerializeField]
    ComIcon m_IconCharAvatar;

    [SerializeField]
    Text m_TxtCharName;

    [SerializeField]
    Image m_ImgCharElement;

    [SerializeField]
    Text m_TxtCharElement;

    [SerializeField]
    Text m_TxtCharType;

    [SerializeField]
    Text m_TxtCharDesc;

    [SerializeField]
    ComSkillLayout m_ActiveSkillLayout;

    [SerializeField]
    Toggle[] m_TglLabel;

    [SerializeField]
    Image m_ImgChar;

    public UnityAction onTapEnterGame
    {
        set { m_BtnEnterGame.onClick.AddListener(value); }
    }

    public string nameInputed
    {
        get { return m_IFName.text; }
    }

    /// <summary>
    /// Last index passed to Select; LogicSelectMainCharacter reads it to build its request.
    /// </summary>
    public int mainCharacterIndex
    {
        get { return m_IndexSelected; }
    }

    List<CharacterData> m_InitCharacterList;

    int m_IndexSelected;

    GameObject m_GoRadar;

    StepMouseScript m_StepMouseScript;

    /// <summary>
    /// index must be a valid position in m_InitCharacterList. Toggles pass their own array
    /// position, so there can be no more toggles than initial characters.
    /// </summary>
    public void Select(int index)
    {
        m_IndexSelected = index;
        CharacterData charData = m_InitCharacterList[m_IndexSelected];

        LegendCharIcon icon = (LegendCharIcon)LegendCharIcon.Create(charData, true);
        icon.enableLongTouchForDetail = false;
        m_IconCharAvatar.SetupIcon(icon);
        m_TxtCharName.text = charData.name;
        m_TxtCharElement.text = charData.elementName;
        m_TxtCharType.text = charData.abilityTypeName;
        m_TxtCharDesc.text = charData.comment;
        m_ActiveSkillLayout.SetActiveSkill(charData);
        string element = string.Empty;
        // Only FIRE, WATER, AIR and EARTH map to an image name. Any other element leaves element
        // at string.Empty when it is passed to SetImage.
        switch (charData.element)
        {
            case CharacterElement.FIRE:
                element = "choose_property_fire";
                break;
            case CharacterElement.WATER:
                element = "choose_property_water";
                break;
            case CharacterElement.AIR:
                element = "choose_property_wind";
                break;
            case CharacterElement.EARTH:
                element = "choose_property_ground";
                break;
        }

        IconHelper.SetImage(m_ImgCharElement, element);

        // The five radar values are written in a fixed order (atk, hp, def, aoe, support).
        // SetAllDirty is then called so the polygon rebuilds with them.
        Polygon radar = m_GoRadar.GetComponentInChildren<Polygon>();
        radar.percentList[0] = charData.atkRank;
        radar.percentList[1] = charData.hpRank;
        radar.percentList[2] = charData.defRank;
        radar.percentList[3] = charData.aoeRank;
        radar.percentList[4] = charData.supportRank;
        radar.SetAllDirty();

        SetChar(index);
    }

    public void RefreshName(string name)
    {
        m_IFName.text = name;
    }

    void Awake()
    {
        // The list and the radar are loaded before the toggles are bound, because Select, reached
        // through the toggles, reads both.
        m_InitCharacterList = GameData.GetInstance().GetInitCharacters();
        m_GoRadar = ResourcesLoad.LoadAsset("UI/SelectMainCharacter/UIAttributeRader");
        // A StepMouseScript must exist in the scene; it is disabled here.
        m_StepMouseScript = FindObjectOfType<StepMouseScript>();
        m_StepMouseScript.enabled = false;

        for (int i = 0; i < m_TglLabel.Length; i++)
        {
            ToggleUtils util = new ToggleUtils(m_TglLabel[i]);
            util.BindObj(i);
            // The bound index comes back as obj. Only a toggle being switched on calls Select, so
            // the one switched off is ignored.
            util.onToggle = (bool isOn, object obj) => {
                if (isOn)
                {
                    Select((int)obj);
                }
            };
        }

        // Opens the screen on the first character.
        m_TglLabel[0].isOn = true;

        // Same weighted length rule as the name screen, but with a limit of 12: a character is
        // accepted only while the current text weighs under 12.
        m_IFName.onValidateInput = (string text, int charIndex, char addedChar) =>
        {
            int count = Regex.Matches(text, "[\u4e00-\u9fa5\uf900-\ufa2d]").Count;
            int length = count * 2 + text.Length - count;
            return length < 12 ? addedChar : (char)0;
        };

        //屏蔽随机按钮
        m_BtnRandomName.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        ResourcesLoad.UnloadAsset(m_GoRadar);
    }

    /// <summary>
    /// Sets only the large image for index 0; the other fields are filled by Select.
    /// </summary>
    public void Refresh()
    {
        SetChar(0);
    }

    void SetChar(int index)
    {
        // The path is the fixed prefix plus characterId; for example, characterId 12 gives
        // HandBookChar2D/HandBookChar2D_12. The prefab must carry an Image, whose sprite is copied
        // to m_ImgChar.
        string n = String.Format("{0}{1}", "HandBookChar2D/HandBookChar2D_", m_InitCharacterList[index].characterId);
        GameObject prefab = Util3D.CreatePrefabGameObject(n);
        m_ImgChar.sprite = prefab.GetComponent<Image>().sprite;
    }
}
