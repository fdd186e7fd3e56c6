/*
 * Shows one group of special levels (the LevelSpReader rows whose type_config1 equals the group
 * id) as a row of level items with progress flags, plus reward panels. SetGroupId must run before
 * SetLevels. SetLevels filters by that group, works out the next level to fight from the player's
 * fight records, and stores it as battleID. It gives every item ShowRewardPanelFuture as its
 * reward handler. The button properties only add listeners, and Start rearranges buttons on wide
 * roots.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using System.Collections.Generic;
using legend.battle.logic;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;
using Libra.Unity;
using g.save;
using LitJson;

public class UIMainCharacterLevel : BaseUGUI
{
    [SerializeField]
    Button m_BtnEsc;

    [SerializeField]
    ComMainCharacterItem[] levelsObj;

    [SerializeField]
    GameObject rewardPanel;
    [SerializeField]
    Text energyNumTxt;
    [SerializeField]
    ComIcon[] rewardIcon;
    [SerializeField]
    RectTransform rewardParent;

    [SerializeField]
    GameObject rewardPanelFuture;
    [SerializeField]
    Text energyNumTxtFuture;
    [SerializeField]
    ComIcon[] rewardIconFuture;
    [SerializeField]
    RectTransform rewardParentFuture;

    [SerializeField]
    Button m_BtnBattle;
    [SerializeField]
    Transform bgTransform;

    [SerializeField]
    GameObject nextFlagObj;
    [SerializeField]
    Button rewardPanelCancelBtn;
    [SerializeField]
    Button rewardPanelBattleBtn;

    [SerializeField]
    Text rewardPanelTittleTxt;

    /// <summary>
    /// Holds the level that SetLevels picked as next to fight. ShowRewardPanelFuture shows the
    /// battle button only for this id.
    /// </summary>
    private int battleID;

    private int groupID;

    public int GetBattleID()
    {
        return battleID;
    }

    /// <summary>
    /// Each assignment adds a listener and never replaces earlier ones, so assigning twice makes
    /// one click run both handlers.
    /// </summary>
    public UnityEngine.Events.UnityAction onExitBtn
    {
        set
        {
            m_BtnEsc.onClick.AddListener(value);
        }
    }
    public UnityEngine.Events.UnityAction onBattleBtn
    {
        set
        {
            rewardPanelBattleBtn.onClick.AddListener(value);
        }
    }
    public UnityEngine.Events.UnityAction onPanelCancelBtn
    {
        set
        {
            rewardPanelCancelBtn.onClick.AddListener(value);
        }
    }


    // Use this for initialization
    void Start()
    {
        Debug.LogError("bgTransform.GetComponent<RectTransform>().sizeDelta.x" + bgTransform.transform.parent.GetComponent<RectTransform>().sizeDelta.x);
        // Only when the root RectTransform is wider than 1136 are the Esc and Battle buttons moved
        // under bgTransform.
        float defaultScreenWidth = 1136f;
        Vector2 RootSize = bgTransform.transform.root.GetComponent<RectTransform>().sizeDelta;
        if (RootSize.x > defaultScreenWidth)
        {
            // Positions are captured before reparenting. Afterwards each button gets back its
            // original x and keeps the y that reparenting produced.
            Vector2 m_BtnEscPos = m_BtnEsc.GetComponent<RectTransform>().anchoredPosition;
            Vector2 m_BtnBattlePos = m_BtnBattle.GetComponent<RectTransform>().anchoredPosition;
            m_BtnEsc.transform.parent = bgTransform;
            m_BtnEsc.transform.localScale = Vector2.one;
            m_BtnEsc.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_BtnEscPos.x, m_BtnEsc.GetComponent<RectTransform>().anchoredPosition.y);
            m_BtnBattle.transform.parent = bgTransform;
            m_BtnBattle.transform.localScale = Vector2.one;
            m_BtnBattle.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_BtnBattlePos.x, m_BtnBattle.GetComponent<RectTransform>().anchoredPosition.y);
        }
        // Wires the reward panel's cancel button to hide the future reward panel.
        onPanelCancelBtn = () =>
        {
            rewardPanelFuture.SetActive(false);
        };
        
        }
    public void SetGroupId(int gId)
    {
        groupID = gId;
    }
    public void SetLevels(bool needlatestFlagAnimation)
    {
        bool isLastLevel = false;
        TXTlevelsp FirstLevelData = LevelSpReader.GetInstance().GetFirstTableWithTypeConfig1(groupID);
        TXTlevelsp latestLevelData = null;
        int latestLevelID = 0;

        // Each record of this group with a nonzero num points to the row after it, and the highest
        // such id in the group becomes the latest level. E.g. records 101 and 102 with rows 102
        // and 103 in the group give 103. A missing following row hides Battle and marks the last
        // level.
        foreach (PIdNum idNum in GetCurrentLevelList(groupID))
        {
            if (idNum.num != 0)
            {

                TXTlevelsp level = LevelSpReader.GetInstance().GetTable(idNum.id + 1);
                if (level == null)
                {
                    m_BtnBattle.gameObject.SetActive(false);
                    isLastLevel = true;
                    break;
                }
                if (level.type_config1 == groupID)
                {
                    if (latestLevelID < level.id)
                    {
                        latestLevelID = level.id;
                        latestLevelData = level;
                    }
                }
                else
                {
                    // A following row in another group sets -1. This blocks the first-row fallback
                    // below unless a later record raises the id again.
                    latestLevelID = -1;
                }
            }
        }
        // With no qualifying record the id stays 0, and the group's first row becomes the level to
        // fight.
        if (latestLevelID == 0)
        {
            latestLevelID = FirstLevelData.id;
            latestLevelData = FirstLevelData;
        }


        battleID = latestLevelData.id;

        int k = 0;
        // Rows are visited in dictionary order, and k counts only this group's rows. levelsObj
        // therefore needs one item per row, matched by that order.
        foreach (TXTlevelsp level in LevelSpReader.GetInstance().GetTableDic().Values)
        {
            if (level.type_config1 != groupID)
                continue;
            int flagType = 0;
            if (!isLastLevel)
            {
                // Flag 1 marks ids below the latest level, 0 the latest (which also gets the next
                // marker), and -1 ids above it. On the last level every item gets 1.
                if (level.id < latestLevelData.id)
                {
                    flagType = 1;
                }
                else if (level.id == latestLevelData.id)
                {
                    flagType = 0;
                    ShowNextFlag(k);
                }
                else
                {
                    flagType = -1;
                }

                // Only the row one id below the latest may animate its flag, and not when the
                // saved MainCharacterLevelMaxClearID value for this group already equals that id.
                // The check relies on consecutive ids.
                if (level.id == latestLevelData.id - 1)
                {
                    string maxLevelIdstr = SaveDataByKeyValue.GetStringWithPid("MainCharacterLevelMaxClearID" + groupID);
                    if (maxLevelIdstr != string.Empty && int.Parse(maxLevelIdstr) == level.id)
                    {
                        needlatestFlagAnimation = false;
                    }
                    levelsObj[k].SetData(level.id, flagType, k, needlatestFlagAnimation);
                }
                else
                {
                    levelsObj[k].SetData(level.id, flagType, k, false);
                }


            }
            else
            {
                flagType = 1;
                levelsObj[k].SetData(level.id, flagType, k, false);
            }

            Debug.LogError("i:" + k);
            // Every item, whatever its flag, opens the future reward panel from its reward button.
            levelsObj[k].rewardBtnEvent = ShowRewardPanelFuture;
            k++;
        }
    }

    public List<PIdNum> GetCurrentLevelList(int groupID)
    {
        // Keeps the player's special-level records whose row has type_config1 equal to groupID, in
        // their original order.
        List<PIdNum> resultList = new List<PIdNum>();

        foreach (PIdNum idNum in GameData.GetInstance().Player.playerFight.playerFightSPList)
        {
            TXTlevelsp level = LevelSpReader.GetInstance().GetTable(idNum.id);
            if (level.type_config1 == groupID)
            {
                resultList.Add(idNum);
            }
        }
        return resultList;
    }
    void Update()
    {
    }
    /// <summary>
    /// 显示下一个关卡
    /// </summary>
    /// <param name="index"></param>
    void ShowNextFlag(int index)
    {
        // The item's anchored position is added to the marker's current one. The marker's position
        // before the call therefore acts as an offset from the item.
        nextFlagObj.SetActive(true);
        nextFlagObj.GetComponent<RectTransform>().anchoredPosition += levelsObj[index].GetComponent<RectTransform>().anchoredPosition;
    }

    /// <summary>
    /// 显示关卡奖励面板
    /// </summary>
    /// <param name="index"></param>
    void ShowRewardPanel(int levelID, int index)
    {
        TXTlevelsp actorLevel = LevelSpReader.GetInstance().GetTable(levelID);
        rewardPanel.gameObject.SetActive(true);
        energyNumTxt.text = actorLevel.cost + string.Empty;
        // Removing Num first stops a count from an earlier money reward staying on the first icon.
        rewardIcon[0].RemoveSubView("Num");
        // A nonzero money value shows a money icon with its amount. Otherwise a drop_icon1 id
        // below 3000 is shown as a level-1 character with long-touch detail off, and any other id
        // as an item.
        if (actorLevel.money != 0)
        {
            rewardParent.anchoredPosition = new Vector2(0, rewardParent.anchoredPosition.y);
            rewardIcon[0].SetupIcon(LegendItemIcon.Create(new MoneyData(actorLevel.money)));
            rewardIcon[0].AddSubView("Num", new LegendSubNumIcon(actorLevel.money, "FFFFFFFF"));
        }
        else
        {
            if (int.Parse(actorLevel.drop_icon1) < 3000)
            {
                PCharacter pc = new PCharacter();
                pc.characterId = int.Parse(actorLevel.drop_icon1);
                pc.lv = 1;
                LegendCharIcon icon = (LegendCharIcon)LegendCharIcon.Create(new CharacterData(pc, CharacterOwnership.Self, null));
                icon.enableLongTouchForDetail = false;
                rewardIcon[0].SetupIcon(icon);
            }
            else
            {
                rewardIcon[0].SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(int.Parse(actorLevel.drop_icon1), 1, false)));
            }

            if (!actorLevel.drop_icon2.Equals(string.Empty))
            {
                rewardIcon[1].SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(int.Parse(actorLevel.drop_icon2), 1, false)));
                rewardIcon[1].gameObject.SetActive(true);
            }
            else
            {
                rewardIcon[1].gameObject.SetActive(false);
            }

            if (!actorLevel.drop_icon3.Equals(string.Empty))
            {
                rewardIcon[2].SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(int.Parse(actorLevel.drop_icon3), 1, false)));
                rewardIcon[2].gameObject.SetActive(true);
            }
            else
            {
                rewardIcon[2].gameObject.SetActive(false);
            }

            // With a second drop icon the row shifts to x = -40; otherwise it sits at x = 0.
            if (!actorLevel.drop_icon2.Equals(string.Empty))
            {
                rewardParent.anchoredPosition = new Vector2(-40, rewardParent.anchoredPosition.y);
            }
            else
            {
                rewardParent.anchoredPosition = new Vector2(0, rewardParent.anchoredPosition.y);
            }

        }


        // The panel is reparented under the clicked item and placed at (-15, 0) within it.
        rewardPanel.transform.parent = levelsObj[index].gameObject.transform;
        (rewardPanel.transform as RectTransform).anchoredPosition = new Vector2(-15, 0);
    }

    void ShowRewardPanelFuture(int levelID, int index)
    {
        // The battle button's container shows only for the level in battleID, so other levels show
        // rewards without a fight option.
        if (levelID != battleID)
        {
            rewardPanelBattleBtn.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            rewardPanelBattleBtn.transform.parent.gameObject.SetActive(true);
        }
        rewardPanelFuture.SetActive(true);
        TXTlevelsp actorLevel = LevelSpReader.GetInstance().GetTable(levelID);
        rewardPanelFuture.gameObject.SetActive(true);
        rewardPanelTittleTxt.text = LocalizationManager.GetInstance().GetString(actorLevel.name);
        energyNumTxtFuture.text = actorLevel.cost + string.Empty;
        rewardIconFuture[0].RemoveSubView("Num");
        // Follows ShowRewardPanel's reward rules, except that extra slots toggle through their
        // parents, money hides both extra slots, and the panel is not moved.
        if (actorLevel.money != 0)
        {
            rewardParentFuture.anchoredPosition = new Vector2(0, rewardParentFuture.anchoredPosition.y);
            rewardIconFuture[0].SetupIcon(LegendItemIcon.Create(new MoneyData(actorLevel.money)));
            rewardIconFuture[0].AddSubView("Num", new LegendSubNumIcon(actorLevel.money, "FFFFFFFF"));
            rewardIconFuture[1].transform.parent.gameObject.SetActive(false);
            rewardIconFuture[2].transform.parent.gameObject.SetActive(false);


        }
        else
        {
            if (int.Parse(actorLevel.drop_icon1) < 3000)
            {
                PCharacter pc = new PCharacter();
                pc.characterId = int.Parse(actorLevel.drop_icon1);
                pc.lv = 1;
                LegendCharIcon icon = (LegendCharIcon)LegendCharIcon.Create(new CharacterData(pc, CharacterOwnership.Self, null));
                icon.enableLongTouchForDetail = false;
                rewardIconFuture[0].SetupIcon(icon);
            }
            else
            {
                rewardIconFuture[0].SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(int.Parse(actorLevel.drop_icon1), 1, false)));
            }

            if (!actorLevel.drop_icon2.Equals(string.Empty))
            {
                rewardIconFuture[1].SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(int.Parse(actorLevel.drop_icon2), 1, false)));
                rewardIconFuture[1].transform.parent.gameObject.SetActive(true);
            }
            else
            {
                rewardIconFuture[1].transform.parent.gameObject.SetActive(false);
            }

            if (!actorLevel.drop_icon3.Equals(string.Empty))
            {
                rewardIconFuture[2].SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(int.Parse(actorLevel.drop_icon3), 1, false)));
                rewardIconFuture[2].transform.parent.gameObject.SetActive(true);
            }
            else
            {
                rewardIconFuture[2].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    void OnRewardPanelFuture(GameObject obj)
    {
        // Hides the future reward panel, the same effect as its cancel button.
        rewardPanelFuture.SetActive(false);
    }
}
