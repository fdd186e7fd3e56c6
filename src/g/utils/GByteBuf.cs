/*
 * Growable byte buffer that writes primitives, byte arrays and length-prefixed UTF-8 strings into
 * one backing array and reads them back in the same order. Writes append at writeOffset and reads
 * consume from readOffset, so the readable bytes are the span between the two. A reader has to
 * call the Read methods in the same sequence, and with the same byte-order setting, that the
 * writer used. Multi-byte values go through BitConverter and are reversed when big-endian mode is
 * on, which is the default. MarkReadOffset and ResetReadOffset let a caller peek at data and
 * rewind, and Clear rewinds every offset without zeroing the array.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace g.utils{
    public class GByteBuf 
    {
        /// <summary>
        /// Backing storage that CopyTo replaces with a larger array on growth, so an array obtained
        /// earlier from GetBytes no longer reflects later writes.
        /// </summary>
        private byte[] bytes;
        /// <summary>
        /// Index of the next byte to write, which is also the count of valid bytes used by GetCopy
        /// and ReadableBytes.
        /// </summary>
        private int writeOffset = 0;
        /// <summary>
        /// Index of the next byte to read; each Read method advances it by the number of bytes it
        /// consumed.
        /// </summary>
        private int readOffset = 0;
        /// <summary>
        /// Saved read position that ResetReadOffset restores.
        /// </summary>
        private int marReadOffset = 0;

        /// <summary>
        /// Initial capacity for the parameterless constructor; field initialisers run before the
        /// constructor body, so the array gets 128 bytes unless a subclass changes it earlier.
        /// </summary>
        public int autoLength = 128;

        /// <summary>
        /// When true, multi-byte values are byte-reversed relative to BitConverter's host order,
        /// which on a little-endian host puts them in big-endian order.
        /// </summary>
        private bool isBigEndian = true;

        public GByteBuf(int length)
        {
            bytes = new byte[length];
        }

        public GByteBuf()
        {
            bytes = new byte[autoLength];
        }

        /// <summary>
        /// Keeps a reference to the given array rather than copying it, and marks all of it as
        /// written so it can be read from offset 0 at once.
        /// </summary>
        public GByteBuf(byte[] btyes)
        {
            this.bytes = btyes;
            this.writeOffset = bytes.Length;
        }
        
        public bool IsBigEndian()
        {
            return this.isBigEndian;
        }

        public void SetBigEndian(bool val)
        {
            this.isBigEndian = val;
        }
        
        /// <summary>
        /// Only the offsets are reset; old bytes stay in the array until later writes overwrite
        /// them.
        /// </summary>
        public void Clear()
        {
            readOffset = 0;
            writeOffset = 0;
            marReadOffset = 0;
        }

        public void MarkReadOffset()
        {
            marReadOffset = readOffset;
        }

        public void ResetReadOffset()
        {
            readOffset = marReadOffset;
        }
        
        
        public int ReadableBytes()
        {
            return writeOffset - readOffset;
        }

        public int ReadOffset()
        {
            return this.readOffset;
        }

        public int WriteOffset()
        {
            return this.writeOffset;
        }

        /// <summary>
        /// Grows the array when needed, then copies length bytes from _array starting at offset to
        /// position writeOffset. It does not advance writeOffset, so each caller adds the size
        /// itself. Example: with capacity 128 and writeOffset 126, writing 8 bytes needs 134, so a
        /// 268-byte array is allocated and the old contents copied in.
        /// </summary>
        private void CopyTo(Array _array, int offset, int length)
        {
            int expectLength = writeOffset + length;
            if (expectLength > bytes.Length)
            {
                byte[] dstBytes = new byte[expectLength * 2];
                bytes.CopyTo(dstBytes, 0);
                bytes = dstBytes;
            }

            Array.Copy(_array, offset, bytes, writeOffset, length);
        }
        
        /// <summary>
        /// Used on both the write and the read paths, so values round-trip only if the endian
        /// setting is the same for both.
        /// </summary>
        private void Reverse(byte[] array)
        {
            if (isBigEndian)
            {
                Array.Reverse(array);
            }
        }
        
        /// <summary>
        /// 写单精度浮点小数
        /// </summary>
        /// <param name="f"></param>
        public void WriteFloat(float f)
        {
            byte[] valBytes = BitConverter.GetBytes(f);
            this.Reverse(valBytes);
            this.CopyTo(valBytes, 0, valBytes.Length);
            this.writeOffset += 4;
        }
        
        /// <summary>
        /// 写双精度浮点小数
        /// </summary>
        /// <param name="lf"></param>
        public void WriteDouble(double lf)
        {
            byte[] valBytes = BitConverter.GetBytes(lf);
            this.Reverse(valBytes);
            this.CopyTo(valBytes, 0, valBytes.Length);
            this.writeOffset += 8;
        }

        /// <summary>
        /// Stored as a single byte, 1 or 0; ReadBool treats only 1 as true.
        /// </summary>
        public void WriteBool(bool b)
        {
            if (b)
            {
                WriteByte((sbyte)1);
            }
            else
            {
                WriteByte((sbyte)0);
            }
        }

        public void WriteByte(byte b)
        {
            byte[] valBytes = new byte[1];
            valBytes[0] = b;
            this.CopyTo(valBytes, 0, valBytes.Length);
            this.writeOffset++;
        }

        public void WriteByte(sbyte b)
        {
            byte[] valBytes = new byte[1];
            valBytes[0]=(byte)b;
            this.CopyTo(valBytes, 0, valBytes.Length);
            this.writeOffset++;
        }
        
        public void WriteShort(Int16 s)
        {
            byte[] valBytes = BitConverter.GetBytes(s);
            this.Reverse(valBytes);
            this.CopyTo(valBytes, 0, valBytes.Length);
            this.writeOffset += 2;
        }
        
        public void WriteInt(Int32 i)
        {
            byte[] valBytes = BitConverter.GetBytes(i);
            this.Reverse(valBytes);
            this.CopyTo(valBytes, 0, valBytes.Length);
            this.writeOffset += 4;
        }

        public void WriteLong(Int64 i)
        {
            byte[] valBytes = BitConverter.GetBytes(i);
            this.Reverse(valBytes);
            this.CopyTo(valBytes, 0, valBytes.Length);
            this.writeOffset += 8;
        }

        public void WriteBytes(byte[] b)
        {
            this.CopyTo(b, 0, b.Length);
            this.writeOffset += b.Length;
        }
        
        /// <summary>
        /// Each sbyte is reinterpreted bit for bit, so -1 is stored as 255.
        /// </summary>
        public void WriteSBytes(sbyte[] b)
        {
            byte[] byteB = Array.ConvertAll(b, a => (byte)a);
            this.CopyTo(byteB, 0, byteB.Length);
            this.writeOffset += byteB.Length;
        }

        public void WriteBytes(byte[] b,int offset,int length)
        {
            this.CopyTo(b, offset, length);
            this.writeOffset += length;
        }

        /// <summary>
        /// Moves the read position by num; a negative value moves it back.
        /// </summary>
        public void SkipRead(int num)
        {
            this.readOffset += num;
        }

        /// <summary>
        /// Advances writeOffset without calling CopyTo, so the array is not grown here, and the
        /// skipped bytes keep whatever the array already held.
        /// </summary>
        public void SkipWrite(int num)
        {
            this.writeOffset += num;
        }

        /// <summary>
        /// Writes a signed 16-bit UTF-8 byte count followed by the bytes, with -1 marking null and
        /// 0 for an empty string. Example: "hi" writes length 2, then the bytes 0x68 and 0x69.
        /// </summary>
        public void WriteString(string s)
        {
            if (s != null)
            {
                byte[] strBytes = Encoding.UTF8.GetBytes(s);
                WriteShort((short)strBytes.Length);
                WriteBytes(strBytes);
            }
            else
            {
                WriteShort(-1);
            }
        }

        /// <summary>
        /// Returns the live backing array, including the unused capacity past writeOffset; GetCopy
        /// returns just the written bytes.
        /// </summary>
        public byte[] GetBytes()
        {
            return this.bytes;
        }

        /// <summary>
        /// Copies bytes 0 up to writeOffset, whatever readOffset is.
        /// </summary>
        public byte[] GetCopy()
        {
            byte[] b = new byte[this.writeOffset];
            Array.Copy(this.bytes, b, this.writeOffset);
            return b;
        }

        public byte ReadByte()
        {
            byte b = this.bytes[this.readOffset];
            this.readOffset++;
            return b;
        }

        public bool ReadBool()
        {
            byte b = this.ReadByte();
            if (b == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a new array of exactly bytesNum bytes; Array.Copy throws if that range runs past
        /// the end of the backing array.
        /// </summary>
        public byte[] ReadBytes(int bytesNum)
        {
            byte[] valBytes = new byte[bytesNum];
            Array.Copy(this.bytes, this.readOffset, valBytes, 0, bytesNum);
            this.readOffset += bytesNum;
            return valBytes;
        }

        public sbyte[] ReadSBytes(int bytesNum)
        {
            byte[] tempBytes = new byte[bytesNum];
            Array.Copy(this.bytes, this.readOffset, tempBytes, 0, bytesNum);
            this.readOffset += bytesNum;
            sbyte[] valBytes = Array.ConvertAll(tempBytes, a => (sbyte)a);
            return valBytes;
        }

        /// <summary>
        /// Copies the bytes into a temporary array first, so that Reverse changes the copy and not
        /// the buffer, and then decodes the copy.
        /// </summary>
        public Int16 ReadShort()
        {
            byte[] valBytes = new byte[2];
            Array.Copy(bytes, this.readOffset, valBytes, 0, 2);
            this.Reverse(valBytes);
            this.readOffset += 2;
            return BitConverter.ToInt16(valBytes, 0);
        }

        public Int32 ReadInt()
        {
            byte[] valBytes = new byte[4];
            Array.Copy(bytes, this.readOffset, valBytes, 0, 4);
            this.Reverse(valBytes);
            this.readOffset += 4;
            return BitConverter.ToInt32(valBytes, 0);
        }

        public Int64 ReadLong()
        {
            byte[] valBytes = new byte[8];
            Array.Copy(bytes, this.readOffset, valBytes, 0, 8);
            this.Reverse(valBytes);
            this.readOffset += 8;
            return BitConverter.ToInt64(valBytes, 0);
        }
        
        /// <summary>
        /// 读取单精度浮点小数
        /// </summary>
        /// <returns></returns>
        public float ReadFloat()
        {
            byte[] valBytes = new byte[4];
            Array.Copy(bytes, this.readOffset, valBytes, 0, 4);
            this.Reverse(valBytes);
            this.readOffset += 4;
            return BitConverter.ToSingle(valBytes, 0); 
        }
        /// <summary>
        /// 读取双精度浮点小数
        /// </summary>
        /// <returns></returns>
        public double ReadDouble()
        {
            byte[] valBytes = new byte[8];
            Array.Copy(bytes, this.readOffset, valBytes, 0, 8);
            this.Reverse(valBytes);
            this.readOffset += 8;
            return BitConverter.ToDouble(valBytes, 0);
        }

        /// <summary>
        /// 读取一个字符串
        /// </summary>
        /// <returns></returns>
        public string ReadString()
        {
            // Reverses WriteString: a length of -1 returns null after consuming only these 2
            // bytes.
            Int16 length = this.ReadShort();
            if (length == -1)
            {
                return null;
            }
            byte[] strBytes = new byte[length];
            Array.Copy(bytes, this.readOffset, strBytes, 0, length);
            this.readOffset += length;
            // Decodes exactly length bytes, so a length of 0 gives an empty string.
            return Encoding.UTF8.GetString(strBytes);
        }
    }
}
