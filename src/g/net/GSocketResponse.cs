/*
 * Incoming message: Build turns one received frame into a protocol code, a download serial and a
 * parameter list, and the typed getters read the parameters back by index. The frame starts with a
 * flag byte and an 8-byte serial, followed by a 4-byte offset when the extra cipher is used. The
 * rest is deciphered first and decompressed second, the reverse of the request side, which
 * compresses before it encrypts.
 */
using System;
using System.Text;
using System.Collections.Generic;

using g.utils;

namespace g.net
{
    public class GSocketResponse : GSocketMessage
    {
        protected short protocolCode;
        private List<object> paramList = new List<object>();

		private long serialDownload;
        public GSocketResponse(short protocolCode, long serialDownload, params object[] paramArray)
        {
            this.protocolCode = protocolCode;
            if (paramArray != null)
            {
                this.paramList.AddRange(paramArray);
            }
			this.serialDownload = serialDownload;
		}

		// 零时方案
		private static byte[] PRIVATE_KEY = UTF8Encoding.UTF8.GetBytes("EXTRA_ENCRYPT_KEY_PLACEHOLDER");

		internal static GSocketResponse Build(byte[] packets, GPFactory factory)
        {

			GByteBuf bufs = new GByteBuf(packets);
			byte extraEncryptKey = bufs.ReadByte();
			long serialDownload = bufs.ReadLong();
            // Bit 0x1 marks compression and bit 0x2 the extra cipher; other bits are ignored.
            bool isCompress = (extraEncryptKey & 0x1) == 0x1;
			bool extraEncrypt = (extraEncryptKey & 0x2) == 0x2;

			int extraEncryptOffset = 0;
			if(extraEncrypt)
			{
				extraEncryptOffset = bufs.ReadInt();
			}

			// 获取压缩数据
			byte[] datas = new byte[bufs.ReadableBytes()];
			// Copies everything after the header into its own array so it can be deciphered in
			// place.
			Array.Copy(packets,bufs.ReadOffset(),datas,0,bufs.ReadableBytes());

			// 二次加密
			if (extraEncrypt)
			{
				DecodeExtraEncrypt(datas,extraEncryptOffset);
			}


			if (isCompress)
            {
				datas = GCompressUtil.DecompressBytes(datas);
            }

			bufs = new GByteBuf(datas);


			short protocolCode = bufs.ReadShort(); //协议号

            byte paramLength = bufs.ReadByte();
			object[] paramArray = new object[paramLength];
			for (int i = 0;i < paramLength;i ++)
			{
				sbyte type = (sbyte)bufs.ReadByte();
				// Positive type bytes are class ids resolved through factory; zero and negative
				// values denote base types.
				if (type > 0)//代表是object对象
				{
					GProtocolClass pc = factory((byte)type);
					pc.read(bufs);
					paramArray[i] = pc;
				}
				else
				{
					paramArray[i] = GBaseTypeTools.readBaseType(type, bufs);
				}
			}
			GSocketResponse result = new GSocketResponse(protocolCode, serialDownload, paramArray);
			return result;
		}
        public short GetProtocolCode()
        {
            return this.protocolCode;
        }

		/// <summary>
		/// 返回参数长度
		/// </summary>
		public int ParamsLength()
		{
			return paramList.Count;
		}
		
		public long GetSerialDownload()
		{
			return serialDownload;
		}

        public GProtocolClass Get(int index)
		{
			if (index < paramList.Count)
			{
				return paramList[index] as GProtocolClass;
			}

			return null;
		}

        public object GetObject(int index)
        {
            if (index < paramList.Count)
            {
                return paramList[index];
            }
            return null;
        }

        public sbyte GetSbyte(int index)
        {
            // The numeric getters use Convert, so a missing index (null) yields 0 and any stored
            // numeric type is converted. The float, double, string, bool and DateTime getters
            // unbox directly and need the exact stored type.
            return Convert.ToSByte(GetObject(index));
        }

		public short GetShort(int index)
		{
			return Convert.ToInt16(GetObject(index));
		}

		public int GetInt(int index)
		{
			return Convert.ToInt32(GetObject(index));
		}

		public long GetLong(int index)
		{
			return Convert.ToInt64(GetObject(index));
		}

		public float GetFloat(int index)
		{
			return (float)GetObject(index);
		}

		public double GetDouble(int index)
		{
			return (double)GetObject(index);
		}

		public string GetString(int index)
		{
			return (string)GetObject(index);
		}

		public bool GetBool(int index)
		{
			return (bool)GetObject(index);
		}

		public DateTime GetDateTime(int index)
		{
			return (DateTime)GetObject(index);
		}

		public List<T> GetParamList<T>(int offset, int length) where T:GProtocolClass
		{
			// -1 means to the end, and the length is clipped to what remains after offset: 5
			// params with offset 2 give items 2, 3 and 4. An offset past the end makes the length
			// negative, and the list constructor throws.
			length = (length != -1) ? length : paramList.Count;
			length = Math.Min(length, paramList.Count - offset);
			List<T> result = new List<T>(length);
			for (int i = offset; result.Count < length && i < paramList.Count; i++)
			{
				// Throws InvalidCastException if a parameter in range is not the requested
				// protocol class.
				GProtocolClass protocol = (GProtocolClass)paramList[i];
				T tprotocol = (T)protocol;
				result.Add(tprotocol);
			}
			return result;
		}

		public List<T> GetParamList<T>(int offset) where T : GProtocolClass
		{
			return this.GetParamList<T>(offset, -1);
		}

		public List<T> GetParamList<T>() where T : GProtocolClass
		{
			return this.GetParamList<T>(0,-1);
		}

		private static void DecodeExtraEncrypt(byte[] bytes, int extraEncryptKey)
		{
			int len = bytes.Length;

			extraEncryptKey = extraEncryptKey % PRIVATE_KEY.Length;
			for (int i = 0;i < len; i++)
			{
				byte pp = PRIVATE_KEY[extraEncryptKey];
				extraEncryptKey = (extraEncryptKey + 1) % PRIVATE_KEY.Length;
				// The sign follows the parity of the advanced index. With a 4-byte key and offset
				// 6, decoding starts at index 2. Byte 0 adds key[2] because the index becomes 3;
				// byte 1 subtracts key[3] because the index wraps to 0.
				if(extraEncryptKey % 2 == 0)
				{
					bytes[i] = (byte)(bytes[i] - pp);
				}else
				{
					bytes[i] = (byte)(bytes[i] + pp);
				}
				
			}
		}
	}
}
