/*
 * Reserved negative reference values, matching the sentinels of Lua's luaL_ref API.
 */
namespace UniLua {
	public static class LuaConstants {

		// pre-defined references
		public const int LUA_NOREF     = -2;
		public const int LUA_REFNIL    = -1;
	}
}
