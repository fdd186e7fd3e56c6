// Stands in for ulua SimpleFramework's Util (its Lua part): the data folder and calls into Lua modules.
// Scripts live in DataPath + "uLua/lua/": module "Game/FrLogin/FrLoginUI" is the file
// <persistentDataPath>/uLua/lua/Game/FrLogin/FrLoginUI.lua.
using LuaInterface;
using UnityEngine;

namespace SimpleFramework
{
	public class Util
	{
		public static string DataPath
		{
			get { return Application.persistentDataPath + "/"; }
		}

		public static string LuaRoot
		{
			get { return DataPath + "uLua/lua/"; }
		}

		/// <summary>Calls the function func of the global table module; null when there is no Lua state or no such function.</summary>
		public static object[] CallMethod(string module, string func, params object[] args)
		{
			LuaScriptMgr mgr = LuaScriptMgr.Instance;
			if (mgr == null)
				return null;
			return mgr.CallLuaFunction(module.Replace("(Clone)", "") + "." + func, args);
		}
	}
}
