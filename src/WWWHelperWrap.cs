/*
 * Exposes WWWHelper's static helpers to Lua scripts as a library named "WWWHelper". Each callback
 * reads its arguments from the Lua stack, calls the matching WWWHelper method, pushes one result
 * and returns 1, which Lua takes as the number of returned values. Register must run on a Lua
 * state before scripts there can call any of these.
 */
using System;
using LuaInterface;

public class WWWHelperWrap
{
	public WWWHelperWrap()
	{
	}
	private static Type classType = typeof(WWWHelper);
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("MakeWWW", MakeWWW),
			new LuaMethod("IsResponseHeadersContainsKey", IsResponseHeadersContainsKey),
			new LuaMethod("GetResponseHeadersDataByKey", GetResponseHeadersDataByKey),
			new LuaMethod("New", _CreateWWWHelper),
			new LuaMethod("GetClassType", GetClassType),
		};
		LuaField[] fields = new LuaField[0];
		// No fields are exposed, so scripts see only the five functions listed above.
		LuaScriptMgr.RegisterLib(L, "WWWHelper", typeof(WWWHelper), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateWWWHelper(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only a call with no arguments builds an instance; any argument count raises a Lua error.
		if (count == 0)
		{
			WWWHelper obj = new WWWHelper();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: WWWHelper.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MakeWWW(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Takes every argument after the first as strings: MakeWWW(url, "a", "b") gives count 3,
		// so 2 strings starting at index 2.
		string[] arg1 = LuaScriptMgr.GetParamsString(L, 2, count - 1);
		UnityEngine.WWW o = WWWHelper.MakeWWW(arg0, arg1);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsResponseHeadersContainsKey(IntPtr L)
	{
		// Both header functions need exactly two arguments, a WWW object and then a key string.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.WWW arg0 = (UnityEngine.WWW)LuaScriptMgr.GetNetObject(L, 1, typeof(UnityEngine.WWW));
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		bool o = WWWHelper.IsResponseHeadersContainsKey(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetResponseHeadersDataByKey(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.WWW arg0 = (UnityEngine.WWW)LuaScriptMgr.GetNetObject(L, 1, typeof(UnityEngine.WWW));
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		string o = WWWHelper.GetResponseHeadersDataByKey(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
