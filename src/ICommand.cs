/*
 * Command that acts on the message passed to Execute.
 */
using UnityEngine;

public interface ICommand
{	
	void Execute(IMessage message);
}
