/*
 * Call frame flags, each a distinct power of two so several can be combined.
 */
namespace UniLua {
    public enum CallStatus {
        CIST_NONE = 0,
        CIST_LUA = 1,
        CIST_HOOKED = 2,
        CIST_REENTRY = 4,
        CIST_YIELDED = 8,
        CIST_YPCALL = 16,
        CIST_STAT = 32,
        CIST_TAIL = 64,
    }
}
