/*
 * Two values: Exception as 0 and Disconnect as 1.
 */
using UnityEngine;

public enum DisType
{
	Exception,
	Disconnect
}
