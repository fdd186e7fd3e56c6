namespace UniLua {

	internal enum OpArgMask {
		OpArgN,  /* argument is not used */
		OpArgU,  /* argument is used */
		OpArgR,  /* argument is a register or a jump offset */
		OpArgK   /* argument is a constant or register/constant */
	}


	internal enum OpMode {
		/// <summary>
		/// iAsBx holds a signed Bx for jump offsets; iAx uses one wide A operand with no B or C.
		/// </summary>
		iABC, iABx, iAsBx, iAx
	}

	internal struct OpCodeMode {
		public bool  TMode;  // operator is a test (next instruction must be a jump)
		public bool  AMode;  // instruction set register A

		public OpArgMask BMode;  // B arg mode
		public OpArgMask CMode;  // C arg mode
		public OpMode OpMode;
	}
}
