/*
 * Unary operator kinds: negation, logical not and length, plus NOUNOPR, placed last.
 */
namespace UniLua {

	public enum UnOpr {
		MINUS, NOT, LEN, NOUNOPR
	}

}
