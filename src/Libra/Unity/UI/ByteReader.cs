/*
 * Reads a byte array, or a TextAsset's bytes, one UTF-8 line at a time by moving an offset, and
 * ReadDictionary builds a key-to-value map from "key = value" lines on top of ReadLine.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace Libra.Unity.UI
{
    /// <summary>
    /// 读取字节
    /// </summary>
    public class ByteReader
    {
        byte[] mBuffer;
        int mOffset = 0;

        public ByteReader(byte[] bytes) { mBuffer = bytes; }

        public ByteReader(TextAsset asset) { mBuffer = asset.bytes; }

        public bool canRead { get { return (mBuffer != null && mOffset < mBuffer.Length); } }

        static string ReadLine(byte[] buffer, int start, int count)
        {
            return Encoding.UTF8.GetString(buffer, start, count);
        }

        public string ReadLine()
        {
            // Bytes below 32 at the cursor are skipped first, so blank lines, the second byte of a
            // CR LF pair and leading tabs vanish; the scan then stops after the first '\n' or
            // '\r'.
            var max = mBuffer.Length;
            while (mOffset < max && mBuffer[mOffset] < 32) ++mOffset;
            var end = mOffset;

            if (end < max)
            {
                for (; ; )
                {
                    if (end < max)
                    {
                        int byte1 = mBuffer[end++];
                        if (byte1 == '\n' || byte1 == '\r') break;
                    }
                    else
                    {
                        // Running off the end pushes end one past the buffer so the "- 1" below
                        // keeps the final character: for "ab" with no newline, end becomes 3 and
                        // the count is 3 - 0 - 1 = 2.
                        ++end;
                        break;
                    }
                }
                var line = ReadLine(mBuffer, mOffset, end - mOffset - 1);
                mOffset = end;
                return line;
            }
            mOffset = max;
            return null;
        }

        public Dictionary<string, string> ReadDictionary()
        {
            var dict = new Dictionary<string, string>();
            var separator = new char[] { '=' };
            while (canRead)
            {
                string line = ReadLine();
                if (line == null) break;
                if (line.StartsWith("//")) continue;

                // Splitting only at the first '=' lets a value contain '='. Lines that don't give
                // two non-empty parts are dropped, and a repeated key keeps its last value.
                string[] split = line.Split(separator, 2, StringSplitOptions.RemoveEmptyEntries);

                if (split.Length == 2)
                {
                    string key = split[0].Trim();
                    // A literal backslash followed by n becomes a real newline.
                    string val = split[1].Trim().Replace("\\n", "\n");
                    dict[key] = val;
                }
            }
            return dict;
        }
    }
}
