using System;

namespace UniLua {

	/// <remarks>
	/// Type for functions that write blocks when dumping Lua Function.
	/// </remarks>
	public delegate DumpStatus LuaWriter( Byte[]  bytes, int start, int length );

}
