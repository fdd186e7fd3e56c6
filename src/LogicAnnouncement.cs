/*
 * Opens the single-announcement screen for the data given at construction. It closes on Esc and
 * passes tapped links to HyperLinkProcessor. The handlers are assigned after SetPrefab and before
 * Refresh fills in the content.
 */
using UnityEngine;


using Libra.Unity.UI;

using Libra.Unity;



public class LogicAnnouncement : LIBUnityUIObj<UIAnnouncement>

{

    AnnouncementData m_AnnouncementData;



    public LogicAnnouncement(AnnouncementData data)

    {

        m_AnnouncementData = data;

    }



    protected override void OnCreate()

    {

        base.OnCreate();



        SetPrefab("UI/System/UIAnnouncement", string.Empty);



        UIScript.onTapEsc = this.Finish;

        UIScript.onTapUrl = delegate (string url)

        {

            HyperLinkProcessor.Process(url);

        };



        UIScript.Refresh(m_AnnouncementData);

    }



    protected override bool GetPop()

    {

        return true;

    }

}
