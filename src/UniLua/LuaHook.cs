namespace UniLua {

	/// <remarks>
	/// Type for arbitrary functions returned by GetHook
	/// </remarks>
	public delegate void LuaHookDelegate( ILuaState lua, LuaDebug ar );

}
