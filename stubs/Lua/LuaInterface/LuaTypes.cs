// Stands in for ulua's LuaInterface: LuaTypes (Lua's type tags), MonoPInvokeCallbackAttribute,
// LuaMethod and LuaField (what the generated *Wrap classes register).
using System;

namespace LuaInterface
{
	public enum LuaTypes
	{
		LUA_TNONE = -1,
		LUA_TNIL = 0,
		LUA_TBOOLEAN = 1,
		LUA_TLIGHTUSERDATA = 2,
		LUA_TNUMBER = 3,
		LUA_TSTRING = 4,
		LUA_TTABLE = 5,
		LUA_TFUNCTION = 6,
		LUA_TUSERDATA = 7,
		LUA_TTHREAD = 8,
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
		}
	}

	public struct LuaMethod
	{
		public string name;
		public LuaCSFunction func;

		public LuaMethod(string str, LuaCSFunction f)
		{
			name = str;
			func = f;
		}
	}

	public struct LuaField
	{
		public string name;
		public LuaCSFunction getter;
		public LuaCSFunction setter;

		public LuaField(string str, LuaCSFunction g, LuaCSFunction s)
		{
			name = str;
			getter = g;
			setter = s;
		}
	}
}
