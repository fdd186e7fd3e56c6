/*
 * Holds inspector-set padding, cell size and spacing. It performs no layout itself.
 */
using UnityEngine;

public class MapGridLayoutGroup : MonoBehaviour {

	public RectOffset padding;
	public Vector2 cellSize;
	public Vector2 spacing;
}
