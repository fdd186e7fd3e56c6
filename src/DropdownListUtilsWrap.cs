/*
 * Exposes DropdownListUtils to Lua through LuaScriptMgr. Register publishes its methods, a
 * constructor named New, GetClassType and the onTapItem field under the library name
 * DropdownListUtils. Each entry point reads its arguments from the Lua stack, with the instance at
 * index 1, calls the matching C# member and returns how many results it pushed. Assigning a Lua
 * function to onTapItem wraps it in a C# delegate that calls back into Lua on each selection.
 */
using System;
using LuaInterface;

public class DropdownListUtilsWrap
{
	private static Type classType = typeof(DropdownListUtils);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("AddOption", AddOption),
			new LuaMethod("BindOption", BindOption),
			new LuaMethod("ClearOptions", ClearOptions),
			new LuaMethod("SetValue", SetValue),
			new LuaMethod("GetValueObject", GetValueObject),
			new LuaMethod("New", _CreateDropdownListUtils),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("onTapItem", get_onTapItem, set_onTapItem),
		};

		// Registers the class with System.Object as its base type, using the method and field
		// tables above.
		LuaScriptMgr.RegisterLib(L, "DropdownListUtils", typeof(DropdownListUtils), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateDropdownListUtils(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New takes exactly one argument, the Dropdown, and any other argument count raises a Lua
		// error.
		if (count == 1)
		{
			UnityEngine.UI.Dropdown arg0 = (UnityEngine.UI.Dropdown)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.UI.Dropdown));
			DropdownListUtils obj = new DropdownListUtils(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: DropdownListUtils.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onTapItem(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DropdownListUtils obj = (DropdownListUtils)o;

		// When no instance is found, the error text depends on the Lua type of argument 1: a table
		// reports an unknown member, and anything else reports indexing a nil value.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onTapItem");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onTapItem on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.onTapItem);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onTapItem(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DropdownListUtils obj = (DropdownListUtils)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onTapItem");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onTapItem on a nil value");
			}
		}

		// A field assignment passes the object, the key and the value, so the new value sits at
		// stack index 3.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		// A value that is not a Lua function, such as an existing TapItem delegate, is converted
		// as a .NET object.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			obj.onTapItem = (DropdownListUtils.TapItem)LuaScriptMgr.GetNetObject(L, 3, typeof(DropdownListUtils.TapItem));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			// The delegate captures L and the Lua function. Each call pushes the byte index and
			// the bound value as two arguments and runs the function in protected mode.
			obj.onTapItem = (param0, param1) =>
			{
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
	static int AddOption(IntPtr L)
	{
		// The count includes self, so a Lua call such as obj:AddOption(text) passes 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		DropdownListUtils obj = (DropdownListUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "DropdownListUtils");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.AddOption(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BindOption(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		DropdownListUtils obj = (DropdownListUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "DropdownListUtils");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		object arg1 = LuaScriptMgr.GetVarObject(L, 3);
		obj.BindOption(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearOptions(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		DropdownListUtils obj = (DropdownListUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "DropdownListUtils");
		obj.ClearOptions();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetValue(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		DropdownListUtils obj = (DropdownListUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "DropdownListUtils");
		// The Lua number is cast to int, which truncates it: 1.9 selects row 1.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetValue(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetValueObject(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		DropdownListUtils obj = (DropdownListUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "DropdownListUtils");
		object o = obj.GetValueObject();
		// Pushes a single result, the bound object, which is null when nothing was bound.
		LuaScriptMgr.PushVarObject(L, o);
		return 1;
	}

}
