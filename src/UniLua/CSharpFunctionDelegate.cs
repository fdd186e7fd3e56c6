/*
 * Signature of a C# function that Lua can call, taking the state and returning an int.
 */
namespace UniLua {
    public delegate int CSharpFunctionDelegate(ILuaState state);
}
