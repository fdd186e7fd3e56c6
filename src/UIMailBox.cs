/*
 * Shows the mailbox as a list paged four mails at a time. The dropdown picks which mails are
 * listed, and the toggles pick a mail type filter. BuildList rebuilds everything: the selector,
 * the chosen and sorted mail list, the icons, a fresh filter and the page labels. Refresh also
 * rebuilds the layout, and the Show methods turn on their toggle after building. The page buttons
 * only move the layout's start index and rebuild it, without rebuilding the list.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using System.Collections.Generic;

public class UIMailBox:MonoBehaviour
{
    private int currentType = 0;
    [SerializeField]
    private Button m_BtnEsc ;
    /// <summary>
    /// AddListener stacks handlers, so each assignment adds one more rather than replacing the
    /// last.
    /// </summary>
    public UnityEngine.Events.UnityAction onTapEsc
    {
        set{ m_BtnEsc.onClick.AddListener(value); }
    }

    [SerializeField]
    private Button m_BtnReadAllMails ;
    public UnityEngine.Events.UnityAction onTapReadAllMails
    {
        set{ m_BtnReadAllMails.onClick.AddListener(value); }
    }

    [SerializeField]
    private ComIconLayoutGroup m_Layout ;

    [SerializeField]
    private Toggle m_TglAll ;
    [SerializeField]
    private Toggle m_TglSystem ;
    [SerializeField]
    private Toggle m_TglFriend ;

    [SerializeField]
    private Dropdown mailClassify;

    public RectTransform scrollView;
    public Button rightBtn;
    public Button leftBtn;
    public Button rightMaxBtn;
    public Button leftMaxBtn;
    public Text maxPage;
    public Text nowPage;
    /// <summary>
    /// Mails per page. All page and start index arithmetic divides or multiplies by this.
    /// </summary>
    private int pageNum = 4 ;

    private MailFilter m_Filter ;

    public ComSelectMail.MailAction onTapMailConent = (MailData a) => { };
    #region Public Method	
    public void Refresh()
    {
        BuildList();
        m_Layout.Build();
    }

    public void ShowAll()
    {
        BuildList();
        m_TglAll.isOn = true ;
    }

    public void ShowSystem()
    {
        BuildList();
        m_TglSystem.isOn = true ;
    }

    public void ShowFriend()
    {
        BuildList();
        m_TglFriend.isOn = true ;
    }
    #endregion Public Method

    #region Private

    /// <summary>
    /// Starts as the GameData mail list and is swapped or refilled by GetCurrentMailDataList.
    /// </summary>
    private List<MailData> currentMailDataList = GameData.GetInstance().GetMailDataList();

    void Awake()
    {
        rightBtn.onClick.AddListener(() =>
        {
            // Moves to the start of the next page. For example, start index 5 gives (1 + 1) * 4 =
            // 8, shown as page 3. If 8 is not below the icon count, nothing changes.
            int mailIndex = (m_Layout.iconScrollRect.startIconIndex / pageNum + 1) * pageNum;
            if (mailIndex >= m_Layout.sortedIconViewList.Count)
            {
                return;
            }
            m_Layout.iconScrollRect.TurnToTop();
            m_Layout.iconScrollRect.startIconIndex = mailIndex;
            m_Layout.Build(false, false);
            nowPage.text = ((mailIndex / pageNum) + 1).ToString();
        });

        leftBtn.onClick.AddListener(() =>
        {
            // Moves to the start of the previous page. Start index 9 gives (2 - 1) * 4 = 4, page
            // 2. From the first page the result is -4, which is clamped to 0.
            int mailIndex = (m_Layout.iconScrollRect.startIconIndex / pageNum - 1) * pageNum;
            if (mailIndex < 0)
            {
                mailIndex = 0;
            }
            m_Layout.iconScrollRect.TurnToTop();
            m_Layout.iconScrollRect.startIconIndex = mailIndex;
            m_Layout.Build(false, false);
            nowPage.text = ((mailIndex / pageNum) + 1).ToString();
        });

        leftMaxBtn.onClick.AddListener(() =>
        {
            m_Layout.iconScrollRect.TurnToTop();
            m_Layout.Build(true, false);
            // Uses the same rule as BuildList: with fewer than pageNum mails (say 3 / 4 = 0), the
            // label reads 0.
            if (currentMailDataList.Count / pageNum == 0)
            {
                nowPage.text = "0";
            }
            else
            {
                nowPage.text = "1";
            }
        });

        rightMaxBtn.onClick.AddListener(() =>
        {
            // Start of the last page, e.g. 10 mails give 2*4 = 8, shown as page 3. An exact
            // multiple, such as 8 mails, gives 1*4 = 4, shown as page 2.
            int mailIndex = ((m_Layout.sortedIconViewList.Count - 1) / pageNum) * pageNum;
            // With no icons, (0 - 1) / 4 truncates toward zero in C#, so the index is 0 and the
            // page label reads 1.
            m_Layout.iconScrollRect.TurnToTop();
            m_Layout.iconScrollRect.startIconIndex = mailIndex;
            m_Layout.Build(false, false);
            nowPage.text = ((mailIndex / pageNum) + 1).ToString();
        });

        // These handlers act only when a toggle turns on. They change m_Filter, which BuildList
        // creates, so BuildList must have run before a toggle changes.
        m_TglAll.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                m_Filter.SetFilter(MailFilter.FilterType.All);
                m_Layout.Build();
            }
        });

        m_TglSystem.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                m_Filter.SetFilter(MailFilter.FilterType.System);
                m_Layout.Build();
            }
        });

        m_TglFriend.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                m_Filter.SetFilter(MailFilter.FilterType.Friend);
                m_Layout.Build();
            }
        });

        // The options are added in the order of GetCurrentMailDataList's cases 0 to 3. The caption
        // is set by hand, because assigning a value that has not changed does not fire
        // onValueChanged.
        mailClassify.options.Add(new Dropdown.OptionData(LocalizationManager.GetInstance().GetString("${UI_CHA_15}")));
        mailClassify.options.Add(new Dropdown.OptionData(LocalizationManager.GetInstance().GetString("${UI_MENU_1}")));
        mailClassify.options.Add(new Dropdown.OptionData(LocalizationManager.GetInstance().GetString("${UI_MENU_2}")));
        mailClassify.options.Add(new Dropdown.OptionData(LocalizationManager.GetInstance().GetString("${UI_MENU_3}")));
        mailClassify.value = 0;
        mailClassify.captionText.text = mailClassify.options[0].text;

        mailClassify.onValueChanged.AddListener(TapOption);
    }

    /// <summary>
    /// Stores the dropdown index as the list type, then rebuilds the list for it.
    /// </summary>
    private void TapOption(int i)
    {
        Debug.LogError(mailClassify.options[i].text);
        currentType = i;
        Refresh();
    }

    /// <summary>
    /// Case 0 takes the whole GameData list. Case 1 keeps mails whose first warehouse entry has
    /// type 0. Case 2 keeps type 1 entries whose item is EquipmentData. Case 3 keeps type 1 entries
    /// that are not equipment. Any other i leaves the list empty after the Clear. Cases 1 to 3 read
    /// mailWarehouses[0], so each mail needs at least one entry.
    /// </summary>
    public void GetCurrentMailDataList(int i)
    {
        List<MailData> allMailData = GameData.GetInstance().GetMailDataList();
        currentMailDataList.Clear();
        switch (i)
        {
            case 0:
                currentMailDataList = GameData.GetInstance().GetMailDataList();
                break;

            case 1:
                for (int mailCount = 0; mailCount < allMailData.Count; mailCount++)
                {
                    if (allMailData[mailCount].m_PMail.mailWarehouses[0].type == 0)
                    {
                        currentMailDataList.Add(allMailData[mailCount]);
                    }
                }
                break;

            case 2:
                for (int mailCount = 0; mailCount < allMailData.Count; mailCount++)
                {
                    if (allMailData[mailCount].m_PMail.mailWarehouses[0].type == 1)
                    {
                        // The item is built only to test its runtime type. The count is cast to
                        // short for Create.
                        var itemData = BaseTxtItemData.Create(allMailData[mailCount].m_PMail.mailWarehouses[0].targetId, (short)allMailData[mailCount].m_PMail.mailWarehouses[0].targetNum, false);
                        if (itemData is EquipmentData)
                        {
                            currentMailDataList.Add(allMailData[mailCount]);
                        }
                    }
                }
                break;

            case 3:
                for (int mailCount = 0; mailCount < allMailData.Count; mailCount++)
                {
                    if (allMailData[mailCount].m_PMail.mailWarehouses[0].type == 1)
                    {
                        var itemData = BaseTxtItemData.Create(allMailData[mailCount].m_PMail.mailWarehouses[0].targetId, (short)allMailData[mailCount].m_PMail.mailWarehouses[0].targetNum, false);
                        if (itemData is EquipmentData)
                        {
                            continue;
                        }
                        else
                        {
                            currentMailDataList.Add(allMailData[mailCount]);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// A new selector and a new filter are built on every call, and the filter follows whichever
    /// toggle is on.
    /// </summary>
    private void BuildList()
    {
        {
            var obj = ComSelect.Build<ComSelectMail>(m_Layout.gameObject);
            obj.onSelectMail = onTapMailConent;

            // The list must be chosen and sorted before the icons are made, because the icon order
            // follows it.
            GetCurrentMailDataList(currentType);
            MailData.Sort(currentMailDataList);

            m_Layout.SetSelectHandler(obj);
            var iconList = LegendMailIcon.Create(currentMailDataList);
            m_Layout.SetIconData(iconList);

            m_Filter = new MailFilter();
            // When several toggles are on, System wins over Friend, and Friend over All.
            m_Filter.SetFilter(m_TglSystem.isOn ? MailFilter.FilterType.System : (m_TglFriend.isOn ? MailFilter.FilterType.Friend : MailFilter.FilterType.All));
            m_Layout.SetFilterHandler(m_Filter);
        }

        // Ceiling of count / pageNum: 10 mails gives 2 + 1 = 3 pages, 8 gives 2, and 0 gives 0.
        if (currentMailDataList.Count % pageNum > 0)
        {
            maxPage.text = ((currentMailDataList.Count / pageNum) + 1) + "";
        }
        else
        {
            maxPage.text = (currentMailDataList.Count / pageNum) + "";
        }
        // The label reads 0 when fewer than pageNum mails are listed (3 / 4 = 0), otherwise 1.
        if (currentMailDataList.Count / pageNum == 0)
        {
            nowPage.text = "0";
        }
        else
        {
            nowPage.text = "1";
        }
    }

    /// <summary>
    /// IsFilter returns true for a mail whose type differs from the chosen one. With All, or any
    /// unlisted type, it returns false for every mail.
    /// </summary>
    private class MailFilter : ComIconLayoutGroup.IFilterHandler
    {
        public enum FilterType
        {
            All,

            System,

            Friend,
        }
        public FilterType m_FilterType ;

        public MailFilter()
        {

        }

        public void Init()
        {
        }

        public void SetFilter(FilterType filterType)
        {
            m_FilterType =  filterType ;
        }

        public bool IsFilter(IconView iconView)
        {
            // Casts the icon's obj to MailData, matching the icons LegendMailIcon.Create builds
            // from the mail list.
            return IsFilter((MailData)iconView.obj);
        }

        protected virtual bool IsFilter(MailData mailData)
        {
            switch (m_FilterType)
            {
                case FilterType.System:
                    return mailData.mailType != ConstantMailType.System ;

                case FilterType.Friend:
                    return mailData.mailType != ConstantMailType.Friend ;

                case FilterType.All:
                    return false ;
            }

            return false ;
        }
    }
    #endregion Privates
}
