using UnityEngine;
using DG.Tweening;

public class AutoUpDown : MonoBehaviour {

    public float midPointHeight = 2.5f, range = 0.5f, duration = 1f;

    // Use this for initialization
    void Start () {
        // Starts at the bottom of the range: 2.5 - 0.5 = 2.0.
        transform.position = new Vector3(this.transform.position.x, midPointHeight - range, this.transform.position.z);

        // Targets the top, 3.0 with defaults, keeping x and z.
        transform.DOMove(new Vector3(this.transform.position.x, midPointHeight + range, this.transform.position.z), duration).SetLoops(-1,LoopType.Yoyo);
	}
	
	// Update is called once per frame
	void Update () {


    }
}
