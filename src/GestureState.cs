/*
 * Three gesture states: Pinch 0, Rotate 1, NoAction 2.
 */
using UnityEngine;

public enum GestureState
{
	Pinch = 0,
	Rotate,
	NoAction
}
