/*
 * Shows the announcement list with two type tabs, a banner strip and a never-show toggle. Refresh
 * reads the announcements from GameData and builds the list with this object as filter handler, so
 * IsFilter is asked about each item against the active tab. Refresh then passes the banners of
 * those announcements to ComBanner. Taps on a list entry or on a banner both go out through
 * onTapAnnouncement as AnnouncementData. An index stored with PreOpenAnnouncement is opened at the
 * end of the next Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

using UnityEngine.Events;

using Libra.Unity.UI;
using Drarador.Unity.UI;



public class UIAnnouncementList : MonoBehaviour, ComIconLayoutGroup.IFilterHandler

{

    [SerializeField]

    Button m_BtnEsc;



    [SerializeField]

    Toggle m_TglAnnouncement;

    [SerializeField]

    Toggle m_TglActivity;

    [SerializeField]

    ComIconLayoutGroup m_AnnouncementLayout;

    [SerializeField]

    ComBanner m_ComBanner;

    [SerializeField]

    Toggle m_TglNeverShow;



    /// <summary>
    /// Empty default so Invoke does not fail before the owner assigns a handler.
    /// </summary>
    public UnityAction<AnnouncementData> onTapAnnouncement = delegate (AnnouncementData a)

    {

    };



    private Dictionary<GameObject, AnnouncementData> m_AnnouncementDataDic = new Dictionary<GameObject, AnnouncementData>();



    /// <summary>
    /// Index into GameData's announcement list to open on the next Refresh; -1 means none.
    /// </summary>
    private int preOpenAnnouncement = -1;



    /// <summary>
    /// Setter only; each assignment adds another listener to the never-show toggle, which receives
    /// the toggle's new isOn value.
    /// </summary>
    public UnityAction<bool> onSwitchNeverShow

    {

        set

        {

            m_TglNeverShow.onValueChanged.AddListener(value);

        }

    }



    public UnityAction onTapEsc

    {

        set

        {

            m_BtnEsc.onClick.AddListener(value);

        }

    }



    /// <summary>
    /// Returns false for an item whose type matches a tab that is on, and true otherwise. For
    /// example, an Activity item gives true while only the Announcement tab is on. The cast
    /// requires every icon in the layout to carry AnnouncementData.
    /// </summary>
    public bool IsFilter(IconView iconView)

    {

        AnnouncementData data = (AnnouncementData)iconView.obj;

        if (data.annoucementType == AnnouncementData.AnnoucementType.Announcement && m_TglAnnouncement.isOn)

        {

            return false;

        }

        if (data.annoucementType == AnnouncementData.AnnoucementType.Activity && m_TglActivity.isOn)

        {

            return false;

        }

        return true;

    }



    public void Init()

    {

    }



    public void Refresh()

    {

        // The same list feeds both the announcement layout and the banner strip.
        List<AnnouncementData> announcementList = GameData.GetInstance().GetAnnouncementDataList();



        m_AnnouncementLayout.SetIconData(LegendAnouncementIcon.CreateViewList(announcementList));

        ComSingleSelectOnlyTap comSingleSelect = ComSelect.Build<ComSingleSelectOnlyTap>(m_AnnouncementLayout.gameObject, true);

        comSingleSelect.onSelect = delegate (IconView iconView)

        {

            AnnouncementData data = (AnnouncementData)iconView.obj;

            onTapAnnouncement.Invoke(data);

        };

        m_AnnouncementLayout.SetSelectHandler(comSingleSelect);

        m_AnnouncementLayout.SetFilterHandler(this);

        m_AnnouncementLayout.Build(true, false);



        // Only announcements that carry a banner add one, so banner index i need not match
        // announcement index i. For example, with banners on announcements 0 and 2, the strip has
        // two points, numbered 0 and 1.
        List<BannerData> bannerList = new List<BannerData>();

        foreach (AnnouncementData announcement in announcementList)

        {

            if (announcement.banner != null)

            {

                bannerList.Add(announcement.banner);

            }

        }



        m_ComBanner.Refresh(bannerList);



        // Runs after the list is built, and the index must be less than the announcement count.
        // With 3 announcements and an index of 1, the second one is opened and the index returns
        // to -1, so later refreshes do not reopen it.
        if (preOpenAnnouncement != -1) {

            
            List<AnnouncementData> announcementDataList = GameData.GetInstance().GetAnnouncementDataList();
            onTapAnnouncement.Invoke(announcementDataList[preOpenAnnouncement]);
            preOpenAnnouncement = -1;


        }

    }



    public void PreOpenAnnouncement(int index) {

        preOpenAnnouncement = index;

    }



    private void Awake()

    {



        // The toggle starts as the inverse of the stored preference, and the listener from
        // LogicAnnouncementList writes the inverse back, so on stores false in
        // showAnnouncementWhenLogin.
        m_TglNeverShow.isOn = !UserData.GetInstance().showAnnouncementWhenLogin;

        m_TglAnnouncement.onValueChanged.AddListener(delegate (bool isOn)

        {

            // Only the toggle being switched on rebuilds the list, so IsFilter sees the new tab
            // state. A toggle turning off causes no rebuild.
            if (isOn)

            {

                m_AnnouncementLayout.Build(true, false);

            }

        });

        m_TglActivity.onValueChanged.AddListener(delegate (bool isOn)

        {

            if (isOn)

            {

                m_AnnouncementLayout.Build(true, false);

            }

        });

        // These banners come from announcements, so their param is read as AnnouncementData and
        // opened like a list entry.
        m_ComBanner.onTapBanner = delegate (BannerData bannerData)

        {

            onTapAnnouncement.Invoke((AnnouncementData)bannerData.param);

        };

    }



    /// <summary>
    /// Builds one sample announcement with eleven items of types ImageTitle, Title, Subtitle,
    /// ContentImg and Content, none of them Link. The two image items set only imgName and
    /// rawImgUrl, and the others set only txtStr.
    /// </summary>
    List<AnnouncementData> CreateTest()

    {



        List<AnnouncementItemData> itemList = new List<AnnouncementItemData>();



        RichTextManager.RichTextData richTextdata1 = new RichTextManager.RichTextData();

        richTextdata1.imgName = "180621zshwqbhpwas7wyys.jpg";

        richTextdata1.rawImgUrl = "http://www.gameres.com/data/attachment/forum/201706/28/";

        RichTextManager.RichTextData richTextdata2 = new RichTextManager.RichTextData();

        richTextdata2.txtStr = "<img src = \"icon_tabhint\"></img>二级标题";

        RichTextManager.RichTextData richTextdata3 = new RichTextManager.RichTextData();

        richTextdata3.txtStr = "<img src = \"icon_tabhint\"></img>三级标题";

        RichTextManager.RichTextData richTextdata4 = new RichTextManager.RichTextData();

        richTextdata4.imgName = "yinv.jpg";

        richTextdata4.rawImgUrl = "http://static.hdslb.com/gamecms/img/ma/index/";

        RichTextManager.RichTextData richTextdata5 = new RichTextManager.RichTextData();

        richTextdata5.txtStr = "这是内容详情      这是内容详情这是内容详情这是内容详情这是内容详情这是内容详情这是内容详情这是内容详情";

        RichTextManager.RichTextData richTextdata5_8 = new RichTextManager.RichTextData();

        richTextdata5_8.txtStr = "传送门";

        RichTextManager.RichTextData richTextdata6 = new RichTextManager.RichTextData();

        richTextdata6.txtStr = "二级标题";

        RichTextManager.RichTextData richTextdata7 = new RichTextManager.RichTextData();

        richTextdata7.txtStr = "三级标题";

        RichTextManager.RichTextData richTextdata8 = new RichTextManager.RichTextData();

        richTextdata8.txtStr = "<size=36>这里是正文内容</size>\r\n<color=#990033>红色的字</color>\r\n<b><i><size=36>粗体斜体的大字</size></i></b>";

        RichTextManager.RichTextData richTextdata9 = new RichTextManager.RichTextData();

        richTextdata9.txtStr = "三级标题";

        RichTextManager.RichTextData richTextdata10 = new RichTextManager.RichTextData();

        richTextdata10.txtStr = "我是内容我是内容";



        itemList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.ImageTitle, richTextdata1));

        itemList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.Title, richTextdata2));

        itemList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.Subtitle, richTextdata3));

        itemList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.ContentImg, richTextdata4));

        itemList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.Content, richTextdata5));

        itemList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.Content, richTextdata5_8));

        itemList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.Title, richTextdata6));

        itemList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.Subtitle, richTextdata7));

        itemList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.Content, richTextdata8));

        itemList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.Subtitle, richTextdata9));

        itemList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.Content, richTextdata10));



        AnnouncementData announceData = new AnnouncementData("测试标题", "2017.07.30", itemList);

        List<AnnouncementData> announceDataList = new List<AnnouncementData>();

        announceDataList.Add(announceData);



        return announceDataList;

    }

}
