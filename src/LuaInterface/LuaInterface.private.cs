/*
 * Internal helpers: a delegate that pulls a value from a Lua stack position, a class type with its
 * return type arrays, and method argument details.
 */
using UnityEngine;
using System;

namespace LuaInterface
{ 
    internal delegate object ExtractValue(IntPtr luaState, int stackPos);

    internal struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes;
    }

    internal struct MethodArgs
    {
        public int index;
        public ExtractValue extractValue;
        public bool isParamsArray;
        public Type paramsArrayType;
    }
}
