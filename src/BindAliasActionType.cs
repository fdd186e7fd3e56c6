/*
 * Static strings naming the response types for binding and unbinding an alias.
 */
using UnityEngine;

public struct BindAliasActionType
{
	public static string kGtResponseBindType = "bindAlias";
 	public static string kGtResponseUnBindType = "unbindAlias";
}
