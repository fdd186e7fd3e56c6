/*
 * Scrambles outgoing payload bytes in place by adding a byte of a fixed private key and
 * subtracting a byte of the public key the server supplies. Both key positions persist across
 * calls, so each packet picks up the key streams where the previous one stopped. Packets must
 * therefore be encoded in exactly the order they are sent.
 */
using System.Text;

namespace g.net
{
    class GSimpleEncrypt
    {
        private string privateKey;
        private byte[] privateKeyBytes;
        private int privateKeyIndex;

        private string publicKey;
        private byte[] publicKeyBytes;
        private int publicKeyIndex;
        internal GSimpleEncrypt(string publicKey) 
        {
            privateKey = "ENCRYPT_KEY_PLACEHOLDER";
            this.publicKey = publicKey;
            this.privateKeyBytes = UTF8Encoding.UTF8.GetBytes(privateKey);
            if (publicKey != null)
            {
                this.publicKeyBytes = UTF8Encoding.UTF8.GetBytes(publicKey);
            }
        }

        internal void encode(byte[] dataBytes)
        {
            if (publicKey == null)
            {
                return;
            }

            int len = dataBytes.Length;
            for (int i = 0;i < len; i++)
            {
                byte ep = privateKeyBytes[privateKeyIndex];
                privateKeyIndex = (privateKeyIndex + 1) % privateKeyBytes.Length;

                byte pp = publicKeyBytes[publicKeyIndex];
                publicKeyIndex = (publicKeyIndex + 1) % publicKeyBytes.Length;

                // The byte cast wraps modulo 256; for example 250 + 10 - 3 = 257 becomes 1.
                dataBytes[i] = (byte)(dataBytes[i] + ep - pp);
            }

        }

        internal string getPublicKey()
        {
            return publicKey;
        }
    }
}
