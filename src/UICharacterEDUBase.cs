/*
 * Builds the character screen's tabbed area: main info, equipment and skill menus, each
 * instantiated from a prefab under one background and shown through a panel manager when its
 * toggle turns on. The main info menu is created in Start. The equipment and skill menus are
 * created the first time their toggle changes value, and logicCharEDU is then asked to attach that
 * menu's events. Button setters, arrow visibility and the battle point label are thin
 * pass-throughs. RefreshUI has the logic object refresh its data, reopens the panel of whichever
 * toggle is on, then updates the battle point.
 */
using UnityEngine;
using System.Collections;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICharacterEDUBase : MonoBehaviour
{
    /// <summary>
    /// The three menu components stay null until their prefab is instantiated, so the getters below
    /// return null for a menu not yet created.
    /// </summary>
    private UICharacterEDUMain m_UICharacterEDUMain;
    private UICharacterEDUSkill m_UICharacterEDUSkill;
    private UICharacterEDUEquipment m_UICharacterEDUEquipment;
    /// <summary>
    /// Must be assigned before Start runs, because Start calls its SetEvents and reads its
    /// characterData.
    /// </summary>
    public LogicCharacterEDU logicCharEDU;
    
    [SerializeField]
    private Transform m_Bg;
    [SerializeField]
    private Button m_BtnEsc;
    [SerializeField]
    private Button m_BtnLeft;
    [SerializeField]
    private Button m_BtnRight;
    [SerializeField]
    private GameObject m_ObjLeftArrow;
    [SerializeField]
    private GameObject m_ObjRightArrow;

    [SerializeField]
    private Toggle m_TglMainInfo;
    [SerializeField]
    private Toggle m_TglEquipment;
    [SerializeField]
    private Toggle m_TglSkillInfo;
    [SerializeField]
    private Drarador.Unity.UI.PanelManager m_PanelManager;
    /// <summary>
    /// These animators double as "menu created" flags: the equipment and skill toggles instantiate
    /// their menu only while the animator is null.
    /// </summary>
    [SerializeField]
    private Animator m_AnimatorMainInfo;
    [SerializeField]
    private Animator m_AnimatorEquipment;
    [SerializeField]
    private Animator m_AnimatorSkillInfo;
    [SerializeField]
    private ComBattlePointLabel m_ComBattlePointLabel;

    public UICharacterEDUMain GetUICharMain()
    {
        return m_UICharacterEDUMain;
    }

    public UICharacterEDUEquipment GetUICharEquipment()
    {
        return m_UICharacterEDUEquipment;
    }

    public UICharacterEDUSkill GetUICharSkill()
    {
        return m_UICharacterEDUSkill;
    }

    /// <summary>
    /// Each assignment adds another listener rather than replacing the previous one, and there is
    /// no getter.
    /// </summary>
    public UnityAction onTapEsc
    {
        set
        {
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public UnityAction onTapLeft
    {
        set
        {
            m_BtnLeft.onClick.AddListener(value);
        }
    }

    public UnityAction onTapRight
    {
        set
        {
            m_BtnRight.onClick.AddListener(value);
        }
    }

    public void ResetBattlePoint()
    {
        m_ComBattlePointLabel.Reset();
    }

    public void RefreshBattlePoint(CharacterData charData)
    {
        m_ComBattlePointLabel.SetBattlePoint(charData.battlePoint);
    }

    /// <summary>
    /// Opening works through the value-changed listeners added in Start, which create the menu if
    /// needed and open its panel.
    /// </summary>
    public void OpenMainInfo()
    {
        m_TglMainInfo.isOn = true;
    }

    public void OpenEquipment()
    {
        m_TglEquipment.isOn = true;
    }

    public void OpenSkillInfo()
    {
        m_TglSkillInfo.isOn = true;
    }

    public void ClosePanel()
    {
        m_PanelManager.CloseCurrentWithoutOpeningLast();
    }

    /// <summary>
    /// Toggles are checked in the order main, equipment, skill, and the first one that is on wins;
    /// if none is on, nothing opens.
    /// </summary>
    public void OpenPanel()
    {
        if (m_TglMainInfo.isOn)
        {
            m_PanelManager.OpenPanel(m_AnimatorMainInfo);
        }
        else if (m_TglEquipment.isOn)
        {
            m_PanelManager.OpenPanel(m_AnimatorEquipment);
        }
        else if (m_TglSkillInfo.isOn)
        {
            m_PanelManager.OpenPanel(m_AnimatorSkillInfo);
        }
    }

    /// <summary>
    /// Shows or hides the arrow graphic object rather than the button component.
    /// </summary>
    public void SetLeftBtn(bool visible)
    {
        m_ObjLeftArrow.gameObject.SetActive(visible);
    }

    public void SetRightBtn(bool visible)
    {
        m_ObjRightArrow.gameObject.SetActive(visible);
    }

    /// <summary>
    /// Setting transform.parent keeps the world scale, so the scale is reset to one; zero offsets
    /// make the menu's edges sit on its anchors inside m_Bg.
    /// </summary>
    protected void CreateAbilityMenus()
    {
        GameObject statusMenu = Util3D.CreatePrefabGameObject("UI/Character/UIChar_MenuAblility", string.Empty);
        statusMenu.name = "Menu_Ability";
        m_UICharacterEDUMain = statusMenu.GetComponent<UICharacterEDUMain>();
        statusMenu.transform.parent = m_Bg;
        statusMenu.transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        statusMenu.transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        statusMenu.transform.GetComponent<RectTransform>().localScale = Vector2.one;
        m_AnimatorMainInfo = statusMenu.GetComponent<Animator>();
    }

    public void CreateEquipMenu()
    {
        GameObject menu = Util3D.CreatePrefabGameObject("UI/Character/UIChar_MenuEquipment", string.Empty);
        m_UICharacterEDUEquipment = menu.GetComponent<UICharacterEDUEquipment>();
        menu.transform.parent = m_Bg;
        menu.transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        menu.transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        menu.transform.GetComponent<RectTransform>().localScale = Vector2.one;
        m_AnimatorEquipment = menu.GetComponent<Animator>();
    }

    public void CreateSkillMenu()
    {
        GameObject menu = Util3D.CreatePrefabGameObject("UI/Character/UIChar_MenuSkill", string.Empty);
        m_UICharacterEDUSkill = menu.GetComponent<UICharacterEDUSkill>();
        menu.transform.parent = m_Bg;
        menu.transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        menu.transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        menu.transform.GetComponent<RectTransform>().localScale = Vector2.one;
        m_AnimatorSkillInfo = menu.GetComponent<Animator>();
    }
    /// <summary>
    /// Set in both Awake and Start, and read by RefreshUICoroutine to measure how long the screen
    /// has been open.
    /// </summary>
    protected float openTime;

    private void Awake()
    {
        openTime = Time.time;
    }

    // Use this for initialization
    void Start()
    {
        openTime = Time.time;

        // Created before the toggle listeners are attached, so m_AnimatorMainInfo already exists
        // when the main toggle fires.
        CreateAbilityMenus();

        m_TglMainInfo.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                m_PanelManager.OpenPanel(m_AnimatorMainInfo);
            }
        });
        // Only the main menu exists at this point; equipment and skill events are attached later,
        // through SetEquipEvent and SetSkillEvent.
        logicCharEDU.SetEvents();

        // Goes through a coroutine so that one frame can pass between creating the equipment menu
        // and attaching its events.
        m_TglEquipment.onValueChanged.AddListener((bool isOn) => StartCoroutine(OpenEquipment(isOn)));
        m_TglSkillInfo.onValueChanged.AddListener((bool isOn) =>
        {
            // The skill menu is created on any value change, including the toggle turning off, and
            // its events are attached in the same frame.
            if(m_AnimatorSkillInfo == null)
            {
                CreateSkillMenu();
                logicCharEDU.SetSkillEvent();
            }
            if (isOn)
            {
                m_PanelManager.OpenPanel(m_AnimatorSkillInfo);
            }
        });
       
        // The first refresh also opens the panel for whichever toggle starts on.
        RefreshUI(logicCharEDU.characterData);
    }

    IEnumerator OpenEquipment(bool isOn)
    {
        if (m_AnimatorEquipment == null)
        {
            CreateEquipMenu();
            // Waits one frame after instantiation before logicCharEDU attaches the equipment
            // events; the panel opens after that same frame.
            yield return 0;
            logicCharEDU.SetEquipEvent();
        }
        if (isOn)
        {
            m_PanelManager.OpenPanel(m_AnimatorEquipment);
        }
    }

    public void RefreshUI(CharacterData characterData)
    {
        logicCharEDU.RefreshUI();
        OpenPanel();
        RefreshBattlePoint(characterData);
    }



    /// <summary>
    /// Waits two frames, plus two more frames if less than 3 seconds have passed since openTime,
    /// then does the same steps as RefreshUI. For example, opened at 10.0 and called at 11.5: 1.5
    /// is less than 3, so four frames pass in total.
    /// </summary>
    private IEnumerator RefreshUICoroutine(CharacterData characterData)
    {
        yield return 0;
        yield return 0;
        if (Time.time - openTime < 3f)
        {
            yield return 1;
            yield return 1;
        }
        logicCharEDU.RefreshUI();
        OpenPanel();
        RefreshBattlePoint(characterData);
    }
}
