/*
 * Spins the target about its own up axis while the pointer drags. It uses whichever of the scaled
 * horizontal or vertical delta is larger in magnitude, so vertical drags also turn the target
 * sideways.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragCharacter : MonoBehaviour, IDragHandler,IEndDragHandler
{
	// The object we are going to rotate
	public Transform target;
	
	//Should the rotation be disabled on any axis
	public bool forbidHorizontal, inverseHorizontal;
	public bool forbidVertical, inverseVertical;

	public float sensitivity = 0.2f;
	
	void Awake()
	{
	}
	
	public void OnDrag(PointerEventData eventData)
	{
		if(target != null)
		{

			float x = !forbidHorizontal ? eventData.delta.x * sensitivity : 0;
			x = !inverseHorizontal ? x : -x;
			
			float y = !forbidVertical ? eventData.delta.y * sensitivity : 0;
			y = !inverseVertical ? y : -y;

			// With delta (10, -30) and sensitivity 0.2, x is 2 and y is -6, so num is -6 and the
			// target rotates by +6 degrees.
			float num = Mathf.Abs(x) > Mathf.Abs(y) ? x : y;

		
			target.Rotate(Vector3.up, -num, Space.Self);
		}
	}

	public void OnEndDrag(PointerEventData _EventData)
	{
	}
}
