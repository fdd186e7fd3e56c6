using g.net;

namespace g.http
{
    /// <summary>
    /// The socket connection's running-key encryption, one stream per HTTP session.
    /// </summary>
    class GHttpSimpleEncrypt : GSimpleEncrypt
    {
        internal GHttpSimpleEncrypt(string publicKey)
            : base(publicKey)
        {
        }
    }
}
