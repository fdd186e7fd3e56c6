/*
 * Builds the detail view of one announcement. Refresh sets the title and date, then turns each
 * announcement item into a copy of one of five hidden templates, chosen by item type and placed in
 * order under the content layout. Image items load through a RawImageGetter, and text items go
 * into Text or RichText. ContentImg and Link items that carry a hyperlink become buttons that
 * report the link through onTapUrl. Awake hides the templates so that only the copies appear.
 */
using UnityEngine;

using Libra.Unity.UI;

using UnityEngine.Events;

using System.Collections.Generic;

using UnityEngine.UI;
using Drarador.Unity.UI;



public class UIAnnouncement : BaseUGUI

{

    [SerializeField]

    private Button m_BtnEsc;

    [SerializeField]

    private RichText m_RichTxtTitle;

    [SerializeField]

    private Text m_TxtTitle;

    [SerializeField]

    private Text m_TxtDate;



    [SerializeField]

    GameObject m_TemplateImgTitle;

    [SerializeField]

    GameObject m_TemplateTitle;

    [SerializeField]

    GameObject m_TemplateSubtitle;

    [SerializeField]

    GameObject m_TemplateImg;

    [SerializeField]

    GameObject m_TemplateContent;



    [SerializeField]

    Transform m_LayoutContent;



    /// <summary>
    /// Empty default so the item buttons can call it before a handler is assigned.
    /// </summary>
    public UnityAction<string> onTapUrl = delegate (string url)

    {



    };



    /// <summary>
    /// Setter only; each assignment adds another listener to the Esc button rather than replacing
    /// the previous one.
    /// </summary>
    public UnityAction onTapEsc

    {

        set

        {

            m_BtnEsc.onClick.AddListener(value);

        }

    }



    public void Refresh(AnnouncementData announcementData)

    {

        m_RichTxtTitle.SetRichText(announcementData.subject);

        m_TxtDate.text = announcementData.releasedate;



        List<AnnouncementItemData> itemDataList = announcementData.announcementItemList;



        // Each copy is appended as the last child of the layout, so the list order is the order on
        // screen.
        foreach (AnnouncementItemData itemData in itemDataList)

        {

            GameObject itemObj = null;

            switch (itemData.itemType)

            {

                // Instantiated copies keep the template's inactive state set in Awake, so each
                // case activates its copy before filling it.
                case AnnouncementItemData.ItemType.ImageTitle:

                    itemObj = Instantiate(m_TemplateImgTitle);

                    itemObj.SetActive(true);

                    itemObj.GetComponentInChildren<RawImageGetter>().LoadImage(itemData.richTextData.rawImgUrl, itemData.richTextData.imgName, string.Empty);                  

                    break;

                case AnnouncementItemData.ItemType.Title:

                    itemObj = Instantiate(m_TemplateTitle);

                    itemObj.SetActive(true);

                    itemObj.GetComponentInChildren<RichText>().SetRichText(itemData.richTextData.txtStr);

                    break;

                case AnnouncementItemData.ItemType.Subtitle:

                    itemObj = Instantiate(m_TemplateSubtitle);

                    itemObj.SetActive(true);

                    itemObj.GetComponentInChildren<Text>().text = itemData.richTextData.txtStr;

                    // A subtitle loads an image only when its URL is not the empty string;
                    // otherwise it shows text alone.
                    if (itemData.richTextData.rawImgUrl != string.Empty)

                    {

                        itemObj.GetComponentInChildren<RawImageGetter>().LoadImage(itemData.richTextData.rawImgUrl, itemData.richTextData.imgName, string.Empty);

                    }

                    break;

                case AnnouncementItemData.ItemType.ContentImg:

                    itemObj = Instantiate(m_TemplateImg);

                    itemObj.SetActive(true);

                    itemObj.GetComponentInChildren<RawImageGetter>().LoadImage(itemData.richTextData.rawImgUrl, itemData.richTextData.imgName, string.Empty);

                    this._SetUrlListener(itemObj, itemData);

                    break;

                case AnnouncementItemData.ItemType.Content:

                    itemObj = Instantiate(m_TemplateContent);

                    itemObj.SetActive(true);

                    itemObj.GetComponentInChildren<Text>().text = itemData.richTextData.txtStr;

                    break;

                // Link reuses the plain content template; only the click listener sets it apart
                // from Content.
                case AnnouncementItemData.ItemType.Link:

                    itemObj = Instantiate(m_TemplateContent);

                    itemObj.SetActive(true);

                    itemObj.GetComponentInChildren<Text>().text = itemData.richTextData.txtStr;

                    this._SetUrlListener(itemObj, itemData);

                    break;

                default:

                    break;

            }

            // SetParent keeps the world transform by default, so the scale is reset to one to fit
            // the layout.
            itemObj.transform.SetParent(m_LayoutContent);

            itemObj.transform.localScale = Vector3.one;

        }

    }



    void Awake()

    {

        m_TemplateImgTitle.SetActive(false);

        m_TemplateImg.SetActive(false);

        m_TemplateTitle.SetActive(false);

        m_TemplateSubtitle.SetActive(false);

        m_TemplateContent.SetActive(false);

    }



    void _SetUrlListener(GameObject obj, AnnouncementItemData itemData)

    {

        // Without a hyperlink no Button is added, and the item stays non-interactive. The delegate
        // captures itemData, so each button reports its own link.
        if (!string.IsNullOrEmpty(itemData.richTextData.hyperlink))

        {

            Button btn = obj.AddComponent<Button>();

            // With no transition, tapping the item causes no tint change.
            btn.transition = Selectable.Transition.None;

            btn.onClick.AddListener(

                delegate () {

                    onTapUrl(itemData.richTextData.hyperlink);

                }

                );

        }

    }

}    
