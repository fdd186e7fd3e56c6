using UnityEngine;

public class FixedRotateScript : MonoBehaviour {

    public float rotate_speed = 50;
    public Vector3 rotate_dir = Vector3.up;
    // Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Scaled by deltaTime so the spin rate is per second, whatever the frame rate.
        transform.RotateAround(rotate_dir, Time.deltaTime * rotate_speed);
    }
}
