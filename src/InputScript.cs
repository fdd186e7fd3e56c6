using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Start, Update and OnClick have empty bodies, so attaching this component changes no input
/// handling.
/// </summary>
public class InputScript : MonoBehaviour
{
    protected bool pinchZoom = false;
    protected bool clickStart = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnClick()
    {
    }
}
