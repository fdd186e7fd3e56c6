using UnityEngine;

/// <summary>
/// Keeps the object (the main camera during a skill shot) turned towards a target, offset by a
/// fixed vector, every frame after the target has moved.
/// </summary>
public class LookAtTarget : MonoBehaviour
{
    private Transform m_Target;
    private Vector3 m_Offset;

    public void SetTarget(Transform target, Vector3 offset)
    {
        m_Target = target;
        m_Offset = offset;
    }

    void LateUpdate()
    {
        if (m_Target != null)
        {
            transform.LookAt(m_Target.position + m_Offset);
        }
    }
}
