using UnityEngine;

public class TapToExitDrawCard : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// GetMouseButton is true on every frame the button is held, so the overlay goes on the
		// first frame of any press.
		if(Input.GetMouseButton(0))
		{
			DestroyImmediate(gameObject);
		}
	}
}
