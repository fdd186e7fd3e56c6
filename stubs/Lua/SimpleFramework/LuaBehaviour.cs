// Stands in for ulua SimpleFramework's LuaBehaviour: a MonoBehaviour whose CallMethod(func, args)
// calls func in the Lua table named after its GameObject (e.g. FrLoginUI.LaunchLoginSystem).
using LuaInterface;
using UnityEngine;

namespace SimpleFramework
{
	public class LuaBehaviour : MonoBehaviour
	{
		/// <summary>Set once the Lua state is up (GlobalGenerator.Build).</summary>
		public static bool initialize = false;

		protected LuaScriptMgr LuaManager
		{
			get { return LuaScriptMgr.Instance; }
		}

		protected object[] CallMethod(string func, params object[] args)
		{
			if (!initialize)
				return null;
			return Util.CallMethod(gameObject.name, func, args);
		}
	}
}
