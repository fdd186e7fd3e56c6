/*
 * Item display data: sprite names for quality, item and frame, plus a count.
 */
using UnityEngine;

public interface IItemData  {
	
	string GetQualitySpriteName();

	string GetItemSpriteName();

	string GetSignFrameIconSpriteName();

	int GetCount();

    bool ItemDisplayMode();
}
