/*
 * Runs a settings screen where each toggle in a row brings up one content panel, and write-only
 * properties let the owner attach actions to its buttons. OpenTogglePanel keeps a single panel
 * visible by hiding the previously shown one. It also hides the shared right-hand area, but only
 * while the character list is open. Three toggles share the rule panel, each filling it with a
 * different localized title and body. Player figures are copied from GameData when the player info
 * toggle turns on, while the name alone is rewritten every frame.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 设置界面
/// </summary>
public class UIPlayerInfo : BaseUGUI
{
    /// <summary>
    /// esc
    /// </summary>
    [SerializeField]
    private Button m_BtnEsc;

    /// <summary>
    /// b图鉴按钮
    /// </summary>
    [SerializeField]
    private Button m_BtnHandbook;

    /// <summary>
    /// 公告按钮
    /// </summary>
    [SerializeField]
    private Button m_BtnAnnouncement;

    /// <summary>
    /// 七天按钮
    /// </summary>
    [SerializeField]
    private Button m_Btn7Days;

    [SerializeField]
    private Button m_BtnMail;

    /// <summary>
    /// 打开好友界面按钮
    /// </summary>
    [SerializeField]
    private Button m_BtnOpenFriend;

    /// <summary>
    /// 打开帮助界面按钮
    /// </summary>
    [SerializeField]
    private Button m_BtnOpenHelp;

    /// <summary>
    /// 打开FAQ界面按钮
    /// </summary>
    [SerializeField]
    private Button m_BtnOpenFaq;

    /// <summary>
    /// 打开 User Convention 界面按钮
    /// </summary>
    [SerializeField]
    private Button m_BtnOpenConvention;

    /// <summary>
    /// 打开 Privacy Policy 界面按钮
    /// </summary>
    [SerializeField]
    private Button m_BtnOpenPrivacy;

    /// <summary>
    /// 退出游戏按钮
    /// </summary>
    [SerializeField]
    private Button m_BtnLogOut;

    /// <summary>
    /// 数据转移按钮
    /// </summary>
    [SerializeField]
    private Button m_BtnDataTransform;

    /// <summary>
    /// 改名按钮
    /// </summary>
    [SerializeField]
    private Button m_BtnNameChange;

    /// <summary>
    /// 数据重置按钮
    /// </summary>
    [SerializeField]
    private Button m_BtnDataReset;

    /// <summary>
    /// 右侧所有内容
    /// </summary>
    [SerializeField]
    private GameObject m_PanelRight;

    /// <summary>
    /// 玩家数据界面
    /// </summary>
    [SerializeField]
    private GameObject m_PanelPlayerInfo;

    /// <summary>
    /// 声音设置界面
    /// </summary>
    [SerializeField]
    private GameObject m_PanelAudio;

    /// <summary>
    /// 追忆设置界面
    /// </summary>
    [SerializeField]
    public GameObject m_PanelMemory;

    /// <summary>
    /// 推送设置界面
    /// </summary>
    [SerializeField]
    public GameObject m_PanelPush;

    /// <summary>
    /// 规约界面
    /// </summary>
    [SerializeField]
    public GameObject m_PanelRule;

    /// <summary>
    /// 省电模式界面
    /// </summary>
    [SerializeField]
    public GameObject m_PanelSavePower;

    /// <summary>
    /// 角色列表界面
    /// </summary>
    [SerializeField]
    private GameObject m_PanelCharacterList;

    /// <summary>
    /// 玩家数据Tgl
    /// </summary>
    [SerializeField]
    private Toggle m_TglPlayerInfo;

    /// <summary>
    /// 角色列表Tgl
    /// </summary>
    [SerializeField]
    private Toggle m_TglVolunteerSetting;

    /// <summary>
    /// 声音设置Tgl
    /// </summary>
    [SerializeField]
    private Toggle m_TglSoundSetting;

    /// <summary>
    /// 追忆设置Tgl
    /// </summary>
    [SerializeField]
    private Toggle m_TglMemory;

    /// <summary>
    /// 推送设置Tgl
    /// </summary>
    [SerializeField]
    private Toggle m_TglPush;

    /// <summary>
    /// 重置数据Tgl
    /// </summary>
    [SerializeField]
    private Button m_TglDataReset;

    /// <summary>
    /// 使用规约Tgl
    /// </summary>
    [SerializeField]
    private Toggle m_TglRule;

    /// <summary>
    /// 隐私规约Tgl
    /// </summary>
    [SerializeField]
    private Toggle m_TglPravicy;

    /// <summary>
    /// 版权声明Tgl
    /// </summary>
    [SerializeField]
    private Toggle m_TglLaw;

    /// <summary>
    /// 省电模式开关
    /// </summary>
    [SerializeField]
    private Toggle m_TglOpenSavePower;

    /// <summary>
    /// 玩家名称
    /// </summary>
    [SerializeField]
    private Text m_TxtPlayerName;

    /// <summary>
    /// 玩家UID
    /// </summary>
    [SerializeField]
    private Text m_TxtPlayerUID;

    /// <summary>
    /// 玩家等级
    /// </summary>
    [SerializeField]
    private Text m_TxtPlayerLv;

    /// <summary>
    /// 玩家金币总量
    /// </summary>
    [SerializeField]
    private Text m_TxtPlayerGold;

    /// <summary>
    /// 玩家钻石总量
    /// </summary>
    [SerializeField]
    private Text m_TxtPlayerDiamond;

    /// <summary>
    /// 我的钻石
    /// </summary>
    [SerializeField]
    private Text m_TxtPlayerDiamondPay;

    /// <summary>
    /// 免费钻石
    /// </summary>
    [SerializeField]
    private Text m_TxtPlayerDiamondFree;

    /// <summary>
    /// 规约title
    /// </summary>
    [SerializeField]
    private Text m_TxtRuleTitle;

    /// <summary>
    /// 规约text
    /// </summary>
    [SerializeField]
    private Text m_TxtRuleText;

    /// <summary>
    /// 当前打开的Toggle
    /// </summary>
    private GameObject m_CurrentOpenToggle;

    /// <summary>
    /// 角色列表界面
    /// </summary>
    [HideInInspector]
    public UIVolunteerCharacterList UIVCharacterList;

    /// <summary>
    /// Like every onTap property here, setting it adds a listener to the button's click event. It
    /// cannot be read or removed through the property, and repeated assignments stack listeners.
    /// </summary>
    public UnityAction onTapReturn
    {
        set { m_BtnEsc.onClick.AddListener(value); }
    }

    public UnityAction onTapHandbook
    {
        set { m_BtnHandbook.onClick.AddListener(value); }
    }

    public UnityAction onTapAnnouncement
    {
        set { m_BtnAnnouncement.onClick.AddListener(value); }
    }

    public UnityAction onTap7Days
    {
        set { m_Btn7Days.onClick.AddListener(value); }
    }

    public UnityAction onTapExit
    {
        set { m_BtnLogOut.onClick.AddListener(value); }
    }

    public UnityAction onTapDataTransform
    {
        set { m_BtnDataTransform.onClick.AddListener(value); }
    }

    public UnityAction onTapNameChange
    {
        set { m_BtnNameChange.onClick.AddListener(value); }
    }

    public UnityAction onTapOpenFriend
    {
        set { m_BtnOpenFriend.onClick.AddListener(value); }
    }

    public UnityAction onTapOpenHelp
    {
        set { m_BtnOpenHelp.onClick.AddListener(value); }
    }

    public UnityAction onTapOpenFaq
    {
        set { m_BtnOpenFaq.onClick.AddListener(value); }
    }

    public UnityAction onTapOpenConvention
    {
        set { m_BtnOpenConvention.onClick.AddListener(value); }
    }

    public UnityAction onTapOpenPrivacy
    {
        set { m_BtnOpenPrivacy.onClick.AddListener(value); }
    }

    public UnityAction onTapDataReset
    {
        set { m_BtnDataReset.onClick.AddListener(value); }
    }

    private void Awake()
    {
        // Looks up UIVolunteerCharacterList on this same GameObject. The volunteer toggle handler
        // calls Refresh on it, so that component must be attached alongside this one.
        UIVCharacterList = gameObject.GetComponent<UIVolunteerCharacterList>();

        // Each handler reacts only when its toggle turns on. A toggle turning off changes nothing,
        // so its panel stays until another handler opens a different one.
        m_TglPlayerInfo.onValueChanged.AddListener(
            (isVisible) => {
                if (isVisible)
                {
                    OpenTogglePanel(m_PanelPlayerInfo);
                    // Player data is refreshed every time this tab is chosen, after the panel is
                    // shown.
                    SetPlayerData();
                }
            });
        m_TglVolunteerSetting.onValueChanged.AddListener(
            (isVisible) => {
                if (isVisible)
                {
                    // The list is refreshed before its panel opens; OpenTogglePanel then hides
                    // m_PanelRight for this panel.
                    UIVCharacterList.Refresh();
                    OpenTogglePanel(m_PanelCharacterList);
                }
            });
        m_TglSoundSetting.onValueChanged.AddListener(
            (isVisible) => {
                if (isVisible)
                {
                    OpenTogglePanel(m_PanelAudio);
                }
            });
        m_TglMemory.onValueChanged.AddListener(
            (isVisible) => {
                if (isVisible)
                {
                    OpenTogglePanel(m_PanelMemory);
                }
            });
        m_TglPush.onValueChanged.AddListener(
            (isVisible) => {
                if (isVisible)
                {
                    OpenTogglePanel(m_PanelPush);
                }
            });
        m_TglRule.onValueChanged.AddListener(
            (isVisible) => {
                if (isVisible)
                {
                    // The rule, privacy and law toggles all show m_PanelRule and differ only in
                    // their text keys, so the last one chosen decides the text. Switching between
                    // two of them hides and immediately reshows the same panel.
                    OpenTogglePanel(m_PanelRule);
                    m_TxtRuleTitle.text = LocalizationManager.GetInstance().GetString("${UI_SYS_39}");
                    m_TxtRuleText.text = LocalizationManager.GetInstance().GetString("${UI_SYS_82}");
                }
            });
        m_TglPravicy.onValueChanged.AddListener(
            (isVisible) => {
                if (isVisible)
                {
                    OpenTogglePanel(m_PanelRule);
                    m_TxtRuleTitle.text = LocalizationManager.GetInstance().GetString("${UI_SYS_40}");
                    m_TxtRuleText.text = LocalizationManager.GetInstance().GetString("${UI_SYS_83}");
                }
            });
        m_TglLaw.onValueChanged.AddListener(
            (isVisible) => {
                if (isVisible)
                {
                    OpenTogglePanel(m_PanelRule);
                    m_TxtRuleTitle.text = LocalizationManager.GetInstance().GetString("${UI_SYS_96}");
                    m_TxtRuleText.text = LocalizationManager.GetInstance().GetString("${UI_SYS_97}");
                }
            });
        // Turning this on shows m_PanelSavePower; turning it off neither hides the panel nor
        // changes any setting in this code.
        m_TglOpenSavePower.onValueChanged.AddListener(
            (isVisible) => {
                if (isVisible)
                {
                    OpenTogglePanel(m_PanelSavePower);
                }
            });
        // Set last, so the handler above is already attached. If the toggle starts off, this shows
        // the player panel and fills in its data. Unity fires onValueChanged only on an actual
        // change, so if the toggle is already on, no panel opens here and m_CurrentOpenToggle
        // stays null.
        m_TglPlayerInfo.isOn = true;
    }

	// Update is called once per frame
	void Update () 
    {
        // Rewritten every frame, so a name change elsewhere appears without reopening the tab; the
        // other player fields update only in SetPlayerData.
        m_TxtPlayerName.text = GameData.GetInstance().playerName;
	}

    /// <summary>
    /// 设置玩家数据信息
    /// </summary>
    private void SetPlayerData()
    {
        // Copies GameData's values at call time; later changes show only when the player info
        // toggle is turned on again.
        m_TxtPlayerName.text = GameData.GetInstance().playerName;
        m_TxtPlayerUID.text = GameData.GetInstance().pid16;
        m_TxtPlayerLv.text = GameData.GetInstance().playerLv.ToString();
        m_TxtPlayerGold.text = GameData.GetInstance().money.ToString();
        m_TxtPlayerDiamond.text = GameData.GetInstance().gem.ToString();
        // The paid and free gem counts are passed as arguments to localized format strings, while
        // the total gem count is shown as a bare number.
        m_TxtPlayerDiamondPay.text = LocalizationManager.GetInstance().GetString("${UI_SYS_92}",GameData.GetInstance().gempay);
        m_TxtPlayerDiamondFree.text = LocalizationManager.GetInstance().GetString("${UI_SYS_93}",GameData.GetInstance().gemfree);
    }

    private void OpenTogglePanel(GameObject newPanel)
    {
        // Null only until the first panel has been opened.
        if (m_CurrentOpenToggle != null)
        {
            m_CurrentOpenToggle.SetActive(false);
        }
        // If newPanel is already the open panel, it is hidden above and shown again here, so it
        // ends up visible.
        newPanel.SetActive(true);
        m_CurrentOpenToggle = newPanel;

        // Only the character list hides the right-hand area; every other panel shows it again, so
        // leaving the list restores it.
        if (m_CurrentOpenToggle == m_PanelCharacterList)
        {
            m_PanelRight.SetActive(false);
        }
        else
        {
            m_PanelRight.SetActive(true);
        }
    }
}
