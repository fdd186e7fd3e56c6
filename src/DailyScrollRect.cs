/*
 * Passes drags to ScrollRect only when the isCouldDrag callback is set and returns true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class DailyScrollRect : ScrollRect {
	public delegate bool IsCouldDrag();
	public IsCouldDrag isCouldDrag;
	public override void OnDrag (PointerEventData eventData)
	{
		if (isCouldDrag != null) 
		{
			if (isCouldDrag()) 
			{
				base.OnDrag (eventData);
			} 
		} 
	}
}
