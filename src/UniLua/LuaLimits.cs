using System;

namespace UniLua {
	/// <summary>
	/// MAXUPVAL is Byte.MaxValue, 255, so an upvalue index fits in one byte; MAX_INT stays two
	/// below Int32.MaxValue.
	/// </summary>
	public static class LuaLimits {

		/// <remarks>
		/// maximum value for an int
		/// </remarks>
		public const int MAX_INT = Int32.MaxValue - 2;    // Int32.MaxValue  was too large

		/// <remarks>
		///  internal assumptions
		/// </remarks>
		public const int MAXUPVAL = Byte.MaxValue;

		/// <remarks>
		/// maximum nummber of nested C function calls.
		/// </remarks>
		public const int LUAI_MAXCCALLS = 200;

		/// <remarks>
		/// maximum depth for nested C calls and syntactical nested non-terminals
		/// in a program
		/// </remarks>
		public const int MAXSTACK = 250;

	}
}
