// Stands in for UniLua (xebecnan/UniLua, a pure C# Lua 5.2): the part of its API the game calls
// (LuaAPI.NewState, ILuaState, ThreadStatus, LuaDebug), handing on to real Lua 5.4 through KeraLua.
// UniLua's 5.2 meaning is kept: numbers are doubles, ToInteger truncates, Call raises a C# exception.
using System;

namespace UniLua
{
	public enum ThreadStatus
	{
		LUA_RESUME_ERROR = -1,
		LUA_OK = 0,
		LUA_YIELD = 1,
		LUA_ERRRUN = 2,
		LUA_ERRSYNTAX = 3,
		LUA_ERRMEM = 4,
		LUA_ERRGCMM = 5,
		LUA_ERRERR = 6,
		LUA_ERRFILE = 7,
	}

	public class LuaDebug
	{
	}

	public class LuaRuntimeException : Exception
	{
		public ThreadStatus ErrCode;

		public LuaRuntimeException(ThreadStatus errCode, string msg) : base(msg)
		{
			ErrCode = errCode;
		}
	}

	public interface ILuaState
	{
		void L_OpenLibs();
		ThreadStatus L_DoFile(string filename);
		ThreadStatus L_DoString(string s);
		void GetGlobal(string name);
		bool IsFunction(int index);
		void PushNumber(double n);
		void PushInteger(int n);
		void Call(int numArgs, int numResults);
		double ToNumber(int index);
		int ToInteger(int index);
		string ToString(int index);
		void Remove(int index);
	}

	public static class LuaAPI
	{
		public static ILuaState NewState()
		{
			return new LuaState();
		}
	}

	internal class LuaState : ILuaState
	{
		private readonly KeraLua.Lua L = new KeraLua.Lua(false);

		public void L_OpenLibs()
		{
			L.OpenLibs();
		}

		public ThreadStatus L_DoFile(string filename)
		{
			ThreadStatus status = Status(L.LoadFile(filename));
			return status != ThreadStatus.LUA_OK ? status : Status(L.PCall(0, -1, 0));
		}

		public ThreadStatus L_DoString(string s)
		{
			ThreadStatus status = Status(L.LoadString(s));
			return status != ThreadStatus.LUA_OK ? status : Status(L.PCall(0, -1, 0));
		}

		// Lua 5.4 numbers the file error 6; UniLua's 5.2 numbering puts ERRGCMM there.
		private static ThreadStatus Status(KeraLua.LuaStatus s)
		{
			switch (s)
			{
				case KeraLua.LuaStatus.OK: return ThreadStatus.LUA_OK;
				case KeraLua.LuaStatus.Yield: return ThreadStatus.LUA_YIELD;
				case KeraLua.LuaStatus.ErrRun: return ThreadStatus.LUA_ERRRUN;
				case KeraLua.LuaStatus.ErrSyntax: return ThreadStatus.LUA_ERRSYNTAX;
				case KeraLua.LuaStatus.ErrMem: return ThreadStatus.LUA_ERRMEM;
				case KeraLua.LuaStatus.ErrErr: return ThreadStatus.LUA_ERRERR;
				default: return ThreadStatus.LUA_ERRFILE;
			}
		}

		public void GetGlobal(string name)
		{
			L.GetGlobal(name);
		}

		public bool IsFunction(int index)
		{
			return L.IsFunction(index);
		}

		public void PushNumber(double n)
		{
			L.PushNumber(n);
		}

		// Lua 5.2 has no integer subtype: the value goes in as a number, so 7 / 2 and 7 % 0 behave as in UniLua.
		public void PushInteger(int n)
		{
			L.PushNumber(n);
		}

		// UniLua's Call throws a C# exception on a Lua error; a native lua_call would abort the process instead.
		public void Call(int numArgs, int numResults)
		{
			KeraLua.LuaStatus s = L.PCall(numArgs, numResults, 0);
			if (s != KeraLua.LuaStatus.OK)
			{
				string msg = L.ToString(-1);
				L.Pop(1);
				throw new LuaRuntimeException(Status(s), msg);
			}
		}

		public double ToNumber(int index)
		{
			return L.ToNumber(index);
		}

		// UniLua converts with a C# cast, truncating toward zero (Lua 5.4's lua_tointeger gives 0 for 2.5).
		public int ToInteger(int index)
		{
			if (L.IsInteger(index))
				return (int)L.ToInteger(index);
			return (int)L.ToNumber(index);
		}

		public string ToString(int index)
		{
			return L.ToString(index, false);
		}

		public void Remove(int index)
		{
			L.Remove(index);
		}
	}
}
