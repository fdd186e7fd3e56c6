/*
 * Outgoing message: a protocol code plus ordered parameters, with Flush producing the wire frame.
 * Flush assigns an upload serial on first use and serializes the parameters. It compresses when
 * asked or when the body exceeds SERVER_MAX_PACKET_SIZE, then encrypts the body. Finally it
 * prepends the length, a flag byte and the serial, which the receiver compares when resending
 * after a reconnect.
 */
using System;
using System.Collections.Generic;

using g.utils;
namespace g.net
{
	public class GSocketRequest
	{

		public const int SERVER_MAX_PACKET_SIZE = 500;

		private short protocolCode;
		private List<object> paramArray;

		private bool isCompress;
        private int serialUpload = 0;
        
		/// <summary>
		/// Static, so one counter numbers requests from every connection and thread.
		/// </summary>
		private static AtomicInteger Serial_Upload_Number = new AtomicInteger(0);

        public GSocketRequest(short protocolCode, bool isCompress, object [] paramArray)
		{
			this.protocolCode = protocolCode;
			this.isCompress = isCompress;
			this.paramArray = new List<object>();
			if (paramArray!= null && paramArray.Length > 0)
			{
				this.paramArray.AddRange(paramArray);
			}
        }

		public int ParamCount
		{
			get
			{
				return paramArray.Count;
			}
		}

		public bool IsCompress
		{
			get
			{
				return isCompress;
			}
		}

		public static GSocketRequest Build(short protocolCode, params object[] paramArray)
		{
			return new GSocketRequest(protocolCode, false, paramArray);
		}
		
		public static GSocketRequest BuildGameRequest(short protocolCode, bool isCompress = false, params object[] paramArray)
		{

			GSocketRequest result = Build(protocolCode, paramArray);
			result.isCompress = isCompress;
			// A serial of -1 is not replaced in Flush, so game requests are sent with -1 instead
			// of a fresh serial.
			result.serialUpload = -1;
			return result;
		}

		public static GSocketRequest BuildCompress(short protocolCode, params object[] paramArray)
		{
			return new GSocketRequest(protocolCode, true, paramArray);
		}

        /// <summary>
        /// 报文协议
        /// 4个字节是长度
        ///     1个字节的标记位（是否被压缩）
        ///     4个字节是上行序号
        ///       -------------------------------------以下数据可能被压缩、加密
        ///     2个字节是协议号
        ///     1个字节是参数个数
        ///     每个参数：对象为1个字节的对象协议号加对象数据，否则为基础类型数据
        /// </summary>
        internal static byte[] Flush(GSocketRequest request, GSimpleEncrypt encrypt)
        {

			// 0 marks a request that has not yet been numbered. Any other value is kept, so a
			// resent request carries its original serial.
			if(request.serialUpload == 0)
			{
				request.serialUpload = Serial_Upload_Number.GetAndIncrement();
			}

            GByteBuf bufs = new GByteBuf();
            bufs.WriteShort(request.protocolCode);
			// The count is a single byte, so more than 255 parameters wrap.
			bufs.WriteByte((byte)request.paramArray.Count);
            foreach (object o in request.paramArray)
            {
                if (o is GProtocolClass)
                {
                    GProtocolClass tmp = o as GProtocolClass;
                    // The response side reads this id as a signed byte and treats it as an object
                    // only when it is positive, so ids must lie in 1..127.
                    bufs.WriteByte((byte)tmp.cid());
                    tmp.write(bufs);
                }
                else
                {
                    GBaseTypeTools.writeBaseType(bufs, o);
                }
            }

			byte[] packets =  bufs.ReadBytes(bufs.WriteOffset());

			byte extraEncryptKey = 0;

			// Bit 0x1 of the flag byte tells the reader that the body is compressed.
			if(request.isCompress || packets.Length > GSocketRequest.SERVER_MAX_PACKET_SIZE)
			{
				extraEncryptKey |= 0x1;
				packets = GCompressUtil.Compress(packets);
				if(packets.Length > GSocketRequest.SERVER_MAX_PACKET_SIZE)
				{
					throw new Exception("压缩后数据仍然超出");
				}
			}

            if (encrypt != null)
            {
                // Encryption runs after compression and covers only the body; the flag byte and
                // serial stay readable.
                encrypt.encode(packets);
            }

			// The length counts the flag byte, serial and body but not itself: a 20-byte body
			// gives len 25 and a 29-byte frame.
			int len = 5 + packets.Length;

			GByteBuf nbufs = new GByteBuf(4 + len); //字节缓冲
            nbufs.WriteInt(len);
			nbufs.WriteByte(extraEncryptKey);
			nbufs.WriteInt(request.serialUpload);
			nbufs.WriteBytes(packets);

            return nbufs.GetBytes();
        }

        public short GetProtocolCode()
        {
            return this.protocolCode;
        }

		/// <summary>
		/// An index past the end returns null; a negative index throws.
		/// </summary>
		public object GetParam(int index)
		{
			if(paramArray.Count > index)
			{
				return paramArray[index];
			}

            return null;
		}

		/// <summary>
		/// Throws if index is past the end, so the sender's ping stamp needs the ping request to
		/// already hold parameter 0.
		/// </summary>
		internal void setParam(int index, object param)
        {
            this.paramArray[index] = param;
        }

		#region 辅助功能

		public void addParam(GProtocolClass param)
		{
			paramArray.Add(param);
		}

        public void addParam(sbyte param)
        {
            paramArray.Add(param);
        }

		public void addParam(short param)
		{
			paramArray.Add(param);
		}

		public void addParam(int param)
		{
			paramArray.Add(param);
		}

		public void addParam(long param)
		{
			paramArray.Add(param);
		}

		public void addParam(float param)
		{
			paramArray.Add(param);
		}

		public void addParam(double param)
		{
			paramArray.Add(param);
		}

		public void addParam(string param)
		{
			paramArray.Add(param);
		}

		public void addParam(bool param)
		{
			paramArray.Add(param);
		}

		public void addParam(DateTime param)
		{
			paramArray.Add(param);
		}

		public void addPram(params object[] paramArr)
		{
			foreach(object obj in paramArr)
			{
				paramArray.Add(obj);
			}
		}
		#endregion

		public int GetSerialUpload()
		{
			return serialUpload;
		}
	}
}
