/*
 * Rotates a target about its own up axis while the pointer drags, then eases it in Update to the
 * nearest of ten stops spaced 36 degrees apart. OnDrag clears the shared end flag and OnEndDrag
 * sets it, so easing runs only between drags. currentPos holds the index of the stop being
 * approached.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragZhuangPanScript : MonoBehaviour, IEventSystemHandler, IDragHandler,IEndDragHandler
{
	public Transform target;
	//禁止水平拖动
	public bool  forbidHorizontal = false;
	//水平反向拖动
	public bool inverseHorizontal=false;
	//禁止垂直拖动
	public bool  forbidVertical = false;
	//垂直反向拖动
	public bool  inverseVertical = false;
	protected bool end = false;
	//灵敏度
	public float sensitivity = 0.2f;
    public int currentPos = 0;
	void Awake()
	{
	}

	#region IDragHandler implementation
	public void OnDrag (PointerEventData eventData)
	{
		if(target == null)
			return;
		
		//水平：  禁止 ?  -    不禁止 ： 翻转 ？ -X：X
		float horizontal = forbidHorizontal ? 0 :(eventData.delta.x * sensitivity);
		horizontal = inverseHorizontal? - horizontal : horizontal;
		
		//垂直：  禁止 ?  -    不禁止 ： 翻转 ？ -Y：Y
		float vertical = forbidVertical ? 0 :(eventData.delta.y * sensitivity);
		vertical = inverseVertical ? - vertical : vertical;
		
		// Only the axis with the larger scaled movement turns the target, so a mostly vertical
		// drag still spins it about the up axis.
		float rotate = Mathf.Abs(horizontal) > Mathf.Abs(vertical)?  horizontal : vertical;
		
		target.Rotate(Vector3.up,-rotate,Space.Self);  
		end = false;
	}
	#endregion

	public void OnEndDrag(PointerEventData _EventData)
	{
		end = true;
	}
	void Update()
	{
		if(target == null)
			return;
		if(end)
		{
			float angle = target.rotation.eulerAngles.y;
			int floor = ((int)angle)/36;
			int mod = ((int)angle)%36;
            int angleInt = floor * 36;
            currentPos = floor;
            // Remainders of 16 to 35 round up: at 100 degrees, floor is 2 and mod is 28, so the
            // target heads for 108 and currentPos becomes 3.
            if (mod > 15)
			{
                angleInt = (floor+1) * 36;
                currentPos = floor + 1;
			}
			// 360 is the same stop as 0, so index 10 wraps to 0; for example, 350 degrees heads
			// for 360 with currentPos 0.
			if(currentPos == 10)
			{
				currentPos = 0;
			}
			int delta = angleInt - ((int)angle);
			// Each frame turns by five times the remaining whole-degree gap per second, so motion
			// slows near the stop.
			target.Rotate(Vector3.up, delta * 5 * Time.deltaTime,Space.Self);
			// Easing stops within 2 degrees; the test for over 358 covers a target that already
			// reads near 0 while heading for 360.
			if(Mathf.Abs(angleInt - (int)angle) < 2 || Mathf.Abs(angleInt - (int)angle) > 358)
                end = false;
		}
	}
}
