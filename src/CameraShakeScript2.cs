/*
 * Shakes the main camera by moving its local position. shakeCamera sets a duration, and Update
 * then picks a random offset inside a sphere of radius shakeDelta every 2/fps seconds. When the
 * time runs out, Update puts the camera back.
 */
using UnityEngine;

public class CameraShakeScript2 : MonoBehaviour {
	
	private float shakeTime;
	public float ShakeTime;
	
	private float fps = 20f;
	private float shakeDelta = 0.005f;
	private float frameTime;
	
	public Camera cam;
	public Camera cam2;
	
	public static bool isshakeCamera = false;
	
	protected static CameraShakeScript2 instance;
	
	public static CameraShakeScript2 GetInstance()
	{
		return instance;
	}
	
	void Awake() {
		instance = this;
	}
	
	void Destroy() {
		instance = null;
	}
	
	void Start () {
	}
	
	private void Init()
	{
		
		fps = 30f;
		shakeDelta = 0.4f;
		shakeTime = 0.1f;
		frameTime = fps / 100f;
		isshakeCamera = true;
	}
	
	Vector3 deltaPos = Vector3.zero;
	// Update is called once per frame
	void Update () {
		if(isshakeCamera)
		{
			if (shakeTime > 0)
			{
				shakeTime -= Time.deltaTime;
				
					frameTime += Time.deltaTime;
					
					if (frameTime > 2.0 / fps)
					{

						frameTime = 0;
						// The previous offset is removed before the new one is added, so offsets
						// never pile up and the camera ends where it started.
						cam.transform.localPosition -= deltaPos;
						
						deltaPos = Random.insideUnitSphere * shakeDelta;
						cam.transform.localPosition += deltaPos;
					}
			}
			else
			{
				cam.transform.localPosition -= deltaPos;
				deltaPos = Vector3.zero;
				isshakeCamera = false;
			}
		}
	}
	
	
	public void shakeCamera(float time)
	{
		Init ();
		cam = Camera.main;
		shakeTime = time;
		isshakeCamera = true;
	}
}
