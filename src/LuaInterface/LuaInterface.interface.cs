/*
 * Delegates for reading Lua chunks and for functions Lua can call, plus an interface that exposes
 * a LuaTable.
 */
using System;
using System.Runtime.InteropServices;

namespace LuaInterface
{
    public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);

    /// <summary>
    /// Cdecl sets the calling convention the native side uses when this delegate is marshaled as a
    /// function pointer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr luaState);

    public delegate int LuaFunctionCallback(IntPtr luaState);

    public interface ILuaGeneratedType
    {
        LuaTable __luaInterface_getLuaTable();
    }
}
