// Stands in for ulua's LuaInterface.LuaScriptMgr and LuaDLL: one Lua state (NLua over KeraLua's
// native Lua), the registration used by the generated *Wrap classes, and the stack helpers they call.
// NLua carries C# objects into Lua; RegisterLib's methods and fields are laid over NLua's per-type
// metatable. A C# function never raises a Lua error by longjmp: it returns a marker that a small Lua
// wrapper turns into error().
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace LuaInterface
{
	public class LuaScriptMgr
	{
		public static LuaScriptMgr Instance;

		private const string Helper = @"
local ERR = {}
local pack, unpack, rawget, type = table.pack, table.unpack, rawget, type
local H = { ERR = ERR }
function H.wrap(cf)
	return function(...)
		local r = pack(cf(...))
		if r[1] == ERR then error(r[2], 2) end
		return unpack(r, 1, r.n)
	end
end
function H.patch(mt, lib, getters, setters, bridged)
	local oi, on = rawget(mt, '__index'), rawget(mt, '__newindex')
	mt.__index = function(o, k)
		local v = lib and rawget(lib, k)
		if v ~= nil then return v end
		local g = getters[k]
		if g then return g(o, k) end
		v = bridged[k]
		if v ~= nil then return v end
		if type(oi) == 'function' then return oi(o, k) end
		return oi and oi[k]
	end
	mt.__newindex = function(o, k, v)
		local s = setters[k]
		if s then s(o, k, v) else on(o, k, v) end
	end
end
return H";

		private class LibInfo
		{
			public int lib, getters, setters;
		}

		private static readonly List<KeraLua.LuaFunction> s_Keep = new List<KeraLua.LuaFunction>();
		[ThreadStatic] private static string s_PendingError;

		public readonly NLua.Lua lua;
		public readonly string luaRoot;
		private readonly KeraLua.Lua m_Main;
		private readonly int m_ErrRef, m_WrapRef, m_PatchRef;
		private readonly Dictionary<Type, LibInfo> m_Libs = new Dictionary<Type, LibInfo>();
		private readonly HashSet<Type> m_Patched = new HashSet<Type>();

		/// <summary>Scripts are read from luaRoot (name + ".lua"); require finds them there too.</summary>
		public LuaScriptMgr(string luaRoot)
		{
			Instance = this;
			this.luaRoot = luaRoot;
			lua = new NLua.Lua();
			lua.LoadCLRPackage();
			m_Main = lua.State;
			m_Main.DoString(Helper);
			m_Main.GetField(-1, "ERR");
			m_ErrRef = m_Main.Ref(KeraLua.LuaRegistry.Index);
			m_Main.GetField(-1, "wrap");
			m_WrapRef = m_Main.Ref(KeraLua.LuaRegistry.Index);
			m_Main.GetField(-1, "patch");
			m_PatchRef = m_Main.Ref(KeraLua.LuaRegistry.Index);
			m_Main.Pop(1);
			lua["package.path"] = luaRoot + "?.lua;" + lua["package.path"];

			// ulua's LuaBinder: every generated wrap registers itself.
			foreach (Type t in typeof(LuaScriptMgr).Assembly.GetTypes())
			{
				MethodInfo reg = t.Name.EndsWith("Wrap") ? t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(IntPtr) }, null) : null;
				if (reg != null)
					reg.Invoke(null, new object[] { m_Main.Handle });
			}
		}

		public object[] DoFile(string fileName)
		{
			KeraLua.Lua s = m_Main;
			int top = s.GetTop();
			KeraLua.LuaStatus st = s.LoadFile(Path.Combine(luaRoot, fileName + ".lua"));
			if (st == KeraLua.LuaStatus.OK)
				st = s.PCall(0, -1, 0);
			return Results(s, top, st);
		}

		/// <summary>Calls module.func (a function in a global table, or a global function when there is no dot).</summary>
		public object[] CallLuaFunction(string name, params object[] args)
		{
			KeraLua.Lua s = m_Main;
			int top = s.GetTop();
			int dot = name.LastIndexOf('.');
			if (dot < 0)
			{
				s.GetGlobal(name);
			}
			else
			{
				if (s.GetGlobal(name.Substring(0, dot)) != KeraLua.LuaType.Table)
				{
					s.SetTop(top);
					return null;
				}
				s.GetField(-1, name.Substring(dot + 1));
				s.Remove(-2);
			}
			if (!s.IsFunction(-1))
			{
				s.SetTop(top);
				return null;
			}
			foreach (object a in args)
				PushVarObject(s.Handle, a);
			return Results(s, top, s.PCall(args.Length, -1, 0));
		}

		private static object[] Results(KeraLua.Lua s, int top, KeraLua.LuaStatus st)
		{
			if (st != KeraLua.LuaStatus.OK)
			{
				string err = s.ToString(-1, true);
				s.SetTop(top);
				throw new Exception(err ?? "Unknown Lua Error");
			}
			object[] r = new object[s.GetTop() - top];
			for (int i = 0; i < r.Length; i++)
				r[i] = GetVarObject(s.Handle, top + 1 + i);
			s.SetTop(top);
			return r;
		}

		// ---- registration ----

		public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
		{
			// baseType is never read, unlike ulua, where it links the type's metatable to its base
			// type's; here an object whose exact type registered no lib gets only NLua's member
			// lookup plus bridged methods.
			LuaScriptMgr mgr = Instance;
			KeraLua.Lua s = KeraLua.Lua.FromIntPtr(L);
			LibInfo info = new LibInfo();
			s.NewTable();
			foreach (LuaMethod m in regs)
			{
				mgr.PushFunction(s, m.func);
				s.SetField(-2, m.name);
			}
			s.PushCopy(-1);
			s.SetGlobal(libName);
			info.lib = s.Ref(KeraLua.LuaRegistry.Index);
			s.NewTable();
			s.NewTable();
			foreach (LuaField f in fields)
			{
				if (f.getter != null)
				{
					mgr.PushFunction(s, f.getter);
					s.SetField(-3, f.name);
				}
				if (f.setter != null)
				{
					mgr.PushFunction(s, f.setter);
					s.SetField(-2, f.name);
				}
			}
			info.setters = s.Ref(KeraLua.LuaRegistry.Index);
			info.getters = s.Ref(KeraLua.LuaRegistry.Index);
			mgr.m_Libs[t] = info;
		}

		// Pushes fn wrapped so that luaL_error or an exception inside it becomes a Lua error.
		private void PushFunction(KeraLua.Lua s, LuaCSFunction fn)
		{
			KeraLua.LuaFunction f = (IntPtr L) =>
			{
				string outer = s_PendingError;
				s_PendingError = null;
				int n;
				try
				{
					n = fn(L);
				}
				catch (Exception e)
				{
					n = 0;
					if (s_PendingError == null)
						s_PendingError = (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString();
				}
				string err = s_PendingError;
				s_PendingError = outer;
				if (err == null)
					return n;
				KeraLua.Lua ls = KeraLua.Lua.FromIntPtr(L);
				ls.SetTop(0);
				ls.RawGetInteger(KeraLua.LuaRegistry.Index, m_ErrRef);
				ls.PushString(err);
				return 2;
			};
			s_Keep.Add(f);
			s.RawGetInteger(KeraLua.LuaRegistry.Index, m_WrapRef);
			s.PushCFunction(f);
			s.Call(1, 1);
		}

		internal static void SetError(string message)
		{
			if (s_PendingError == null)
				s_PendingError = message;
		}

		// Lays the registered methods and fields (and C# methods taking LuaTable or LuaFunction, which
		// NLua cannot convert to) over the metatable NLua gave the object's type.
		private void Patch(KeraLua.Lua s, Type t)
		{
			if (!m_Patched.Add(t) || !s.GetMetaTable(-1))
				return;
			LibInfo info;
			m_Libs.TryGetValue(t, out info);
			s.RawGetInteger(KeraLua.LuaRegistry.Index, m_PatchRef);
			s.PushCopy(-2);
			if (info != null)
			{
				s.RawGetInteger(KeraLua.LuaRegistry.Index, info.lib);
				s.RawGetInteger(KeraLua.LuaRegistry.Index, info.getters);
				s.RawGetInteger(KeraLua.LuaRegistry.Index, info.setters);
			}
			else
			{
				s.PushNil();
				s.NewTable();
				s.NewTable();
			}
			s.NewTable();
			Dictionary<string, List<MethodInfo>> bridged = new Dictionary<string, List<MethodInfo>>();
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				foreach (ParameterInfo p in m.GetParameters())
				{
					if (p.ParameterType == typeof(LuaTable) || p.ParameterType == typeof(LuaFunction))
					{
						if (!bridged.ContainsKey(m.Name))
							bridged[m.Name] = new List<MethodInfo>();
						bridged[m.Name].Add(m);
						break;
					}
				}
			}
			foreach (KeyValuePair<string, List<MethodInfo>> kv in bridged)
			{
				MethodInfo[] overloads = kv.Value.ToArray();
				PushFunction(s, L => CallBridged(L, overloads));
				s.SetField(-2, kv.Key);
			}
			s.Call(5, 0);
			s.Pop(1);
		}

		private static int CallBridged(IntPtr L, MethodInfo[] overloads)
		{
			int count = LuaDLL.lua_gettop(L);
			object self = GetLuaObject(L, 1);
			foreach (MethodInfo m in overloads)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != count - 1 || !m.DeclaringType.IsInstanceOfType(self))
					continue;
				object[] args = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
				{
					Type pt = ps[i].ParameterType;
					object v = pt == typeof(LuaFunction) ? ToLuaFunction(L, i + 2) : GetVarObject(L, i + 2);
					if (v != null && !pt.IsInstanceOfType(v) && v is IConvertible)
						v = Convert.ChangeType(v, pt);
					args[i] = v;
				}
				object r = m.Invoke(self, args);
				if (m.ReturnType == typeof(void))
					return 0;
				PushVarObject(L, r);
				return 1;
			}
			return LuaDLL.luaL_error(L, "invalid arguments to method: " + overloads[0].DeclaringType.Name + "." + overloads[0].Name);
		}

		// ---- values ----

		internal static object Normalize(object o)
		{
			if (o is long)
				return (double)(long)o;
			if (o is NLua.LuaTable)
				return new LuaTable((NLua.LuaTable)o);
			return o;
		}

		private static object ToObject(IntPtr L, int stackPos)
		{
			LuaScriptMgr mgr = Instance;
			KeraLua.Lua s = KeraLua.Lua.FromIntPtr(L);
			s.PushCopy(stackPos);
			if (L != mgr.m_Main.Handle)
				s.XMove(mgr.m_Main, 1);
			return mgr.lua.Pop();
		}

		public static void PushVarObject(IntPtr L, object o)
		{
			LuaScriptMgr mgr = Instance;
			if (o is double || o is float)
			{
				Push(L, Convert.ToDouble(o));
				return;
			}
			mgr.lua.Push(o);
			if (mgr.m_Main.Type(-1) == KeraLua.LuaType.UserData && o != null)
				mgr.Patch(mgr.m_Main, o.GetType());
			if (L != mgr.m_Main.Handle)
				mgr.m_Main.XMove(KeraLua.Lua.FromIntPtr(L), 1);
		}

		public static void PushObject(IntPtr L, object o)
		{
			PushVarObject(L, o);
		}

		public static void Push(IntPtr L, object o)
		{
			PushVarObject(L, o);
		}

		public static void Push(IntPtr L, Type t)
		{
			PushVarObject(L, t);
		}

		public static void Push(IntPtr L, string str)
		{
			KeraLua.Lua s = KeraLua.Lua.FromIntPtr(L);
			if (str == null)
				s.PushNil();
			else
				s.PushString(str);
		}

		public static void Push(IntPtr L, bool b)
		{
			KeraLua.Lua.FromIntPtr(L).PushBoolean(b);
		}

		// A whole number goes in as a Lua integer, so tostring gives "7" as Lua 5.1 does, not "7.0".
		public static void Push(IntPtr L, double d)
		{
			KeraLua.Lua s = KeraLua.Lua.FromIntPtr(L);
			if (d == Math.Floor(d) && Math.Abs(d) < 9007199254740992.0)
				s.PushInteger((long)d);
			else
				s.PushNumber(d);
		}

		public static object GetVarObject(IntPtr L, int stackPos)
		{
			return Normalize(ToObject(L, stackPos));
		}

		/// <summary>The C# object of a userdata, or null for any other value.</summary>
		public static object GetLuaObject(IntPtr L, int stackPos)
		{
			return LuaDLL.lua_type(L, stackPos) == LuaTypes.LUA_TUSERDATA ? ToObject(L, stackPos) : null;
		}

		public static object GetNetObject(IntPtr L, int stackPos, Type type)
		{
			object o = GetVarObject(L, stackPos);
			if (o != null && !type.IsInstanceOfType(o))
				LuaDLL.luaL_error(L, "bad argument #" + stackPos + " (" + type.Name + " expected)");
			return o;
		}

		public static object GetNetObjectSelf(IntPtr L, int stackPos, string type)
		{
			object o = GetLuaObject(L, stackPos);
			if (o == null)
				LuaDLL.luaL_error(L, "object is nil, expected " + type + " (call with ':')");
			return o;
		}

		public static object GetUnityObject(IntPtr L, int stackPos, Type type)
		{
			return GetNetObject(L, stackPos, type);
		}

		public static string GetLuaString(IntPtr L, int stackPos)
		{
			KeraLua.Lua s = KeraLua.Lua.FromIntPtr(L);
			if (s.IsStringOrNumber(stackPos))
				return s.ToString(stackPos, false);
			object o = GetLuaObject(L, stackPos);
			return o == null ? null : o.ToString();
		}

		public static double GetNumber(IntPtr L, int stackPos)
		{
			KeraLua.Lua s = KeraLua.Lua.FromIntPtr(L);
			if (!s.IsNumber(stackPos))
				LuaDLL.luaL_error(L, "bad argument #" + stackPos + " (number expected)");
			return s.ToNumber(stackPos);
		}

		public static bool GetBoolean(IntPtr L, int stackPos)
		{
			return KeraLua.Lua.FromIntPtr(L).ToBoolean(stackPos);
		}

		public static string[] GetParamsString(IntPtr L, int stackPos, int count)
		{
			List<string> list = new List<string>();
			for (; count > 0; count--, stackPos++)
			{
				string str = GetLuaString(L, stackPos);
				if (str == null)
				{
					LuaDLL.luaL_error(L, "bad argument #" + stackPos + " (string expected)");
					break;
				}
				list.Add(str);
			}
			return list.ToArray();
		}

		public static LuaFunction ToLuaFunction(IntPtr L, int stackPos)
		{
			KeraLua.Lua s = KeraLua.Lua.FromIntPtr(L);
			if (!s.IsFunction(stackPos))
				return null;
			s.PushCopy(stackPos);
			return new LuaFunction(L, s.Ref(KeraLua.LuaRegistry.Index));
		}

		public static void CheckArgsCount(IntPtr L, int count)
		{
			int n = LuaDLL.lua_gettop(L);
			if (n != count)
				LuaDLL.luaL_error(L, "no overload takes '" + n + "' arguments (" + count + " expected)");
		}
	}

	public static class LuaDLL
	{
		public static int lua_gettop(IntPtr luaState)
		{
			return KeraLua.Lua.FromIntPtr(luaState).GetTop();
		}

		public static LuaTypes lua_type(IntPtr luaState, int index)
		{
			return (LuaTypes)KeraLua.Lua.FromIntPtr(luaState).Type(index);
		}

		/// <summary>Marks a Lua error; it is raised when the C# function returns to Lua.</summary>
		public static int luaL_error(IntPtr luaState, string message)
		{
			// Unlike the native luaL_error, which never returns, control comes back here with 0
			// and the caller's code runs on; a later message in the same call is dropped, since
			// only the first is kept.
			LuaScriptMgr.SetError(message);
			return 0;
		}
	}
}
