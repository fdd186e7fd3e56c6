/*
 * Builds a horizontally snapping image carousel with one indicator toggle per page, and keeps the
 * two in step. Refresh creates a toggle for each item and hands the items to the icon layout as
 * views. It also sets the snap's swipe callback to turn on the toggle at the same index. Turning a
 * toggle on sends the snap to its page, unless the snap is already there. Next and Previous move
 * one page and stop at either end.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine.UI;
using System;
using Drarador.Unity.UI;

public class ComBannerHelpWithImage : MonoBehaviour
{

    [SerializeField]
    private ComIconLayoutGroup m_BannerLayout;
    [SerializeField]
    private LayoutGroupUGUI m_PointLayout;
	[SerializeField]
    private ScrollRectHorizontalSnap m_ScrollRectHorizontalSnap;
    private List<Toggle> m_TopToggleList;
	/// <summary>
	/// Toggles and views both come from bannerList in the same order, so toggle index equals page
	/// index, which the swipe callback relies on. With an empty list no toggle is made or selected.
	/// </summary>
	public void Refresh(List<HelpWithImageDataItem> bannerList)
    {
        m_TopToggleList = new List<Toggle>();
        int Index = 0;
		foreach (HelpWithImageDataItem data in bannerList)
        {
            Toggle tgle = m_PointLayout.CreateItem().GetComponent<Toggle>();
            InitPoint(tgle, Index);
            ++Index;
            m_TopToggleList.Add(tgle);
        }
			m_BannerLayout.SetIconData(LegendBannerHelpWithImageIcon.CreateViewList(bannerList));
		var selectHander = ComSelect.Build<ComSingleSelectOnlyTap>(m_BannerLayout.gameObject);
		m_BannerLayout.SetSelectHandler(selectHander);
		m_BannerLayout.Build(true);
        m_ScrollRectHorizontalSnap.onSwipeIndex = (int index) =>
        {
            m_TopToggleList[index].isOn = true;
        };
        // Turning on the first toggle goes through the InitPoint listener, which only moves the
        // snap if it is not already on page 0.
        if (m_TopToggleList.Count > 0)
        {
            m_TopToggleList[0].isOn = true;
        }
    }
    private void InitPoint(Toggle tgle, int index)
    {
        // Clearing first leaves this toggle with just the one page listener.
        tgle.onValueChanged.RemoveAllListeners();
        tgle.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                if (m_ScrollRectHorizontalSnap.Index != index)
                {
                    m_ScrollRectHorizontalSnap.GotoIndex(index);
                }
            }
        });
    }
    public void Next()
    {
        int newIndex = m_ScrollRectHorizontalSnap.Index + 1;
		// pageCount is one past the last index: with 3 pages, Index 2 gives newIndex 3 and nothing
		// moves.
		if (newIndex == m_ScrollRectHorizontalSnap.pageCount)
        {
            return;
        }
        m_ScrollRectHorizontalSnap.GotoIndex(newIndex);
    }

    public void Previous()
    {
        int newIndex = m_ScrollRectHorizontalSnap.Index - 1;
        if (newIndex < 0)
        {
            return;
        }
        m_ScrollRectHorizontalSnap.GotoIndex(newIndex);
    }
}
