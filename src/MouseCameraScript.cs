/*
 * Drags this object back and forth along the straight segment from startPos to endPos with the
 * left mouse button, then lets it coast with friction after release. Update turns mouse motion
 * into deltas, keeps the latest few in a list, and on release averages them into an inertia step.
 * Dragging and coasting both go through Move, which projects one mouse axis onto the cached
 * direction m_Dir, clamps at the segment's ends and raises the start, end or in-between event.
 * SetCameraPosition and MoveByForce drive the same Move from outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class MouseCameraScript : MonoBehaviour {
	public delegate void NoParamFunc();
	/// <summary>
	/// While true, Update returns at once, which halts dragging and also any coasting already under
	/// way.
	/// </summary>
	public static bool TutorialBlock = false;
	public void ResetDir(){
		// m_Dir is cached, so after changing StartPos or EndPos this must be called or movement
		// keeps the old direction.
		m_Dir = (endPos - startPos).normalized;
	}
	public Vector3 StartPos {
		set { startPos = value; }
		get { return startPos; }
	}

	public Vector3 EndPos {
		set { endPos = value; }
		get { return endPos; }
	}
		
	[SerializeField]
	private Vector3 startPos;

	[SerializeField]
	private Vector3 endPos;

	[SerializeField]
	private bool inverse;

	bool m_SmoothMove;
	Vector3 m_SmoothStep;
	Vector3 m_LastMousePos;
	Vector3 m_Dir;

	[SerializeField]
	private float sensitivity = 1.0f;

	[SerializeField]
	private bool useHorizontal = true;

	[SerializeField]
	[Range(0, 100f)]
	private float friction = 3.0f;

	/// <summary>
	/// Holds at most the six latest drag deltas (see AddMouseDelta); these are the source of the
	/// release inertia.
	/// </summary>
	List<Vector3> m_LastDeltaList = new List<Vector3>();
	public NoParamFunc MoveStartEvent;
    public NoParamFunc MoveEndEvent;
    public NoParamFunc MoveEvent;

	/// <summary>
	/// Called when the script is being start.
	/// </summary>
	void Start() {
		m_SmoothMove = false;
		m_Dir = (endPos - startPos).normalized;
	}

	/// <summary>
	/// Called when the script is being update.
	/// </summary>
	void Update() {
		if(TutorialBlock){
			return;
		}
		if (Input.GetMouseButtonDown(0)) {
			m_LastDeltaList.Clear();
			m_LastMousePos = Input.mousePosition;
			m_SmoothMove = false;
		}

		if (Input.GetMouseButton(0)) {
			Vector3 delta = (Input.mousePosition - m_LastMousePos) * sensitivity;
			if (Screen.width == 1024) {
				delta *= 2f;
			}
			m_LastMousePos = Input.mousePosition;
			AddMouseDelta(delta);
			Move(delta.x, delta.y);
		}

		if (Input.GetMouseButtonUp(0)) {
			m_SmoothMove = true;
			// With three or more samples, the entries with the largest and smallest magnitude are
			// dropped. Ties go to the latest index because of <= and >=, and if every magnitude is
			// equal both indices point at the last entry, so only that entry is removed.
			if (m_LastDeltaList.Count > 2) {
				float max = 0;
				float min = 999999999999;
				int maxIndex = -1;
				int minIndex = -1;
				for (int i = 0; i < m_LastDeltaList.Count ; i++) {
					float v = m_LastDeltaList[i].magnitude;
					if (v <= min) {
						min = v;
						minIndex = i;
					}
					if (v >= max) {
						max = v;
						maxIndex = i;
					}
				}

				// The higher index is removed first so that removing it does not shift the lower
				// one.
				if (maxIndex > minIndex) {
					m_LastDeltaList.RemoveAt(maxIndex);
					m_LastDeltaList.RemoveAt(minIndex);
				} else if (maxIndex < minIndex) {
					m_LastDeltaList.RemoveAt(minIndex);
					m_LastDeltaList.RemoveAt(maxIndex);
				} else if (maxIndex == minIndex) {
					m_LastDeltaList.RemoveAt(minIndex);
				}
			}

			// This running average halves at each step, so later samples weigh more: for a, b, c
			// the result is a/4 + b/4 + c/2.
			m_SmoothStep = m_LastDeltaList[0];
			for (int i = 1; i < m_LastDeltaList.Count; i++) {
				m_SmoothStep = (m_SmoothStep + m_LastDeltaList[i]) / 2;
			}
		}

		if (m_SmoothMove) {
			float x = m_SmoothStep.x;
			float y = m_SmoothStep.y;

			Move(x, y);

			// Each axis moves toward zero by friction * deltaTime per frame without crossing it.
			// For example, x of 5 with friction 3 over a 0.02 s frame becomes 4.94. Coasting ends
			// only when both axes reach zero.
			if (x > 0) {
				x = Mathf.Max(0, x - friction * Time.deltaTime);
			} else {
				x = Mathf.Min(0, x + friction * Time.deltaTime);
			}

			if (y > 0) {
				y = Mathf.Max(0, y - friction * Time.deltaTime);
			} else {
				y = Mathf.Min(0, y + friction * Time.deltaTime);
			}

			m_SmoothStep = new Vector3(x, y, m_SmoothStep.z);

			if (x == 0 && y == 0) {
				m_SmoothMove = false;
			}
		}
	}

	void AddMouseDelta(Vector3 delta) {
		if (m_LastDeltaList.Count >= 6) {
			m_LastDeltaList.RemoveAt(0);
		}
		m_LastDeltaList.Add(delta);
	}

	void Move(float deltaX, float deltaY) {
		// Only one mouse axis is used, and the world step is that amount along the unit vector
		// m_Dir, whatever direction the segment runs.
		float targetDelta = useHorizontal? deltaX : deltaY;
		targetDelta = inverse? -targetDelta : targetDelta; // 反转方向
		Vector3 velocity = transform.position + m_Dir * targetDelta;
		float x = velocity.x;
		float y = velocity.y;
		float z = velocity.z;
		// If any coordinate leaves the box spanned by the two ends, the position snaps to
		// whichever end is nearer, so an overshoot lands exactly on that end.
		if (!IsBetween(x, startPos.x, endPos.x) ||
			!IsBetween(y, startPos.y, endPos.y) || 
			!IsBetween(z, startPos.z, endPos.z)) {
			float d1 = Vector3.Distance(startPos, velocity);
			float d2 = Vector3.Distance(endPos, velocity);
			velocity = d1 < d2 ? startPos : endPos;
        }
        transform.position = velocity;
        // These equality tests succeed after a snap. Because Move runs every coasting frame,
        // MoveStartEvent or MoveEndEvent repeats while inertia keeps pushing against an end.
        if(velocity == startPos && MoveStartEvent != null )
        {
            MoveStartEvent();
        }
        if (velocity == endPos && MoveEndEvent != null)
        {
            MoveEndEvent();
        }
        if (velocity != endPos && velocity != startPos && MoveEvent != null)
        {
            MoveEvent();
        }
    }

	/// <summary>
	/// Range check that works in either bound order and includes both bounds.
	/// </summary>
	bool IsBetween(float value, float targetValue1, float targetValue2) {
		return (value <= targetValue1 && value >= targetValue2)
		|| (value <= targetValue2 && value >= targetValue1);
	}
	/// <summary>
	/// Sets the camera position.
	/// </summary>
	/// <param name="targetX">Target x.</param>
	public void SetCameraPosition(float targetX){
		// Turns the x gap into a horizontal delta; for example, target 10 from x 4 gives 6. The
		// value still passes through inverse and the clamp, and with useHorizontal off the step is
		// zero.
		Move(targetX - transform.position.x , 0);
	}
	/// <summary>
	/// Moves the by force.
	/// </summary>
	/// <param name="deltaX">Delta x.</param>
	public void MoveByForce(float deltaX) {
		Move(deltaX , 0);
	}
}
