/*
 * ScrollRect that supports pulling past the bottom. The bottom threshold is content.sizeDelta.y/2
 * minus the view height. Drags move the content by the vertical delta. Releasing beyond the
 * threshold starts MoveToBottom, which slides the content back, then calls dragDownEvent.
 * isEndDragOver blocks dragging while that animation runs.
 */
using UnityEngine;

using System.Collections;

using UnityEngine.UI;


using System.Security;


using System.Collections.Generic;

using UnityEngine.EventSystems;



public class PjScrollRect : ScrollRect

{

	public bool isDragDowning;

	public DragDownEvent dragDownEvent;

	private bool isEndDragOver = true;



	public delegate void DragDownEvent ();



	public override void OnDrag (PointerEventData eventData)

    {  

		Debug.Log ("pressPosition:" + eventData.pressPosition);

		Debug.Log ("position:" + eventData.position);

		Debug.Log ("clickTime:" + eventData.clickTime);



		// Drags are ignored while MoveToBottom is running.
		if (!isEndDragOver) {

			return ;

		}



		Vector2 pos = content.anchoredPosition;

		// Example: content height 1000 and view height 400 give a threshold of 100. Both branches
		// move the content by delta.y, but only past the threshold is isDragDowning set.
		if (pos.y <= content.sizeDelta.y / 2 - (transform as RectTransform).sizeDelta.y) {

			(content.transform as RectTransform).anchoredPosition = ((content.transform as RectTransform).anchoredPosition) + new Vector2(0, eventData.delta.y);

			Debug.Log(eventData.delta);

		} else {

			(content.transform as RectTransform).anchoredPosition = ((content.transform as RectTransform).anchoredPosition) + new Vector2(0, eventData.delta.y);

			if(isDragDowning)

				return;

				

			isDragDowning = true;

		}

	}  



    public override void OnEndDrag(PointerEventData eventData)  

    {  



		Vector2 pos = content.anchoredPosition;

		// Normal end-of-drag handling applies only at or below the threshold.
		if (pos.y <= content.sizeDelta.y / 2 - (transform as RectTransform).sizeDelta.y) {

			base.OnEndDrag(eventData);  

		} else {

			isEndDragOver = false;

			StartCoroutine (MoveToBottom ());

		}



    }  



	IEnumerator MoveToBottom ()

	{

		Vector2 pos = content.anchoredPosition;

		// The speed is chosen so the return takes about 0.3 s, scaled by each frame's duration.
		float speed = (pos.y - (content.sizeDelta.y / 2 - (transform as RectTransform).sizeDelta.y)) / 0.3f;

		Debug.LogError (speed);

		// Stops within 25 units of the threshold. For example, starting at y 220 with threshold
		// 100 gives a speed of 400 per second.
		while (content.anchoredPosition.y > content.sizeDelta.y / 2 - (transform as RectTransform).sizeDelta.y + 25) {

			content.anchoredPosition -= new Vector2(0, speed * Time.deltaTime);

			yield return 0;

		}



		if (dragDownEvent != null) {

			dragDownEvent();

		}



		isEndDragOver = true;

	}

}
