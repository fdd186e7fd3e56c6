// Stands in for the start-up of ulua's SimpleFramework (GlobalGenerator -> GameManager): the Lua
// resources are already in Util.LuaRoot; Build reports the update steps through LuaEventSystem,
// starts the Lua state with the *Wrap bindings, and runs the entry script Main.lua if there is one.
using System;
using System.IO;
using LuaInterface;
using UnityEngine;

namespace SimpleFramework
{
	public class GlobalGenerator
	{
		private static bool s_Build = false;
		private static bool s_LuaInitialized = false;

		public static bool IsBuild()
		{
			return s_Build;
		}

		public static bool IsLuaInitialized()
		{
			return s_LuaInitialized;
		}

		public static void Build()
		{
			s_Build = true;
			LuaEventSystem.SendEvent(LuaEventSystem.EventType.LoadResVerFinish);
			try
			{
				LuaScriptMgr mgr = new LuaScriptMgr(Util.LuaRoot);
				if (File.Exists(Util.LuaRoot + "Main.lua"))
					mgr.DoFile("Main");
			}
			catch (Exception e)
			{
				Debug.LogError("Lua start failed: " + e.Message);
				s_Build = false;
				LuaEventSystem.SendEvent(LuaEventSystem.EventType.UpdateLuaResourceFailed);
				return;
			}
			LuaEventSystem.SendEvent(LuaEventSystem.EventType.ExtractLuaResource, 1f);
			LuaBehaviour.initialize = true;
			s_LuaInitialized = true;
		}
	}
}
