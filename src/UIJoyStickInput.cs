using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using LitJson;

/// <summary>
/// Holds joystick settings and a listener; press handling does nothing yet.
/// </summary>
public class UIJoyStickInput : MonoBehaviour {

	public UIJoyStickListener listener;

	private Transform mTrans;

	public int diffX;
	public int diffY;
	public int skillSlot;

	void Awake()
	{
		mTrans = transform;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	

	protected Vector2 startPos;
	protected Vector2 initStartPos;
	
	void OnPress (bool isPressed) 
	{
	}
}
