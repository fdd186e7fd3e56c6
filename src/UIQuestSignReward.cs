/*
 * Shows the sign-in calendar as one icon per sign-in day, then plays the check animation for the
 * current day and opens a dialog listing the gift. Refresh must run first, because the animation
 * indexes the icon list it builds.
 */
using UnityEngine;
using System.Collections;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIQuestSignReward : MonoBehaviour
{
	[SerializeField]
	ComIconLayoutGroup m_Layout;
    [SerializeField]
    GridLayoutGroup m_GridLayoutGroup;
	
	List<IconView> m_IconList = new List<IconView>();

	public void Refresh(GiftData whichGet = null)
	{
		// A new list is built on each call, so the icons that are animated later are the ones just
		// laid out.
		m_IconList = new List<IconView>();
		List<SignInData> signinData = GameData.GetInstance().GetSignDataList();
		foreach( var data in signinData )
		{
			m_IconList.Add( LegendSignInIcon.Create(data) );
		}
		
		m_Layout.SetIconData(m_IconList);
		m_Layout.Build(true, false);
	}

	public void PlayGetGift(GiftData whichGet , LegendIconDialogView.NewCharacterGetHandler getHandler)
	{
		StartCoroutine(StartToPlayGetGift( whichGet , getHandler ));
	}
	
	IEnumerator StartToPlayGetGift(GiftData whichGet , LegendIconDialogView.NewCharacterGetHandler getHandler)
	{
		int	day = GameData.GetInstance().alreadySignInDay;
		// Day numbers start at 1 here, so day 1 is icon 0, and a day past the icon count plays
		// nothing.
		if(day <= m_IconList.Count)
		{
            // Scrolls the grid up so the day's row stays visible, assuming 6 icons per row. For
            // example, day 20 gives 19 / 6 = 3, minus 2 gives 1 row of cell height plus spacing;
            // days 1 to 18 give no shift.
            int moveUpRow = Mathf.Max( (day - 1) / 6 - 2, 0);
            (m_GridLayoutGroup.transform as RectTransform).anchoredPosition += new Vector2(0 , moveUpRow * (m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y));
            // Waits a frame so the new position takes effect before the check plays.
            yield return 0;

            (m_IconList[day - 1] as LegendSignInIcon).PlayCheck((SignInData signdata)=>{
				LegendRoot.GetInstance().PopConfirmIconDialog( LocalizationManager.GetInstance().GetString("${UI_ACH_11}"), LocalizationManager.GetInstance().GetString("${UI_EQU_35}"), whichGet.BuildDataIconList() , getHandler);
			});
		}
	}
}
