/*
 * Moves this object along the segment between m_StartPos and m_EndPos in discrete stops. Awake
 * divides the segment into m_Split equal parts. A horizontal mouse drag slides the object freely
 * and reports the nearest stop through onMouseMoveTo whenever it changes. On release, GotoPos has
 * FixedUpdate ease the object to that stop, and input is ignored while the easing runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class StepMouseScript : MonoBehaviour {

    public delegate void MouseMoveTo(int index);
	[SerializeField]
	private Transform m_StartPos;

	[SerializeField]
	private Transform m_EndPos;

	[SerializeField]
	[Range(1, 100)]
	private int m_Split = 1;

	[SerializeField]
	private float m_Sensitivity = 1;

	private List<Vector3> m_PosList = new List<Vector3>();

	private bool m_MoveStart;

	public int index{
		get{ return m_TargetIndex;}
	}

	private int m_TargetIndex;

	private Vector3 m_LastMousePos;
	Vector3 m_Forward;
	float m_Distance;

	public MouseMoveTo onMouseMoveTo = (int a) => { };
	/// <summary>
	/// Gotos the position.
	/// </summary>
	/// <param name="index">Index.</param>
	public void GotoPos(int index) {
		m_TargetIndex = index;
		m_MoveStart = true;
	}

	void Awake() {
		// Builds m_Split + 1 evenly spaced stops including both ends; m_Split 4 gives points at 0,
		// 1/4, 1/2, 3/4 and all of the way.
		m_PosList.Add(m_StartPos.position);
        m_Forward = m_EndPos.position  - m_StartPos.position;
        m_Distance = Vector3.Distance(m_EndPos.position,m_StartPos.position);
        for (int i = 1; i < m_Split; i++)
        {
            m_PosList.Add(m_StartPos.position + m_Forward * i / m_Split);
		}
		m_PosList.Add(m_EndPos.position);
	}

	/// <summary>
	/// Called when the script is being update.
	/// </summary>
	void Update () {
		if (m_MoveStart == false) {
			if (Input.GetMouseButtonDown(0)) {
				m_LastMousePos = Input.mousePosition;
			}

			if (Input.GetMouseButton (0)) {
                // The sign is flipped, so dragging left moves toward m_EndPos. The step is scaled
                // by frame time, m_Sensitivity and 0.2.
                float deltaY = -(Input.mousePosition - m_LastMousePos).x * Time.deltaTime * m_Sensitivity * 0.2f;
                m_LastMousePos = Input.mousePosition;
                // adjust if necessary
                Vector3 lastPos = transform.position;
                Vector3 curPos = lastPos + m_Forward.normalized * deltaY;
                // The two end distances sum to m_Distance only on the segment, so a larger sum
                // means the step left it. The step is then scaled by 0.3 * m_Distance / sum, so
                // dragging past an end still moves, but more slowly the further out it goes.
                float totalDistance = Vector3.Distance(curPos, m_StartPos.position) + Vector3.Distance(curPos, m_EndPos.position);
			    if (totalDistance > m_Distance)
                {
                    deltaY *= 0.3f * m_Distance / totalDistance;
                    transform.position = lastPos + m_Forward.normalized * deltaY;
                }
                else
                {
                    transform.position = curPos;
                }

				int index = 0;
				float distance = 1e13f;
				for (int i = 0; i < m_PosList.Count; i++) {
					float d = Vector3.Distance (transform.position, m_PosList [i]);
					if (d < distance) {
						distance = d;
						index = i;
					}
				}

				// The callback fires only when the nearest stop changes, not on every drag frame.
				if (m_TargetIndex != index) {
					m_TargetIndex = index;
					onMouseMoveTo (m_TargetIndex);
				}
			}

			if (Input.GetMouseButtonUp (0)) {
				GotoPos (m_TargetIndex);
			}
		}
	}

	void FixedUpdate() {
		if (m_MoveStart == true) {
			Vector3 targetVector = this.m_PosList [this.m_TargetIndex] - transform.position;
			// Closes a fixed share of the remaining gap each physics step: with sensitivity 1 and
			// a 0.02 s step, 2% of the distance. Easing stops within 0.1 units of the stop.
			transform.position = transform.position + targetVector * Time.deltaTime * m_Sensitivity;
			if (Vector3.Distance (m_PosList [this.m_TargetIndex], transform.position) < 0.1) {
				m_MoveStart = false;
			}
		}
	}
}
