/*
 * Static helpers that GZip-compress a byte array, or a slice of one, into a new array, and inflate
 * GZip data back into a new array, using SharpZipLib streams over in-memory MemoryStreams.
 */
using ICSharpCode.SharpZipLib.GZip;
using System.IO;

namespace g.utils{
    class GCompressUtil
    {


        public static byte[] Compress(byte[] inputBytes)
        {
            MemoryStream outStream = new MemoryStream();
            GZipOutputStream zipStream = new GZipOutputStream(outStream);
            zipStream.Write(inputBytes, 0, inputBytes.Length);
            // Closing the GZip stream writes the remaining compressed data and the trailer into
            // outStream; MemoryStream.ToArray still works after the stream is closed.
            zipStream.Close();
            byte[] outputBytes = outStream.ToArray();
            return outputBytes;
        }

        public static byte[] Compress(byte[] inputBytes, int offset, int count)
        {
            MemoryStream outStream = new MemoryStream();
            GZipOutputStream zipStream = new GZipOutputStream(outStream);
            zipStream.Write(inputBytes, offset, count);
            zipStream.Close();
            byte[] outputBytes = outStream.ToArray();
            return outputBytes;
        }

        public static byte[] DecompressBytes(byte[] inputBytes)
        {
            GZipInputStream gzi = new GZipInputStream(new MemoryStream(inputBytes));
            MemoryStream re = new MemoryStream();
            int count = 0;
            byte[] data = new byte[4096];

            // Reads in 4096-byte chunks until Read returns 0 at the end of the stream, so the
            // output size is not limited by the chunk buffer.
            while ((count = gzi.Read(data, 0, data.Length)) != 0)
            {
                re.Write(data, 0, count);
            }

            byte[] outputBytes = re.ToArray();
            return outputBytes;
        }


        public static byte[] DecompressBytes(byte[] inputBytes, int offset, int count)
        {
            // Only the count bytes of inputBytes starting at offset are read as the GZip stream.
            GZipInputStream gzi = new GZipInputStream(new MemoryStream(inputBytes, offset, count));
            MemoryStream re = new MemoryStream();
            int tempCount = 0;
            byte[] data = new byte[4096];

            while ((tempCount = gzi.Read(data, 0, data.Length)) != 0)
            {
                re.Write(data, 0, tempCount);
            }

            byte[] outputBytes = re.ToArray();
            return outputBytes;
        }

    }
}
