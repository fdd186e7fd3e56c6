/*
 * Shows the login banners from GameData in a ComBanner, with an Esc button and a never-show
 * toggle. Awake forwards banner taps to onTapBanner and starts the toggle as the inverse of
 * showBannerWhenLogin.
 */
using UnityEngine;

using UnityEngine.UI;


using UnityEngine.Events;

using System.Collections.Generic;



public class UIBanner : MonoBehaviour

{

    [SerializeField]

    Button m_BtnEsc;

    [SerializeField]

    ComBanner m_ComBanner;

    [SerializeField]

    Toggle m_TglNeverShow;



    public UnityAction<BannerData> onTapBanner = delegate

    {



    };



    /// <summary>
    /// Each assignment adds another listener to the toggle rather than replacing the previous one.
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



    public void Refresh()

    {

        List<BannerData> list = GameData.GetInstance().GetLoginBannerDataList();

        m_ComBanner.Refresh(list);

    }



    private void Awake()

    {

        m_TglNeverShow.isOn = !UserData.GetInstance().showBannerWhenLogin;

        m_ComBanner.onTapBanner = delegate (BannerData bannerData)

        {

            onTapBanner.Invoke(bannerData);

        };

    }

}
