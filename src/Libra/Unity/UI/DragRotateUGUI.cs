/*
 * Rotates one or more transforms by the pointer's drag delta, turning horizontal motion into
 * rotation about Y and vertical motion into rotation about X; Awake falls back to this object when
 * the array is empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Libra.Unity.UI
{
    /// <summary>
    /// 通过拖动旋转模型
    /// </summary>
	public class DragRotateUGUI : MonoBehaviour, IDragHandler
	{
		public Transform[] targetObjects;									//要旋转的物体
		public bool forbidHorizontal = false;									//禁止水平拖动
		public bool inverseHorizontal = false;									//反向水平拖动
		public bool forbidVertical = false;										//禁止垂直拖动
		public bool inverseVertical = false;											//反向垂直拖动
		public float sensitivity = 1.0f;										//水平垂直灵敏度

		void Awake ()
		{
			// 如果没有绑定物体，则以自身为目标
			if (targetObjects.Length == 0) {
				targetObjects = new Transform[1];
				targetObjects [0] = transform;
			}
		}

		public void OnDrag (PointerEventData eventData)
		{
			float deltaX = !forbidHorizontal ? eventData.delta.x * sensitivity : 0;
			deltaX = !inverseHorizontal ? deltaX : -deltaX;
			float deltaY = !forbidVertical ? eventData.delta.y * sensitivity : 0;
			deltaY = !inverseVertical ? deltaY : -deltaY;
			foreach(Transform tran in targetObjects)
			{
                // ugui的旋转要改为euler属性来旋转
				tran.localEulerAngles = tran.localEulerAngles + new Vector3 (deltaY, deltaX, 0);
			}
		}
	}
}
