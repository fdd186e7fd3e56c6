/*
 * Opens the login banner screen. Tapping a banner sends its param, cast to string, to
 * HyperLinkProcessor. The never-show toggle stores its inverse in showBannerWhenLogin. IsDisplayed
 * is set once the screen is destroyed.
 */
using UnityEngine;


using Libra.Unity.UI;



public class LogicBanner : LIBUnityUIObj<UIBanner>

{

    public static bool IsDisplayed;



    protected override void OnCreate()

    {

        base.OnCreate();

        SetPrefab("UI/System/UIBanner", string.Empty);



        UIScript.onTapEsc = this.Finish;

        UIScript.onTapBanner = delegate (BannerData bannerData)

        {

            // Here param must hold a string, whereas UIAnnouncementList reads the same field as
            // AnnouncementData.
            HyperLinkProcessor.Process((string)bannerData.param);

        };

        UIScript.onSwitchNeverShow = delegate (bool isOn)

        {

            UserData.GetInstance().showBannerWhenLogin = !isOn;

        };



        UIScript.Refresh();

    }



    protected override void OnDestroy()

    {

        base.OnDestroy();



        LogicBanner.IsDisplayed = true;

    }

}
