using UnityEngine;

/// <summary>
/// Copies only the target's x and z each frame and keeps its own height, so the shadow stays at
/// ground level.
/// </summary>
public class ShadowPosScript : MonoBehaviour {
    public Transform targetTrans;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if(targetTrans != null)
        {
            this.transform.position = new Vector3(targetTrans.position.x, this.transform.position.y, targetTrans.position.z);        
        }
	}
}
