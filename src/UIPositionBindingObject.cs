/*
 * Keeps a UI element over a world object each frame by projecting the target through the main
 * camera to screen space and back through the parent canvas's camera.
 */
using UnityEngine;


public class UIPositionBindingObject : MonoBehaviour
{
	public GameObject targetObj;
	void Start ()
	{
		
	}
	void Update ()
	{
		// Skipped while no camera is tagged main, since the projection needs it.
		if(Camera.main == null)
		{
			return;
		}
		Vector3 pos = targetObj.transform.position;
		transform.position = GetScreenPos (pos);
		transform.localScale = new Vector3 (0.85f, 0.85f, 0.85f);
	}
	public Vector3 GetScreenPos(Vector3 wPos)

	{

		Vector3 screenPos = Camera.main.WorldToScreenPoint(wPos);
		Vector3 worldPos = transform.parent.GetComponent<Canvas>().worldCamera.ScreenToWorldPoint(screenPos);
		// Keeps the element's own z, so only x and y follow the target.
		return new Vector3(worldPos.x, worldPos.y, transform.position.z)*1;
	}
}
