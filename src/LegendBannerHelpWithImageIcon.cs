/*
 * Wraps each help item as an icon view. When the view is shown, OnView casts the icon to
 * ComHelpWithImageView and passes it the item, so the layout's icon must be of that type.
 */
using Libra.Unity.UI;
using System.Collections.Generic;

public class LegendBannerHelpWithImageIcon : LegendBaseIcon
{
	public LegendBannerHelpWithImageIcon(HelpWithImageDataItem data)
		{
			obj = data;
		}

		public override void OnView () 
		{
			ComHelpWithImageView icon = (ComHelpWithImageView)comIcon;
			icon.SetData((HelpWithImageDataItem)obj);
		}
		public static List<IconView> CreateViewList(List<HelpWithImageDataItem> list)
		{
			List<IconView> resultList = new List<IconView>();
			foreach (HelpWithImageDataItem data in list)
			{
				resultList.Add(new LegendBannerHelpWithImageIcon(data));
			}
			return resultList;
		}
}
