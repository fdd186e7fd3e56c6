/*
 * Shakes a camera by jittering its viewport rect. shakeCamera sets the duration and stronger
 * parameters. Update then moves cam.rect to a random offset at a fixed rate until the time runs
 * out, and finally restores the full-screen rect and the default parameters.
 */
using UnityEngine;

public class CameraShakeScript : MonoBehaviour {

	private float shakeTime;

	private float fps = 20f;
	private float shakeDelta = 0.005f;
	private float frameTime;

	public Camera cam;
	public Camera cam2;

	public static bool isshakeCamera = false;

    protected static CameraShakeScript instance;

    public static CameraShakeScript GetInstance()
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
	
	private void Init(float time)
	{

		shakeTime = time;
		fps = 30f;
		frameTime = 0.03f;
		shakeDelta = 0.025f;
	}
	

	// Update is called once per frame
	void Update () {
		if(isshakeCamera)
		{
			if (shakeTime > 0)
			{
				shakeTime -= Time.deltaTime;
				
				if (shakeTime <= 0)
				{
					cam.rect = new Rect(0, 0, 1f, 1f);
					
					isshakeCamera = false;
					
					shakeTime = 1f;
					fps = 20f;
					frameTime = 0.03f;
					shakeDelta = 0.005f;
				}
				else
				{
					frameTime += Time.deltaTime;
					
					// With fps 30, a new offset is picked once about 0.033 s has built up. Each
					// axis lands in [-shakeDelta, shakeDelta], so ±0.025 of the viewport after
					// Init.
					if (frameTime > 1.0 / fps)
					{
						frameTime = 0;
						cam.rect = new Rect(shakeDelta * (-1.0f + 2.0f * Random.value), 
						                    shakeDelta * (-1.0f + 2.0f * Random.value), 
						                    1f, 1f);
					}
				}
			}
		}
	}
	

	public void shakeCamera(float time)
	{
		Init (time);
		isshakeCamera = true;
	}


}
