// Stand-in for the Highlighting System asset: the component that outlines an object; it keeps the constant
// highlight state and colour (nothing is drawn).
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
	bool constantOn;
	Color constantColor;

	public void ConstantOn(Color color)
	{
		constantColor = color;
		constantOn = true;
	}

	public void ConstantOff()
	{
		constantOn = false;
	}
}
