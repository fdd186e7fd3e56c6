/*
 * Drives a swipeable banner strip with one toggle point per banner, kept in step with the scroll
 * in both directions. Refresh fills the banner layout and creates one point per banner. A swipe
 * reports its index through onSwipeIndex, which turns on the matching toggle. Turning a toggle on
 * moves the snap scroll to that banner. Taps on a banner are forwarded through onTapBanner with
 * the banner's data.
 */
using UnityEngine;

using Libra.Unity.UI;

using System.Collections.Generic;

using UnityEngine.Events;

using UnityEngine.UI;
using Drarador.Unity.UI;



public class ComBanner : MonoBehaviour

{



    [SerializeField]

    ComIconLayoutGroup m_BannerLayout;

    [SerializeField]

    LayoutGroupUGUI m_PointLayout;

    [SerializeField]

    ScrollRectHorizontalSnap m_ScrollRectHorizontalSnap;



    private List<Toggle> m_TopToggleList;



    /// <summary>
    /// Starts as an empty delegate, so Invoke works when no owner has assigned a handler.
    /// </summary>
    public UnityAction<BannerData> onTapBanner = delegate

    {

    };



    public void Refresh(List<BannerData> bannerList)

    {

        m_TopToggleList = new List<Toggle>();



        // bannerIndex display as Point

        int index = 0;

        foreach (BannerData bannerData in bannerList)

        {

            Toggle toggle = m_PointLayout.CreateItem().GetComponent<Toggle>();

            InitPoint(toggle, index);

            index++;



            m_TopToggleList.Add(toggle);

        }



        m_BannerLayout.SetIconData(LegendBannerIcon.CreateViewList(bannerList));

        ComSingleSelectOnlyTap comSingleSelect = ComSelect.Build<ComSingleSelectOnlyTap>(m_BannerLayout.gameObject, false);

        comSingleSelect.onSelect = delegate (IconView iconView)

        {

            BannerData bannerData = (BannerData)iconView.obj;

            onTapBanner.Invoke(bannerData);

        };



        m_BannerLayout.SetSelectHandler(comSingleSelect);

        m_BannerLayout.Build(true, false);



        // Relies on the snap reporting indices from 0 to bannerList.Count - 1, one per toggle.
        // Setting isOn here fires the listener from InitPoint, which skips GotoIndex because the
        // snap already sits at that index.
        m_ScrollRectHorizontalSnap.onSwipeIndex = delegate (int swipeIndex)

        {

            m_TopToggleList[swipeIndex].isOn = true;

        };

        // Selects the first point on every refresh. With an empty banner list there are no points
        // and nothing is selected.
        if (m_TopToggleList.Count > 0)

        {

            m_TopToggleList[0].isOn = true;

        }

    }

    



    private void InitPoint(Toggle tgle, int index)

    {

        tgle.onValueChanged.RemoveAllListeners();

        tgle.onValueChanged.AddListener(delegate (bool isOn)

        {

            if (isOn && m_ScrollRectHorizontalSnap.Index != index)

            {

                m_ScrollRectHorizontalSnap.GotoIndex(index);

                Drarador.Unity.UI.ScrollRectHorizontalSnapAutoPlay scrollRectAutoPlay = m_ScrollRectHorizontalSnap.gameObject.GetComponent<Drarador.Unity.UI.ScrollRectHorizontalSnapAutoPlay>();

                if (scrollRectAutoPlay != null)

                {

                    // Stamps the auto-play component's start time with the moment of the tap, so
                    // its timing counts from this manual jump.
                    scrollRectAutoPlay.m_StartTime = Time.time;

                }

            }

        });

    }

}
