// Stands in for ulua's LuaInterface.LuaTable and LuaFunction, over NLua's table and a registry
// reference on the native state. Numbers come out as double (Lua 5.1's only number type).
using System;
using System.Collections;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaTable
	{
		private readonly NLua.LuaTable m_Table;

		internal LuaTable(NLua.LuaTable table)
		{
			m_Table = table;
		}

		public object this[object key]
		{
			get { return LuaScriptMgr.Normalize(m_Table[key]); }
		}

		public ICollection Keys
		{
			get
			{
				List<object> keys = new List<object>();
				foreach (object k in m_Table.Keys)
					keys.Add(LuaScriptMgr.Normalize(k));
				return keys;
			}
		}
	}

	public class LuaFunction
	{
		private readonly IntPtr m_L;
		private readonly int m_Ref;

		internal LuaFunction(IntPtr L, int reference)
		{
			m_L = L;
			m_Ref = reference;
		}

		/// <summary>Pushes the function; the caller pushes the arguments, then PCall(top, count).</summary>
		public int BeginPCall()
		{
			KeraLua.Lua s = KeraLua.Lua.FromIntPtr(m_L);
			int top = s.GetTop();
			s.RawGetInteger(KeraLua.LuaRegistry.Index, m_Ref);
			return top;
		}

		public bool PCall(int oldTop, int args)
		{
			KeraLua.Lua s = KeraLua.Lua.FromIntPtr(m_L);
			if (s.PCall(args, -1, 0) == KeraLua.LuaStatus.OK)
				return true;
			string err = s.ToString(-1, true);
			s.SetTop(oldTop);
			throw new Exception(err ?? "Unknown Lua Error");
		}

		public void EndPCall(int oldTop)
		{
			KeraLua.Lua.FromIntPtr(m_L).SetTop(oldTop);
		}
	}
}
