/*
 * Shows the build version, prefixed with V, in an inspector-assigned Text when the object awakes.
 */
using UnityEngine;

using UnityEngine.UI;

public class UdidDebugScript : MonoBehaviour
{
        [SerializeField]
        Text m_TxtUdid;
        int count = 0;
        
        void Awake()
        {
                m_TxtUdid.text = "V" + ConstantData.VERSION;
        }
	
        void Update ()
        {
        }
}
