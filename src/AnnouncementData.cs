/*
 * Turns one announcement object from JSON into a subject, start and expiry flags, a release date,
 * an optional banner and an ordered list of display items. Each display item is an
 * AnnouncementItemData wrapping a RichTextManager.RichTextData. While parsing, each image name it
 * meets is passed to UserData.AddAnnouncementImg, which skips empty and duplicate names. The two
 * extra constructors build entries directly and mark them started and not expired.
 */
using Libra.Unity.UI;
using System;
using LitJson;
using UnityEngine;
using System.Collections.Generic;
using Drarador.Unity.UI;

public class AnnouncementData
{
    public enum AnnoucementType
    {
        Announcement,
        Activity,
    }

    private List<AnnouncementItemData> m_AnnouncementItemList;
    private AnnoucementType m_AnnoucementType;

    private string m_Subject;

    private bool m_IsExpired;
    private bool m_IsStart;

    private string m_ReleaseDate;

    private BannerData m_BannerData;

    public AnnouncementData(JsonData jsonData)
    {
        // type is read without a key check. Only "hd" and "gg" are matched; any other value leaves
        // m_AnnoucementType at its default, Announcement, the enum's first member.
        string type = (string)jsonData["type"];
        if (type.Equals("hd"))
        {
            m_AnnoucementType = AnnoucementType.Activity;
        }
        else if (type.Equals("gg"))
        {
            m_AnnoucementType = AnnoucementType.Announcement;
        }

        m_Subject = (string)jsonData["subject"];

        // endtime and starttime are cast without a key check; an empty value means no expiry or
        // already started, respectively. Expiry needs network time strictly after the end, while
        // starting needs it equal to or later than the start.
        string endTime = (string)jsonData["endtime"];
        if (string.IsNullOrEmpty(endTime))
        {
            m_IsExpired = false;
        }
        else
        {
            DateTime localEndTime = DateTime.Parse(endTime, System.Globalization.CultureInfo.InvariantCulture);
            m_IsExpired = TimeUtil.GetNetworkTime() > localEndTime;
        }

        string startTime = (string)jsonData["starttime"];
        if (string.IsNullOrEmpty(startTime))
        {
            m_IsStart = true;
        }
        else
        {
            DateTime localStartTime = DateTime.Parse(startTime, System.Globalization.CultureInfo.InvariantCulture);
            m_IsStart = TimeUtil.GetNetworkTime() >= localStartTime;
            // The release date comes only from a start time, written as year, month and day
            // separated by dots; without a start time it stays null.
            m_ReleaseDate = localStartTime.ToString("yyyy.MM.dd");
        }

        List<AnnouncementItemData> announcementItemDataList = new List<AnnouncementItemData>();

        // A non-empty poster becomes the banner, carrying this announcement as its param. It also
        // becomes the first display item, an ImageTitle showing the poster image.
        string img = (string)jsonData["poster"];
        if (!string.IsNullOrEmpty(img))
        {
            m_BannerData = new BannerData(img, this);
            RichTextManager.RichTextData richTextData = new RichTextManager.RichTextData();
            richTextData.imgName = m_BannerData.posterName;
            richTextData.rawImgUrl = m_BannerData.posterUrl;
            announcementItemDataList.Add(new AnnouncementItemData(AnnouncementItemData.ItemType.ImageTitle, richTextData));

            UserData.GetInstance().AddAnnouncementImg(m_BannerData.posterName);
        }

        // Without a textlist key the item list is never assigned, so announcementItemList returns
        // null even when a poster item was built above.
        if (jsonData.Keys.Contains("textlist"))
        {
            JsonData content = jsonData["textlist"];
            for (int i = 0, imax = content.Count; i < imax; i++)
            {
                RichTextManager.RichTextData richTextData = new RichTextManager.RichTextData();

                AnnouncementItemData itemData = null;

                // Each entry's type selects the item kind. An unknown type leaves itemData null,
                // and that null is still added, so consumers of the list meet it in order.
                string txtType = (string)content[i]["type"];
                string txtElement = (string)content[i]["text"];
                // subtitle1 stores the unsplit icon string as both the image name and the URL,
                // while only the name part from SplitImgUrl, index 0, is registered with UserData.
                if (txtType.Equals("subtitle1"))
                {
                    // 有标题栏其实是一个文本带图片的东西
                    string icon = (string)content[i]["icon"];
                    string[] imgDesc = RichTextManager.SplitImgUrl(icon);

                    UserData.GetInstance().AddAnnouncementImg(imgDesc[0]);

                    richTextData.txtStr = txtElement;
                    richTextData.rawImgUrl = icon;
                    richTextData.imgName = icon;

                    itemData = new AnnouncementItemData(AnnouncementItemData.ItemType.Title, richTextData);
                }
                else if (txtType.Equals("subtitle2"))
                {
                    // 有标题栏其实是一个文本带图片的东西
                    string icon = (string)content[i]["icon"];
                    string[] imgDesc = RichTextManager.SplitImgUrl(icon);

                    UserData.GetInstance().AddAnnouncementImg(imgDesc[0]);

                    // subtitle2 splits the icon into a name (index 0) and a URL (index 1), the
                    // same way BannerData does for posters.
                    string[] imgInfo = RichTextManager.SplitImgUrl(icon);
                    richTextData.imgName = imgInfo[0];
                    richTextData.rawImgUrl = imgInfo[1];
                    richTextData.txtStr = txtElement;

                    itemData = new AnnouncementItemData(AnnouncementItemData.ItemType.Subtitle, richTextData);
                }
                else if (txtType.Equals("image"))
                {
                    string[] imgInfo = RichTextManager.SplitImgUrl(txtElement);
                    richTextData.imgName = imgInfo[0];
                    richTextData.rawImgUrl = imgInfo[1];

                    // redirect is optional; when present it is stored in the hyperlink field
                    // alongside the image.
                    if (content[i].Keys.Contains("redirect"))
                    {
                        richTextData.hyperlink = (string)content[i]["redirect"];
                    }

                    UserData.GetInstance().AddAnnouncementImg(imgInfo[0]);

                    itemData = new AnnouncementItemData(AnnouncementItemData.ItemType.ContentImg, richTextData);
                }
                else if (txtType.Equals("text"))
                {
                    richTextData.txtStr = txtElement;
                    itemData = new AnnouncementItemData(AnnouncementItemData.ItemType.Content, richTextData);
                }
                else if (txtType.Equals("link"))
                {
                    // For links, tag is the visible text and text holds the link target.
                    string tag = (string)content[i]["tag"];
                    richTextData.txtStr = tag;
                    richTextData.hyperlink = txtElement;
                    itemData = new AnnouncementItemData(AnnouncementItemData.ItemType.Link, richTextData);
                }
                announcementItemDataList.Add(itemData);
            }

            m_AnnouncementItemList = announcementItemDataList;
        }
    }

    /// <summary>
    /// Builds an entry with no banner, no item list and the default type, Announcement.
    /// </summary>
    public AnnouncementData(string name, string data)
    {
        m_Subject = name;
        m_ReleaseDate = data;
        m_IsStart = true;
        m_IsExpired = false;
    }

    /// <summary>
    /// Same as the two-argument form, but it keeps the caller's list object itself, so later
    /// changes to that list show through announcementItemList.
    /// </summary>
    public AnnouncementData(string name, string data, List<AnnouncementItemData> itemDataList)
    {
        m_Subject = name;
        m_ReleaseDate = data;
        m_IsStart = true;
        m_IsExpired = false;
        m_AnnouncementItemList = itemDataList;
    }

    public AnnoucementType annoucementType { get { return m_AnnoucementType; } }

    public string subject { get { return m_Subject; } }

    public bool isExpired { get { return m_IsExpired; } }
    public bool isStart { get { return m_IsStart; } }

    public string releasedate { get { return m_ReleaseDate; } }

    public BannerData banner { get { return m_BannerData; } }

    public List<AnnouncementItemData> announcementItemList { get { return m_AnnouncementItemList; } }
}
