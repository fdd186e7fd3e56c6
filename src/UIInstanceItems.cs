/*
 * View for one instance's rewards and its fight and raid buttons. Refresh stores the InstanceData,
 * fills the drop icons and the fight cost, then calls RefreshRaid, which the raid-10 toggle also
 * calls. The raidTimes property caps the requested count at the instance's remaining raids, and
 * the raid button passes that count to onTapRaid.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInstanceItems : MonoBehaviour {
    #region editor components
    [SerializeField]
    private Button m_BtnEsc;

    [SerializeField]
    private Button m_BtnRaid;

    [SerializeField]
    private Button m_BtnFight;

    [SerializeField]
    private Toggle m_TglRaid10;

    [SerializeField]
    private Libra.Unity.UI.ComIcon[] m_ItemIcons;

    [SerializeField]
    private Text m_TxtRaidTimes;

    [SerializeField]
    private Text m_TxtRaidCost;

    [SerializeField]
    private Text m_TxtFightCost;
    #endregion

    private bool enableRaidMultiTimes;
    private InstanceData m_InstanceData;

    #region ui events
    public delegate void RaidDelegate(int times);
    public RaidDelegate onTapRaid = delegate(int a) { };

    public UnityEngine.Events.UnityAction onTapEsc {
        set {
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public UnityEngine.Events.UnityAction onTapFight {
        set {
            m_BtnFight.onClick.AddListener(value);
        }
    }
    #endregion

    /// <summary>
    /// Example: toggle on with 4 raids left gives min(10, 4) = 4; with 0 left, either setting gives
    /// 0. Without data it returns 1.
    /// </summary>
    private int raidTimes {
        get {
            if (m_InstanceData != null) {
                return Mathf.Min(m_TglRaid10.isOn ? 10 : 1, m_InstanceData.raidTimes);
            }
            return 1;
        }
    }

    public void Refresh(InstanceData data) {
        m_InstanceData = data;

        System.Collections.Generic.List<int> dropItemList = data.dropItemList;
        int num = dropItemList.Count;
        // Icons beyond the drop count are hidden, and drops beyond the icon count are not shown; 5
        // icons and 3 drops show icons 0 to 2.
        for (int i = 0; i < m_ItemIcons.Length; i++) {
            if (i < num) {
                m_ItemIcons[i].gameObject.SetActive(true);
                // Ids below 3000 are built as a level 1, self-owned character with long-touch
                // detail turned off; other ids become item icons.
                if (dropItemList[i] < 3000) {
                    com.tellaren.legend.net.protocol.PCharacter pCharacter = new com.tellaren.legend.net.protocol.PCharacter();
                    pCharacter.characterId = dropItemList[i];
                    pCharacter.lv = 1;
                    CharacterData cData = new CharacterData(pCharacter, legend.battle.logic.CharacterOwnership.Self, null);

                    LegendCharIcon charIcon = (LegendCharIcon)LegendCharIcon.Create(cData);
                    charIcon.enableLongTouchForDetail = false;
                    m_ItemIcons[i].SetupIcon(charIcon);
                } else {
                    m_ItemIcons[i].SetupIcon(LegendItemIcon.Create(
                        BaseTxtItemData.Create(dropItemList[i], 1)));
                }
            } else {
                m_ItemIcons[i].gameObject.SetActive(false);
            }
        }

        m_TxtFightCost.text = "" + data.fightCost;

        RefreshRaid();
    }

    private void RefreshRaid() {
        if (m_InstanceData != null) {
            int num = raidTimes;
            // Example: a fight cost of 6 with the toggle on and 4 raids left shows 24; with the
            // toggle off it shows 6.
            int n = enableRaidMultiTimes ? m_InstanceData.fightCost * num : m_InstanceData.fightCost;
            m_TxtRaidCost.text = "" + n;
        }
    }

    private void Awake() {
        m_TglRaid10.onValueChanged.AddListener(delegate(bool isOn) {
            enableRaidMultiTimes = isOn;
            RefreshRaid();
        });
        // The listener is attached first, so if the toggle starts on, this change runs it;
        // RefreshRaid then does nothing because no data is set yet.
        m_TglRaid10.isOn = false;

        // DestroyImmediate removes the component at once, before the parent Text is written with
        // the count 10.
        DestroyImmediate(m_TxtRaidTimes.transform.parent.GetComponent<UILocalization>());
        m_TxtRaidTimes.transform.parent.GetComponent<Text>().text = LocalizationManager.GetInstance().GetString("${UI_BAT_10}", 10);
        m_TxtRaidTimes.transform.GetChild(0).GetComponent<Text>().gameObject.SetActive(false);
        m_TxtRaidTimes.gameObject.SetActive(false);

        m_BtnRaid.onClick.AddListener(delegate {
            onTapRaid(raidTimes);
        });
    }
}
