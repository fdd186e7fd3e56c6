/*
 * Factory delegate returning a GProtocolClass for a byte id, allowing at most 256 distinct ids.
 */
namespace g.net
{
    public delegate GProtocolClass GPFactory(byte cid);
}
