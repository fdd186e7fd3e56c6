/*
 * Byte source offering ReadByte and PeekByte, each returning an int.
 */
namespace UniLua {
    public interface ILoadInfo {
        int ReadByte();
        int PeekByte();
    }
}
