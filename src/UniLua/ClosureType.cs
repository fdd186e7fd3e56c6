/*
 * Closure kind: a Lua function (0) or a C# function (1).
 */
namespace UniLua {
    public enum ClosureType {
        LUA = 0,
        CSHARP = 1,
    }
}
