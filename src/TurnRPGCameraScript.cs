using UnityEngine;

public class TurnRPGCameraScript : MonoBehaviour {
    /// <summary>
    /// The pose is captured in Awake, before any Start runs.
    /// </summary>
    protected Vector3 normalPos;
    protected Quaternion normalRotation;

	// Use this for initialization
	void Awake () {
        normalPos = transform.position;
        normalRotation = transform.rotation;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// These camera calls return at once and have no effect.
    /// </summary>
    public void PlayInitCameraAnimation()
    {
        return;
    }

    public void PlayAttackCameraAnimation(int attackerID, int targetID)
    {
        return;
    }

    public void PlayAttackStandByCameraAnimation(int attackerID)
    {
        return;
    }
}
