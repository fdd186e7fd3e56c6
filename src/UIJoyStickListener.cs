using UnityEngine;

/// <summary>
/// Receiver of a UIJoyStickInput's presses; the input does not call it yet, so it has no members.
/// </summary>
public class UIJoyStickListener : MonoBehaviour {
}
