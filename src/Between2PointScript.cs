/*
 * Places this object distanceToStartPoint units from startPoint toward endPoint, lifted by
 * yOffset, recomputing at most every 0.02 s, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Between2PointScript : MonoBehaviour {

	public Transform startPoint;
	public Transform endPoint;

	public float yOffset;

	protected float lastUpdateTime = 0;
	public float distanceToStartPoint = 5;

	// Update is called once per frame
	void Update () {

		if(startPoint != null && endPoint != null) 
		{
			if(Time.time - lastUpdateTime < 0.02f) return;	// 缩减运算量
			lastUpdateTime = Time.time;


			Vector3 startPos = startPoint.position;
			Vector3 endPos = endPoint.position;

			// Coincident points give a zero direction, leaving the object at startPoint plus
			// yOffset.
			Vector3 dir = (endPos - startPos).normalized;

			// 设置位置
			this.transform.position = startPos + dir * distanceToStartPoint + new Vector3(0, yOffset, 0);
		}
	}
}
