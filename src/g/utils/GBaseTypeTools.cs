/*
 * writeBaseType picks the tag by testing the value's runtime type in a fixed order and writes it
 * through GByteBuf; readBaseType takes a tag the caller has already read and returns the boxed
 * value. Numbers come back in exactly the CLR type they were written as, so a caller must unbox to
 * that type, not a wider one. DateTime alone does not round-trip: the fraction of a second is
 * dropped on write, and the read adds GProtocolFactory.OffsetMillisecond.
 */
using System;
using System.Text;

namespace g.utils
{
    /// <summary>
    /// Packet parameters that are not protocol objects: a tag byte, then the value. Tags are 0 or
    /// negative, because a positive tag is an object cid (see GSocketResponse.Build). Numbers are
    /// big-endian at full width; strings as GByteBuf.WriteString; DateTime as int32 seconds since
    /// 1970 UTC, as the protocol objects send it; arrays as an int16 count and the elements.
    /// </summary>
    public class GBaseTypeTools
    {
        /// <summary>
        /// These values are shared by writer and reader; changing one breaks reading of data
        /// written with the old value.
        /// </summary>
        public const sbyte T_NULL = 0;
        public const sbyte T_BOOL = -1;
        public const sbyte T_SBYTE = -2;
        public const sbyte T_BYTE = -3;
        public const sbyte T_SHORT = -4;
        public const sbyte T_INT = -5;
        public const sbyte T_LONG = -6;
        public const sbyte T_FLOAT = -7;
        public const sbyte T_DOUBLE = -8;
        public const sbyte T_STRING = -9;
        public const sbyte T_DATETIME = -10;
        public const sbyte T_SBYTE_ARRAY = -11;
        public const sbyte T_INT_ARRAY = -12;
        public const sbyte T_STRING_ARRAY = -13;

        public static void writeBaseType(GByteBuf buf, object o)
        {
            if (o == null)
            {
                // null writes only the tag, with nothing after it.
                buf.WriteByte(T_NULL);
            }
            else if (o is bool)
            {
                buf.WriteByte(T_BOOL);
                buf.WriteBool((bool)o);
            }
            else if (o is sbyte)
            {
                buf.WriteByte(T_SBYTE);
                buf.WriteByte((sbyte)o);
            }
            else if (o is byte)
            {
                buf.WriteByte(T_BYTE);
                buf.WriteByte((byte)o);
            }
            else if (o is short)
            {
                buf.WriteByte(T_SHORT);
                buf.WriteShort((short)o);
            }
            else if (o is int)
            {
                buf.WriteByte(T_INT);
                buf.WriteInt((int)o);
            }
            else if (o is long)
            {
                buf.WriteByte(T_LONG);
                buf.WriteLong((long)o);
            }
            else if (o is float)
            {
                buf.WriteByte(T_FLOAT);
                buf.WriteFloat((float)o);
            }
            else if (o is double)
            {
                buf.WriteByte(T_DOUBLE);
                buf.WriteDouble((double)o);
            }
            else if (o is string)
            {
                buf.WriteByte(T_STRING);
                buf.WriteString((string)o);
            }
            else if (o is DateTime)
            {
                buf.WriteByte(T_DATETIME);
                // 621355968000000000 is the tick count of the Unix epoch, so this yields Unix
                // milliseconds, and dividing by 1000 truncates. Example: an instant 1.9 s after
                // the epoch gives 1900 ms and writes 1.
                long ms = (((DateTime)o).ToUniversalTime().Ticks - 621355968000000000L) / TimeSpan.TicksPerMillisecond;
                buf.WriteInt((int)(ms / 1000));
            }
            else if (o is sbyte[])
            {
                sbyte[] a = (sbyte[])o;
                buf.WriteByte(T_SBYTE_ARRAY);
                // The count precedes the elements so the reader can size its array first.
                buf.WriteShort((short)a.Length);
                buf.WriteSBytes(a);
            }
            else if (o is int[])
            {
                int[] a = (int[])o;
                buf.WriteByte(T_INT_ARRAY);
                buf.WriteShort((short)a.Length);
                foreach (int i in a)
                {
                    buf.WriteInt(i);
                }
            }
            else if (o is string[])
            {
                string[] a = (string[])o;
                buf.WriteByte(T_STRING_ARRAY);
                buf.WriteShort((short)a.Length);
                foreach (string s in a)
                {
                    buf.WriteString(s);
                }
            }
            else
            {
                // Other types, such as uint, char, decimal or a List, throw before any byte is
                // written, so the buffer is left as it was.
                throw new ArgumentException("no base type for " + o.GetType());
            }
        }

        /// <summary>
        /// The tag comes in as an argument because the caller has read it already, to tell a base
        /// value (0 or below) from an object cid.
        /// </summary>
        public static object readBaseType(sbyte tag, GByteBuf buf)
        {
            switch (tag)
            {
                case T_NULL:
                    return null;
                case T_BOOL:
                    return buf.ReadBool();
                case T_SBYTE:
                    // The same byte as T_BYTE, returned signed: 0xFF gives -1 here and 255 there.
                    return (sbyte)buf.ReadByte();
                case T_BYTE:
                    return buf.ReadByte();
                case T_SHORT:
                    return buf.ReadShort();
                case T_INT:
                    return buf.ReadInt();
                case T_LONG:
                    return buf.ReadLong();
                case T_FLOAT:
                    return buf.ReadFloat();
                case T_DOUBLE:
                    return buf.ReadDouble();
                case T_STRING:
                    return buf.ReadString();
                case T_DATETIME:
                    // The same as the protocol objects read a DateTime.
                    DateTime time = new DateTime(1970, 1, 1);
                    // Seconds become milliseconds as a long, then OffsetMillisecond is added; the
                    // Kind stays Unspecified. Only a whole-second UTC input with an offset of 0
                    // comes back equal.
                    return time.AddMilliseconds(buf.ReadInt() * 1000L).AddMilliseconds(com.tellaren.legend.net.protocol.GProtocolFactory.OffsetMillisecond);
                case T_SBYTE_ARRAY:
                    // The count is read as the argument, before any of the bytes.
                    return buf.ReadSBytes(buf.ReadShort());
                case T_INT_ARRAY:
                    {
                        // Example: a count of 3 reads 12 more bytes, four per int.
                        int[] a = new int[buf.ReadShort()];
                        for (int i = 0; i < a.Length; i++)
                        {
                            a[i] = buf.ReadInt();
                        }
                        return a;
                    }
                case T_STRING_ARRAY:
                    {
                        string[] a = new string[buf.ReadShort()];
                        for (int i = 0; i < a.Length; i++)
                        {
                            a[i] = buf.ReadString();
                        }
                        return a;
                    }
            }
            // Positive tags (object cids) and unknown negatives end here, so callers must route
            // cids elsewhere first.
            throw new ArgumentException("unknown base type tag " + tag);
        }
    }
}
