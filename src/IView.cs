/*
 * View that receives messages through OnMessage.
 */
using UnityEngine;

public interface IView
{
	void OnMessage(IMessage message);
}
