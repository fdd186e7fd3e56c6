/*
 * Opens the announcement list screen and requests the current announcements from the server,
 * refreshing the list when the reply arrives. Tapping an entry opens a LogicAnnouncement for it,
 * and the never-show toggle stores its inverse in the login preference. A stored server refresh
 * time decides whether persisted announcement images are deleted before refreshing.
 */
using UnityEngine;


using System.Collections.Generic;

using Libra.Unity.UI;

using Libra.Unity;



public class LogicAnnouncementList : LIBUnityUIObj<UIAnnouncementList>

{

    public static bool IsDisplayed;



    /// <summary>
    /// Index of an announcement to open once the list loads; -1 means none. It must be set through
    /// TapAnnouncement before OnCreate, which hands it to the UI and resets it.
    /// </summary>
    public int preOpenIndex = -1;



    protected override void OnCreate()

    {

        base.OnCreate();

        SetPrefab("UI/System/UIAnnouncementList", string.Empty);



        UIScript.onTapEsc = this.Finish;

        UIScript.onTapAnnouncement = delegate (AnnouncementData data)

        {

            LegendRoot.GetInstance().ActiveObj(new LogicAnnouncement(data));

        };

        UIScript.onSwitchNeverShow = delegate (bool isOn)

        {

            UserData.GetInstance().showAnnouncementWhenLogin = !isOn;

        };



        NetworkManager.GetHandler().SendRequest(new SystemAnnouncementRequest());

        // The same message id is used to cancel this receiver in OnDestroy.
        NetworkManager.GetHandler().RegisterResponseReceiver(1065, OnMsgResponse);

        if (preOpenIndex != -1)

        {
            UIScript.PreOpenAnnouncement(preOpenIndex);
            preOpenIndex = - 1;



        }

    }



    public void TapAnnouncement(int index)

    {

        preOpenIndex = index;

    }



    protected override void OnDestroy()

    {

        base.OnDestroy();



        NetworkManager.GetHandler().CancelResponseReceiver(1065, OnMsgResponse);

        // Set when the screen closes, not when it opens.
        LogicAnnouncementList.IsDisplayed = true;

    }



    private void OnMsgResponse(LResponse response)

    {

        SystemAnnouncementResponse res = response as SystemAnnouncementResponse;

        Debug.Log("anncouncement refreshTime " + res.refreshTime);

        // When the server's refresh time differs from the stored one, the stored time is updated
        // and every persisted announcement image is deleted. The UI is refreshed in either case.
        if (res.refreshTime != UserData.GetInstance().lastRefreshAnnouncementTime) {

            Debug.Log("get new anncouncement");

            UserData.GetInstance().lastRefreshAnnouncementTime = res.refreshTime;

            List<string> persistentImgNameList = UserData.GetInstance().GetAnnouncementImgList();

            foreach (string name in persistentImgNameList) {

                LIBFile.DeletePersistentFile(name);

            }

        }

        UIScript.Refresh();

    }

}
