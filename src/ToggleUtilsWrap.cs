/*
 * Makes ToggleUtils callable from Lua through the LuaInterface binding layer. Register collects
 * the callable methods and the two property accessors and passes them to LuaScriptMgr.RegisterLib
 * under the name "ToggleUtils". Each callback reads its arguments from the Lua stack and returns
 * how many values it pushed. The property getters read the instance from slot 1, and the setters
 * also read the new value from slot 3. When slot 1 holds no ToggleUtils, a Lua error is raised
 * whose message depends on whether that slot is a table.
 */
using LuaInterface;

public class ToggleUtilsWrap
{
	static System.Type classType = typeof(ToggleUtils);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("BindObj", BindObj),
			new LuaMethod("New", _CreateToggleUtils),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("onToggle", get_onToggle, set_onToggle),
			new LuaField("IsOn", get_IsOn, set_IsOn),
		};

		LuaScriptMgr.RegisterLib(L, "ToggleUtils", typeof(ToggleUtils), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateToggleUtils(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New takes exactly one argument, a Toggle, and pushes the wrapped ToggleUtils. Any other
		// argument count raises a Lua error.
		if (count == 1)
		{
			UnityEngine.UI.Toggle arg0 = (UnityEngine.UI.Toggle)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.UI.Toggle));
			ToggleUtils obj = new ToggleUtils(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: ToggleUtils.New");
		}

		return 0;
	}

	/// <summary>
	/// Push the type of ToggleUtils to Lua stack
	/// </summary>
	/// <param name="L">The lua state</param>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onToggle(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ToggleUtils obj = (ToggleUtils)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 is reported as an unknown member, and anything else as indexing
			// nil.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onToggle");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onToggle on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.onToggle);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsOn(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ToggleUtils obj = (ToggleUtils)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsOn");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsOn on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsOn);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onToggle(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ToggleUtils obj = (ToggleUtils)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onToggle");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onToggle on a nil value");
			}
		}

		// A value that is not a Lua function is converted as a .NET DoToggle delegate. A Lua
		// function is wrapped in a lambda instead.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 obj.onToggle = (ToggleUtils.DoToggle)LuaScriptMgr.GetNetObject(L, 3, typeof(ToggleUtils.DoToggle));
		}	
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.onToggle = (param0, param1) =>
			{
				// The stack top saved here lets PCall and EndPCall restore the stack after the
				// call. The second argument is pushed with PushVarObject, so it may be of any
				// type.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.PushVarObject(L, param1);
				func.PCall(top, 2);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsOn(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ToggleUtils obj = (ToggleUtils)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsOn");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsOn on a nil value");
			}
		}

		// The new value is read from slot 3 as a boolean.
		obj.IsOn = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BindObj(System.IntPtr L)
	{
		// BindObj needs exactly two arguments: the ToggleUtils instance itself, then a value of
		// any type to bind.
		LuaScriptMgr.CheckArgsCount(L, 2);
		ToggleUtils obj = (ToggleUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "ToggleUtils");
		object arg0 = LuaScriptMgr.GetVarObject(L, 2);
		obj.BindObj(arg0);
		return 0;
	}
}
