/*
 * Parses one chat reply frame into a protocol code, the server's download serial and a list of
 * protocol objects, and gives typed access to those objects. Build reads a header made of a tag
 * byte and an eight-byte serial, plus a four-byte key when tag bit 0x02 is set. It then undoes the
 * extra encryption and decompresses when bit 0x01 is set, the reverse of the order in which they
 * were applied. The unpacked body holds a two-byte code, a one-byte parameter count and, for each
 * parameter, a class id byte from which the factory creates an object that reads its own fields.
 */
using System;
using System.Collections.Generic;
using g.utils;
using System.Text;
namespace g.net
{
    public class ChatHttpResponse : GSocketMessage
    {
        private short protocolCode;
        private long serialDownload;
        private GProtocolClass[] paramArray;

        private static byte[] PRIVATE_KEY = Encoding.UTF8.GetBytes("YOUR_CHAT_PRIVATE_KEY");

        public ChatHttpResponse(short protocolCode, long serialDownload, GProtocolClass[] paramArray)
        {
            this.protocolCode = protocolCode;
            this.paramArray = paramArray;
            this.serialDownload = serialDownload;
        }
        /// <summary>
        /// 根据二进制数据，解包生成一个回复对象
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        internal static ChatHttpResponse Build(byte[] packets, GPFactory factory)
        {
            GByteBuf buf = new GByteBuf(packets);
            /////////////////////head部分开始
            byte tag = buf.ReadByte(); // 1字节 标志位
            long serialDownload = buf.ReadLong();//8字节 服务器端最大下行序号
            bool isCompress = (tag & 0x01) == 0x01; //是否需要解压缩标志
            bool isExtraEncrypt = (tag & 0x02) == 0x02; //是否需要额外的加密
            int extraEncryptKey = 0;
            if (isExtraEncrypt)
            {
                extraEncryptKey = buf.ReadInt();// 4字节 额外加密算法因子
            }

            /////////////////////head部分结束
            byte[] dataBytes = new byte[buf.ReadableBytes()];
            // Copies everything after the header, whose size varies: 9 bytes, or 13 when the key
            // is present.
            Array.Copy(packets, buf.ReadOffset(), dataBytes, 0, buf.ReadableBytes());

            //编码回响协议是下行才有的额外的编码，这个编码是保持的安全的简单加密。
            if (isExtraEncrypt)
            {
                DecodeExtraEncrypt(dataBytes, extraEncryptKey);
            }
            if (isCompress)
            {
                dataBytes = GCompressUtil.DecompressBytes(dataBytes);
            }

            GByteBuf decryptBuffer = new GByteBuf(dataBytes);
            /////////////////////data解压完毕之后的数据部分开始
            short protocolCode = decryptBuffer.ReadShort();//2字节 协议号
            byte paramCount = decryptBuffer.ReadByte();//1字节 参数个数
            GProtocolClass[] paramArray = new GProtocolClass[paramCount];
            for (int i = 0; i < paramCount; i++)
            {
                byte cid = decryptBuffer.ReadByte(); //1字节
                // The factory must return an object for every class id that can arrive;
                // ChatNetwork sets it to GProtocolFactory.newInstance.
                GProtocolClass param = factory(cid);//创建协议对象
                param.read(decryptBuffer);
                paramArray[i] = param;
            }
            /////////////////////data解压完毕之后的数据部分结束
            ChatHttpResponse response = new ChatHttpResponse(protocolCode, serialDownload, paramArray);
            return response;
        }

        public short GetProtocolCode()
        {
            return protocolCode;
        }
        public int ParamsLength()
        {
            return paramArray.Length;
        }
        public long GetSerialDownload()
        {
            return serialDownload;
        }
        /// <summary>
        /// The index must be within the parameter count, or the array access throws.
        /// </summary>
        public GProtocolClass Get(int index)
        {
            return paramArray[index];
        }

        public List<T> GetParamList<T>(int offset, int length) where T : GProtocolClass
        {
            // A length of -1 means all parameters, and the length is then clipped to what remains
            // after offset. For example, 5 parameters with offset 2 and length -1 give min(5, 3) =
            // 3 items, indices 2 to 4.
            length = length != -1 ? length : paramArray.Length;
            length = Math.Min(length, paramArray.Length - offset);
            List<T> list = new List<T>(length);
            for (int i = offset; list.Count < length && i < paramArray.Length; i++)
            {
                GProtocolClass pcs = paramArray[i];
                // Each parameter is cast to T, so a parameter of another type throws
                // InvalidCastException.
                T currentT = (T)pcs;
                list.Add(currentT);

            }
            return list;
        }
        public List<T> GetParamList<T>(int offset) where T : GProtocolClass
        {
            return GetParamList<T>(offset, -1);
        }

        public List<T> GetParamList<T>() where T : GProtocolClass
        {
            return GetParamList<T>(0, -1);
        }

        /// <summary>
        /// Each byte uses the key byte at the current position, then the position moves on and
        /// wraps at the key length. The byte is lowered by that key byte when the new position is
        /// even and raised when it is odd, with byte arithmetic wrapping modulo 256. Starting at
        /// position 0, the first byte is raised by key byte 0 (new position 1) and the second is
        /// lowered by key byte 1 (new position 2).
        /// </summary>
        private static void DecodeExtraEncrypt(byte[] bytes, int extraEncryptKey)
        {
            int l = bytes.Length;
            extraEncryptKey = extraEncryptKey % PRIVATE_KEY.Length;
            //解密过程 key作为加密算法的加密因子 递增处理
            for (int i = 0; i < l; i++)
            {
                byte j = PRIVATE_KEY[extraEncryptKey];
                extraEncryptKey = ++extraEncryptKey % PRIVATE_KEY.Length;
                if (extraEncryptKey % 2 == 0)
                {
                    bytes[i] -= j;
                }
                else
                {
                    bytes[i] += j;
                }
            }
        }
    }
}
