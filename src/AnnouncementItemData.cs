/*
 * Pairs a display kind with the rich-text data for one announcement row; both are set once in the
 * constructor and read through properties.
 */
using Libra.Unity.UI;
using LitJson;
using UnityEngine;
using Drarador.Unity.UI;

public class AnnouncementItemData
{
    /// <summary>
    /// AnnouncementData picks the kind from the JSON entry type: ImageTitle for the poster, Title
    /// for subtitle1, Subtitle for subtitle2, and ContentImg, Content and Link for image, text and
    /// link.
    /// </summary>
    public enum ItemType
    {
        ImageTitle,
        Title,
        Subtitle,
        Content,
        ContentImg,
        Link,
    }

    private AnnouncementItemData.ItemType m_ItemType;
    private RichTextManager.RichTextData m_RichTextData;

    public AnnouncementItemData(ItemType itemType, RichTextManager.RichTextData data)
    {
        m_ItemType = itemType;
        m_RichTextData = data;
    }

    public ItemType itemType { get { return m_ItemType; } }
    public RichTextManager.RichTextData richTextData { get { return m_RichTextData; } }
}
