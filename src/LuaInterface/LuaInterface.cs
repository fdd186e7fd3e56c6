/*
 * Shared Lua types: thread status codes, a delegate that reads a file by name into bytes, and
 * chunk reader state.
 */
using UnityEngine;

namespace LuaInterface
{
    public enum LuaThreadStatus
    {
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
    }

    public delegate byte[] ReadLuaFile(string name); //读取流数据

    public struct ReaderInfo
    {
        public string chunkData;
        public bool finished;
    }

}
