/*
 * Fills one store entry from StoreData. SetData keeps the data and loads the entry's picture
 * through the image getter. It then sets the lock text, mask and lock image from the store type
 * and, last, from the player's level against the unlock level.
 */
using static g.txt.TXTFactory;
using Libra.Unity;
using Libra.Unity.UI;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Drarador.Unity.UI;

public class ComStoreItem :MonoBehaviour
{

    //剩余时间栏
    public GameObject surplusObj;
    //剩余时间
    public Text groupSurplus;
    public Image groupsImg;
    public RawImageGetter m_ImgGetter;
    public Image lockImg;
    public Image maskObj;
    public Text lockText;
    public StoreData storeData;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(StoreData storeData)
    {
        this.storeData = storeData;
        // SplitImgUrl returns parts that LoadImage takes in reverse order: the second part first,
        // then the first.
        string[] urlName = RichTextManager.SplitImgUrl(storeData.mm.pic_url);
        m_ImgGetter.LoadImage(urlName[1], urlName[0], string.Empty);
        switch (this.storeData.storeType)
        {
            case ShopData.ShopType.Event:
            case ShopData.ShopType.DungeonEvent:
                DateTime nowTime = TimeUtil.GetNetworkTime();
                // The window includes openTime and excludes closeTime. Inside it the text shows
                // both dates as month.day, e.g. 03.05 and 03.12.
                if (nowTime >= this.storeData.openTime && nowTime < this.storeData.closeTime)
                {
                    this.lockText.text = LocalizationManager.GetInstance().GetString("${UI_SHOP_14}", this.storeData.openTime.ToString("MM.dd"), this.storeData.closeTime.ToString("MM.dd"));
                    this.lockText.gameObject.SetActive(true);
                }
                else
                {
                    // Outside the window the entry is masked and locked, with no text.
                    this.maskObj.gameObject.SetActive(true);
                    this.lockImg.gameObject.SetActive(true);
                    this.lockText.gameObject.SetActive(false);
                }
                break;
            case ShopData.ShopType.Energy:
                this.lockText.gameObject.SetActive(false);
                break;
            case ShopData.ShopType.Function:
                this.lockText.gameObject.SetActive(false);
                break;
            case ShopData.ShopType.Arena:
                this.lockText.gameObject.SetActive(false);
                break;
            case ShopData.ShopType.Dungeon:
                this.lockText.gameObject.SetActive(false);
                break;
            case ShopData.ShopType.Collection:
                this.lockText.gameObject.SetActive(false);
                break;
        }
        // Runs after the type switch so the level lock wins. With unlockLevel 20 and player level
        // 15, the text becomes "Lv.20" even if an event date text was set.
        if (GameData.GetInstance().playerLv < this.storeData.unlockLevel)
        {
            this.maskObj.gameObject.SetActive(true);
            this.lockImg.gameObject.SetActive(true);
            this.lockText.gameObject.SetActive(true);
            this.lockText.text = "Lv." + this.storeData.unlockLevel;
        }
    }
}
