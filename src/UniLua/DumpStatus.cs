/*
 * Dump result: OK is 0 and ERROR is 1.
 */
namespace UniLua {
    public enum DumpStatus {
        OK = 0,
        ERROR = 1,
    }
}
