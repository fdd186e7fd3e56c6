/*
 * On start, forces a draw order: a Canvas with overridden sorting for UI, otherwise the
 * sortingOrder of every child renderer set to order.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour {
	public int order;
	public bool isUI = true;
	// Use this for initialization
	void Start () {
		if(isUI)
		{
			Canvas canvas = GetComponent<Canvas>();
			if(canvas == null)
			{
				// Adds a Canvas when none exists so that sorting can be overridden.
				canvas = gameObject.AddComponent<Canvas>();
			}
			
			canvas.overrideSorting = true;
			canvas.sortingOrder = order;
		}
		else
		{
			Renderer[] renderer = GetComponentsInChildren<Renderer>();
			
			foreach(Renderer r in renderer)
			{
				r.sortingOrder = order;
			}
		}
	}
}
