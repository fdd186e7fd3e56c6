/*
 * Spins the object every frame about the axis chosen by type, speed degrees per frame; any other
 * type value leaves it still.
 */
using UnityEngine;
using DG.Tweening;
public class AutoRotate : MonoBehaviour {

    [SerializeField]
    private RotateType type = RotateType.Y;

    [SerializeField]
    private float speed = 0.5f;

	void Start () {

        // Unless time scale is exactly 1.4, speed becomes speed/timeScale once: 0.5 at scale 0.5
        // gives 1.
        if (Time.timeScale != 1.4f)
        {
            speed = speed / Time.timeScale;
        }
	}
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {

        if (type == RotateType.Y)
        {
            transform.Rotate(new Vector3(0, speed, 0));
        }
        else if (type == RotateType.X)
        {
            transform.Rotate(new Vector3(speed , 0, 0));
        }
        else if (type == RotateType.Z)
        {
            transform.Rotate(new Vector3(0, 0, speed));
        }
    }
}
