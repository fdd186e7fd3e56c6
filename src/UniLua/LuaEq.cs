/*
 * Names the three comparisons; ordinals 0, 1, 2 follow Lua's LUA_OPEQ/OPLT/OPLE codes.
 */
namespace UniLua {
	public enum LuaEq {
		LUA_OPEQ, // ==
		LUA_OPLT, // <
		LUA_OPLE  // <=
	}
}
