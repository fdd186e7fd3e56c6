/*
 * Lua binary operators numbered 0 to 14, with NOBINOPR (15) meaning no binary operator.
 */
namespace UniLua {
    public enum BinOpr {
        ADD = 0,
        SUB = 1,
        MUL = 2,
        DIV = 3,
        MOD = 4,
        POW = 5,
        CONCAT = 6,
        EQ = 7,
        LT = 8,
        LE = 9,
        NE = 10,
        GT = 11,
        GE = 12,
        AND = 13,
        OR = 14,
        NOBINOPR = 15,
    }
}
