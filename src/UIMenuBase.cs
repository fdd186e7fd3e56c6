using UnityEngine;
using Libra.Unity.UI;

/// <summary>
/// Base of the menu and HUD scripts: wires a GameObject's click, press, release and long press to a handler
/// through the Libra event trigger listener.
/// </summary>
public class UIMenuBase : MonoBehaviour
{
	public void AddBtnDelegateEvent(GameObject _obj, EventTriggerListener.VoidDelegate _handler)
	{
		EventTriggerListener.GetClickEvent(_obj).onClick += _handler;
	}

	public void AddBtnPressDelegateEvent(GameObject _obj, EventTriggerListener.VoidDelegate _handler)
	{
		EventTriggerListener.GetClickEvent(_obj).onDown += _handler;
	}

	public void AddBtnReleaseDelegateEvent(GameObject _obj, EventTriggerListener.VoidDelegate _handler)
	{
		EventTriggerListener.GetClickEvent(_obj).onUp += _handler;
	}

	public void AddBtnLongPressDelegateEvent(GameObject _obj, EventTriggerListener.VoidDelegate _handler)
	{
		EventTriggerListener.GetClickEvent(_obj).onLongPress += _handler;
	}
}
