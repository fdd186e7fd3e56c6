/*
 * Sizes this RectTransform to the root canvas's size once in Start; later canvas resizes are not
 * followed.
 */
using UnityEngine;

[RequireComponent (typeof(RectTransform))]
public class FullScreenTextureScript : MonoBehaviour
{

	void Start ()
	{
		// 使大小和Canvas一致
		var rt = transform.root as RectTransform;
		var rect = transform as RectTransform;

		rect.sizeDelta = rt.sizeDelta;
	}
}
