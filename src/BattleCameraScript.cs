/*
 * Each LateUpdate clamps Distance, derives the camera's elevation angle from it, places the camera
 * at that distance and angle in local space, and aims it at target.
 */
using UnityEngine;

public class BattleCameraScript : MonoBehaviour
{
    public static BattleCameraScript instance;

	public float Distance;
	public float degree;

	public Transform target;

	public float minDegree;
	public float maxDegree;

	public float minDistance;
	public float maxDistance;

	protected float a = 0.00555555557f;
	protected float b = -0.33333333f;
	protected float c = 45;

    void Awake()
    {
        instance = this;
    }
    void OnDestroy()
    {
        instance = null;
    }
    public static BattleCameraScript GetInstance()
    {
        return instance;
    }
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}    

	void LateUpdate ()
	{
		Distance = Mathf.Clamp(Distance, minDistance, maxDistance);

		// Quadratic in Distance; at 30 it gives 0.00556*900 - 0.333*30 + 45, that is 5 - 10 + 45 =
		// 40 degrees.
		degree = a * Distance * Distance + b * Distance + c;

		GetComponent<Camera>().transform.localPosition = new Vector3(Distance * Mathf.Cos(Mathf.Deg2Rad * degree), Distance * Mathf.Sin(Mathf.Deg2Rad * degree), 0);
		transform.LookAt(target);
	}
}
