/*
 * Re-applies a fixed sibling index every frame, holding the object's place among its siblings.
 */
using UnityEngine;

public class ForceSiblingIndexScript : MonoBehaviour
{
	public int index;
	
	void Update ()
	{
		transform.SetSiblingIndex (index);
	}
}
