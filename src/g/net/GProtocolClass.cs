/*
 * Serialises protocol messages into a GByteBuf: subclasses supply read, write, maxFid and cid, and
 * build their read and write out of the protected helpers here. Each instance keeps a bitmap of
 * field ids in _stamps, set through mark and resetmark, which writeStamps and readStamps copy to
 * and from the buffer as (maxFid>>5)+1 ints so a reader can see which fields were sent. The
 * basicWrite overloads cover scalars, arrays, lists, dictionaries keyed by byte, short, int, long
 * or string, and g.utils.HashSet, and each collection is preceded by a 16-bit element count.
 * Standalone int and long values, and the int or long values of dictionaries, are written as a
 * one-byte width tag followed by the narrowest form that holds them, while other integers are
 * written at fixed width. Nested GProtocolClass values write themselves inline, and a null one is
 * written as an int 0 that isNullGProtocolClass detects and consumes on the read side.
 */
using System;
using System.Collections.Generic;
using g.utils;

// ReSharper disable BuiltInTypeReferenceStyle
// ReSharper disable RedundantExplicitArrayCreation

namespace g.net
{
    /// <summary>
    /// 自定义协议，如有小的结构体协议类发送，需继承该类。
    /// 值得注意的是：发送Int、Long等类型时，写数据流会用到压缩
    /// </summary>
    public abstract class GProtocolClass
    {
        /*------------------------------------------------------------------------ */
        public const byte T_BYTE = 1;
        /// <summary>
        /// These tags, together with T_BYTE above, are written as the first byte of each compressed
        /// int or long, so a reader must read the tag before it knows whether a byte, short, int or
        /// long follows. T_LONG is produced only by the long overload.
        /// </summary>
        public const byte T_SHORT = 2;
        public const byte T_INT = 3;
        public const byte T_LONG = 4;
        /*------------------------------------------------------------------------ */
        sbyte _mark_size = 0;
        /// <summary>
        /// Field-id bitmap with word fid&gt;&gt;5 and bit fid&amp;31, so four words cover fids 0 to
        /// 127 and any higher fid throws IndexOutOfRangeException in mark, resetmark and isMark.
        /// Word 0 starts as 1, so fid 0 reads as marked on a fresh instance even though the mark
        /// counter starts at 0 and does not count it.
        /// </summary>
        int[] _stamps = new int[]{1,0,0,0};
        /*------------------------------------------------------------------------ */
        protected GProtocolClass() { }
        /*------------------------------------------------------------------------ */

        #region 子类接口
        public abstract int maxFid();
        /// <summary>
        /// Rebuilds the object from the buffer and has to consume exactly the bytes the matching
        /// write produced, in the same order, because nested objects and collection elements follow
        /// one another with no length prefix.
        /// </summary>
        public abstract void read(GByteBuf buf);
        /// <summary>
        /// Called directly by the basicWrite overloads for nested objects, so its output is
        /// embedded inline in the parent's stream.
        /// </summary>
        public abstract void write(GByteBuf buf);
        public abstract int cid();
        #endregion

        #region 标记
        /// <summary>
        /// 设置标记
        /// </summary>
        protected void mark(int fid)
        {
            // Word index: fid 37 gives 37>>5 = 1.
            int index = fid >> 5;
            // Bit inside that word is fid minus index*32, here 37 - 32 = 5, so of = 1<<5 = 32; for
            // non-negative fids this equals 1 << (fid & 31).
            int of = 1 << (fid - (index << 5));
            _stamps[index] |= of;
            // The counter rises on every call, even when the bit was already set, so marking fid
            // 37 twice leaves one bit set but a count of 2. It is an sbyte, so it holds counts up
            // to 127.
            ++_mark_size;

        }

        protected void resetmark(int fid)
        {
            // Same index and bit arithmetic as mark. Clearing ANDs with the inverted bit, so the
            // other 31 fields in the word keep their state.
            int index = fid >> 5;
            int of = 1 << (fid - (index << 5));
            _stamps[index] &= (~of);
            // Decremented on every call, including for a fid that was never marked, so mark and
            // resetmark calls must stay paired for markSize to match the bitmap.
            --_mark_size;
        }
        /// <summary>
        /// 判定字段是否已经标记
        /// </summary>
        protected bool isMark(int fid)
        {
            int index = fid >> 5;
            int of = 1 << (fid - (index << 5));
            // Comparing the masked word with of gives the same answer as a non-zero test for a
            // single bit; fid 37 tests (_stamps[1] & 32) == 32.
            return (_stamps[index] & of) == of;
        }
        /// <summary>
        /// 判定此消息有多少字段已经标记
        /// </summary>
        protected int markSize()
        {
            // Returns the running mark/resetmark counter, not a bit count of _stamps, so neither
            // the fid 0 bit set at construction nor bits loaded by readStamps are reflected in it.
            return _mark_size;
        }

        protected  void writeStamps(GByteBuf buf)
        {
            int maxFid = this.maxFid();
            // One int per 32 fids up to maxFid: maxFid 31 gives 1 word, maxFid 40 gives (40>>5)+1
            // = 2 words, and maxFid 127 gives 4.
            int bitsize = (maxFid >> 5) + 1;
            for (int i = 0; i < bitsize; ++i)
            {
                // Stamps go out through plain WriteInt rather than the tagged basicWrite(int)
                // form, matching the plain ReadInt used by readStamps.
                buf.WriteInt(_stamps[i]);
            }
        }

        protected  void readStamps(GByteBuf buf)
        {
            int maxFid = this.maxFid();
            // Must compute the same word count as writeStamps, so writer and reader need the same
            // maxFid; words beyond that count keep their previous values.
            int bitsize = (maxFid >> 5) + 1;
            for (int i = 0; i < bitsize; ++i)
            {
                // Each word is overwritten whole, so marks set locally before reading are
                // replaced, and _mark_size is left unchanged.
                _stamps[i] =buf.ReadInt();
            }
        }

        #endregion

        #region 记录写入接口

        /// <summary>
        /// A date travels as a signed 32-bit number of whole seconds counted from a fixed UTC tick
        /// offset.
        /// </summary>
        protected void basicWrite(GByteBuf buf, DateTime v)
        {
            // Converts to UTC first and then subtracts the fixed tick offset.
            // DateTime.ToUniversalTime treats a value of Unspecified kind as local time.
            long a = v.ToUniversalTime().Ticks - 621355968000000000L;
            // Ticks become whole milliseconds here and whole seconds on the next line, both by
            // integer division that truncates toward zero. A difference of 15,000,000 ticks is
            // 1,500 ms and is sent as 1 second, so sub-second precision is lost.
            a = a / TimeSpan.TicksPerMillisecond;
            Int32 second = (Int32)(a / 1000);
            // The seconds are written with plain WriteInt and no width tag, unlike the int
            // overload.
            buf.WriteInt(second);
        }
        /// <summary>
        /// Arrays and lists of dates write the short count and then each date through the
        /// single-date overload above.
        /// </summary>
        protected void basicWrite(GByteBuf buf, DateTime[] v)
        {
            int col = v.Length;
            // The count is cast to Int16, so only collections of up to 32767 elements fit the
            // count field. Every collection overload below uses this same prefix, and a null
            // collection throws before anything is written.
            buf.WriteShort((System.Int16)col);
            foreach (DateTime i in v)
            {
                basicWrite(buf, i);
            }
        }
        protected void basicWrite(GByteBuf buf, List<DateTime> v)
        {
            int col = v.Count;
            buf.WriteShort((System.Int16)col);
            foreach (DateTime i in v)
            {
                basicWrite(buf, i);
            }
        }

        /// <summary>
        /// Booleans carry no tag or count and are passed straight to WriteBool.
        /// </summary>
        protected void basicWrite(GByteBuf buf, bool v)
        {
            buf.WriteBool((bool)v);
        }
        protected void basicWrite(GByteBuf buf, bool[] v)
        {
            int col = v.Length;
            buf.WriteShort((System.Int16)col);
            foreach (bool i in v)
            {
                buf.WriteBool((bool)i);
            }
        }
        protected void basicWrite(GByteBuf buf, List<bool> v)
        {
            int col = v.Count;
            buf.WriteShort((System.Int16)col);
            foreach (bool i in v)
            {
                buf.WriteBool((bool)i);
            }
        }

        protected void basicWrite(GByteBuf buf, byte v)
        {
            buf.WriteByte((System.Byte)v);
        }

        /// <summary>
        /// The sbyte is cast to byte to keep its bit pattern, so -1 goes out as 255 and must be
        /// read back as signed.
        /// </summary>
        protected void basicWrite(GByteBuf buf, sbyte v)
        {
            buf.WriteByte((System.Byte)v);
        }

        protected void basicWrite(GByteBuf buf, short v)
        {
            buf.WriteShort((System.Int16)v);
        }

        /// <summary>
        /// Writes a width tag and then the narrowest signed form that holds v, so small values cost
        /// the tag plus one byte.
        /// </summary>
        protected void basicWrite(GByteBuf buf, int v)
        {
            // The range check is inclusive, so -128 to 127 take the byte form. For example, 100 is
            // written as T_BYTE then 100, and -5 as T_BYTE then 251.
            if (v <= sbyte.MaxValue && v >= sbyte.MinValue)
            {
                buf.WriteByte(T_BYTE);
                buf.WriteByte((System.Byte)v);
            }
            else if (v <= Int16.MaxValue && v >= Int16.MinValue)
            {
                // Reached for values from -32768 to 32767 that fall outside the byte range; 300,
                // for example, goes out as T_SHORT followed by a short.
                buf.WriteByte(T_SHORT);
                buf.WriteShort((System.Int16)v);
            }
            else
            {
                // Everything else, for example 70000, needs the full int.
                buf.WriteByte(T_INT);
                buf.WriteInt((System.Int32)v);
            }
        }

        /// <summary>
        /// Same ladder as the int overload with one more step, so a small long is written exactly
        /// like the same int value: 300L and 300 both produce T_SHORT followed by a short.
        /// </summary>
        protected void basicWrite(GByteBuf buf, long v)
        {
            if (v <= sbyte.MaxValue && v >= sbyte.MinValue)
            {
                buf.WriteByte(T_BYTE);
                buf.WriteByte((System.Byte)v);
            }
            else if (v <= Int16.MaxValue && v >= Int16.MinValue)
            {
                buf.WriteByte(T_SHORT);
                buf.WriteShort((System.Int16)v);
            }
            else if (v <= Int32.MaxValue && v >= Int32.MinValue)
            {
                buf.WriteByte(T_INT);
                buf.WriteInt((System.Int32)v);
            }
            else
            {
                // Only values outside the Int32 range, for example 5,000,000,000, reach the full
                // long form.
                buf.WriteByte(T_LONG);
                buf.WriteLong((System.Int64)v);
            }
        }

        protected void basicWrite(GByteBuf buf, float v)
        {
            buf.WriteFloat((System.Single)v);
        }

        /// <summary>
        /// Floats and doubles are written at full width with no tag.
        /// </summary>
        protected void basicWrite(GByteBuf buf, double v)
        {
            buf.WriteDouble((System.Double)v);
        }

        protected void basicWrite(GByteBuf buf, string v)
        {
            buf.WriteString((System.String)v);
        }

        /// <summary>
        /// Byte arrays write the short count and then all bytes in one WriteBytes call rather than
        /// element by element.
        /// </summary>
        protected void basicWrite(GByteBuf buf, byte[] v)
        {
            int col = v.Length;
            buf.WriteShort((System.Int16)col);
            buf.WriteBytes((byte[])v);
        }

        /// <summary>
        /// Signed byte arrays use WriteSBytes after the same count prefix, while the
        /// List&lt;sbyte&gt; overload below writes each element with WriteByte.
        /// </summary>
        protected void basicWrite(GByteBuf buf, sbyte[] v)
        {
            int col = v.Length;
            buf.WriteShort((System.Int16)col);
            buf.WriteSBytes((sbyte[])v);
        }

        protected void basicWrite(GByteBuf buf, List<byte> v)
        {
            int col = v.Count;
            buf.WriteShort((System.Int16)col);
            foreach (byte i in v)
            {
                buf.WriteByte((byte)i);
            }
        }
        protected void basicWrite(GByteBuf buf, List<sbyte> v)
        {
            int col = v.Count;
            buf.WriteShort((System.Int16)col);
            foreach (sbyte i in v)
            {
                buf.WriteByte((byte)i);
            }
        }

        protected void basicWrite(GByteBuf buf, short[] v)
        {
            int col = v.Length;
            buf.WriteShort((System.Int16)col);
            foreach (short i in v)
            {
                buf.WriteShort((short)i);
            }
        }
        protected void basicWrite(GByteBuf buf, List<short> v)
        {
            int col = v.Count;
            buf.WriteShort((System.Int16)col);
            foreach (short i in v)
            {
                buf.WriteShort((short)i);
            }
        }

        /// <summary>
        /// Int arrays and lists write each element with plain WriteInt, not the tagged form of
        /// basicWrite(int), so their readers must not expect width tags.
        /// </summary>
        protected void basicWrite(GByteBuf buf, int[] v)
        {
            int col = v.Length;
            buf.WriteShort((System.Int16)col);
            foreach (int i in v)
            {
                buf.WriteInt((int)i);
            }
        }

        protected void basicWrite(GByteBuf buf, List<int> v)
        {
            int col = v.Count;
            buf.WriteShort((System.Int16)col);
            foreach (int i in v)
            {
                buf.WriteInt((int)i);
            }
        }

        /// <summary>
        /// Long elements likewise go out at full width through WriteLong, with no tag.
        /// </summary>
        protected void basicWrite(GByteBuf buf, long[] v)
        {
            int col = v.Length;
            buf.WriteShort((System.Int16)col);
            foreach (long i in v)
            {
                buf.WriteLong((long)i);
            }
        }
        protected void basicWrite(GByteBuf buf, List<long> v)
        {
            int col = v.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long i in v)
            {
                buf.WriteLong((long)i);
            }
        }

        protected void basicWrite(GByteBuf buf, float[] v)
        {
            int col = v.Length;
            buf.WriteShort((System.Int16)col);
            float r;

            foreach (float i in v)
            {
                r = (float)i;
                buf.WriteFloat((float)r);
            }
        }

        protected void basicWrite(GByteBuf buf, List<float> v)
        {
            int col = v.Count;
            buf.WriteShort((System.Int16)col);
            float r;
            foreach (float i in v)
            {
                r = (float)i;
                buf.WriteFloat((float)r);
            }
        }

        protected void basicWrite(GByteBuf buf, double[] v)
        {
            int col = v.Length;
            buf.WriteShort((System.Int16)col);
            double r;

            foreach (double i in v)
            {
                r = (double)i;
                buf.WriteDouble((double)r);
            }
        }

        protected void basicWrite(GByteBuf buf, List<double> v)
        {
            int col = v.Count;
            buf.WriteShort((System.Int16)col);
            double r;
            foreach (double i in v)
            {
                r = (double)i;
                buf.WriteDouble((double)r);
            }
        }

        protected void basicWrite(GByteBuf buf, string[] v)
        {
            int col = v.Length;
            buf.WriteShort((System.Int16)col);
            foreach (string i in v)
            {
                buf.WriteString((string)i);
            }
        }

        protected void basicWrite(GByteBuf buf, List<string> v)
        {
            int col = v.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string i in v)
            {
                buf.WriteString((string)i);
            }
        }

        /// <summary>
        /// For a nested object, a non-null value writes its own fields inline and a null value
        /// writes int 0 as a marker.
        /// </summary>
        protected void basicWrite(GByteBuf buf, GProtocolClass g_protocol_class)
        {
            if (g_protocol_class == null)
            {
                // The reading side tells this marker apart from a real object with
                // isNullGProtocolClass. That works only when the nested object's own output does
                // not begin with an int 0.
                buf.WriteInt(0);
            }
            else
            {
                // The child is written with no tag or length ahead of it, so the reader must call
                // the child's read to get past it.
                g_protocol_class.write(buf);
            }
        }

        /// <summary>
        /// Each element is handled like the single-object overload. Nulls inside the array keep
        /// their position as int 0 markers instead of being skipped, and the count still includes
        /// them.
        /// </summary>
        protected void basicWrite(GByteBuf buf, GProtocolClass[] g_protocol_classArray)
        {
            int col = g_protocol_classArray.Length;
            buf.WriteShort((System.Int16)col);
            for (int i = 0; i < col; i++)
            {
                GProtocolClass tmp = (GProtocolClass)g_protocol_classArray[i];
                if (tmp != null)
                {
                    tmp.write(buf);
                }
                else
                {
                    buf.WriteInt(0);
                }
            }
        }

        /// <summary>
        /// Generic list form of the same layout. T is constrained to GProtocolClass, so a list of
        /// any subclass can be passed without conversion.
        /// </summary>
        protected void basicWrite<T>(GByteBuf buf, List<T> g_protocol_classArray) where T : GProtocolClass
        {
            int col = g_protocol_classArray.Count;
            buf.WriteShort((System.Int16)col);
            for (int i = 0; i < col; i++)
            {
                GProtocolClass tmp = (GProtocolClass)g_protocol_classArray[i];
                if (tmp != null)
                {
                    tmp.write(buf);
                }
                else
                {
                    buf.WriteInt(0);
                }
            }
        }

        /// <summary>
        /// Dictionary layout is the short count followed by each key and then its value. Keys are
        /// written with the fixed-width writer for their type.
        /// </summary>
        protected void basicWrite(GByteBuf buf, Dictionary<byte, byte> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            // Entries go out in Dictionary enumeration order, which is not defined, so readers
            // must not depend on it. Each value is fetched with a second lookup by key.
            foreach (byte k in map.Keys)
            {
                buf.WriteByte((byte)k);
                buf.WriteByte((byte)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<byte, short> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (byte k in map.Keys)
            {
                buf.WriteByte((byte)k);
                buf.WriteShort((short)map[k]);
            }
        }

        /// <summary>
        /// Int values use the tagged basicWrite(int), so each entry is a raw byte key, a width tag
        /// and then the value; key 3 with value 70000 becomes 3, T_INT, 70000.
        /// </summary>
        protected void basicWrite(GByteBuf buf, Dictionary<byte, int> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (byte k in map.Keys)
            {
                buf.WriteByte((byte)k);
                basicWrite(buf, (int)map[k]);
            }
        }

        /// <summary>
        /// Long values use the tagged long form in the same way, so value 5 takes only the tag and
        /// one byte.
        /// </summary>
        protected void basicWrite(GByteBuf buf, Dictionary<byte, long> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (byte k in map.Keys)
            {
                buf.WriteByte((byte)k);
                basicWrite(buf, (long)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<byte, float> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (byte k in map.Keys)
            {
                buf.WriteByte((byte)k);
                buf.WriteFloat((float)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<byte, double> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (byte k in map.Keys)
            {
                buf.WriteByte((byte)k);
                buf.WriteDouble((double)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<byte, string> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (byte k in map.Keys)
            {
                buf.WriteByte((byte)k);
                buf.WriteString((string)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<byte, bool> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (byte k in map.Keys)
            {
                buf.WriteByte((byte)k);
                buf.WriteBool((bool)map[k]);
            }
        }

        /// <summary>
        /// Date values are written as whole seconds through the DateTime overload and lose
        /// sub-second precision, as single dates do.
        /// </summary>
        protected void basicWrite(GByteBuf buf, Dictionary<byte, DateTime> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (byte k in map.Keys)
            {
                buf.WriteByte((byte)k);
                basicWrite(buf, map[k]);
            }
        }

        /// <summary>
        /// A null value in the map produces the int 0 marker right after its key, as in the
        /// single-object overload.
        /// </summary>
        protected void basicWrite<T>(GByteBuf buf, Dictionary<byte, T> map) where T : GProtocolClass
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (byte k in map.Keys)
            {
                buf.WriteByte((byte)k);
                GProtocolClass tmp = (GProtocolClass)map[k];
                if (tmp != null)
                {
                    tmp.write(buf);
                }
                else
                {
                    buf.WriteInt(0);
                }
            }
        }

        /// <summary>
        /// Short-keyed maps repeat the byte-keyed layout, with each key written by WriteShort.
        /// </summary>
        protected void basicWrite(GByteBuf buf, Dictionary<Int16, byte> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int16 k in map.Keys)
            {
                buf.WriteShort((short)k);
                buf.WriteByte((byte)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int16, Int16> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int16 k in map.Keys)
            {
                buf.WriteShort((short)k);
                buf.WriteShort((short)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int16, int> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int16 k in map.Keys)
            {
                buf.WriteShort((short)k);
                basicWrite(buf, (int)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int16, long> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int16 k in map.Keys)
            {
                buf.WriteShort((short)k);
                basicWrite(buf, (long)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int16, float> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int16 k in map.Keys)
            {
                buf.WriteShort((short)k);
                buf.WriteFloat((float)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int16, double> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int16 k in map.Keys)
            {
                buf.WriteShort((short)k);
                buf.WriteDouble((double)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int16, string> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int16 k in map.Keys)
            {
                buf.WriteShort((short)k);
                buf.WriteString((string)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int16, bool> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int16 k in map.Keys)
            {
                buf.WriteShort((short)k);
                buf.WriteBool((bool)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int16, DateTime> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int16 k in map.Keys)
            {
                buf.WriteShort((short)k);
                basicWrite(buf, map[k]);
            }
        }

        protected void basicWrite<T>(GByteBuf buf, Dictionary<Int16, T> map) where T : GProtocolClass
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int16 k in map.Keys)
            {
                buf.WriteShort((short)k);
                GProtocolClass tmp = (GProtocolClass)map[k];
                if (tmp != null)
                {
                    tmp.write(buf);
                }
                else
                {
                    buf.WriteInt(0);
                }
            }
        }

        /// <summary>
        /// Int keys are written with plain WriteInt, while int values in these maps still take the
        /// tagged form.
        /// </summary>
        protected void basicWrite(GByteBuf buf, Dictionary<Int32, byte> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int32 k in map.Keys)
            {
                buf.WriteInt((int)k);
                buf.WriteByte((byte)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int32, Int16> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int32 k in map.Keys)
            {
                buf.WriteInt((int)k);
                buf.WriteShort((short)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int32, int> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int32 k in map.Keys)
            {
                buf.WriteInt((int)k);
                basicWrite(buf, (int)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int32, long> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int32 k in map.Keys)
            {
                buf.WriteInt((int)k);
                basicWrite(buf, (long)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int32, float> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int32 k in map.Keys)
            {
                buf.WriteInt((int)k);
                buf.WriteFloat((float)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int32, double> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int32 k in map.Keys)
            {
                buf.WriteInt((int)k);
                buf.WriteDouble((double)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int32, string> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int32 k in map.Keys)
            {
                buf.WriteInt((int)k);
                buf.WriteString((string)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int32, bool> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int32 k in map.Keys)
            {
                buf.WriteInt((int)k);
                buf.WriteBool((bool)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<Int32, DateTime> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int32 k in map.Keys)
            {
                buf.WriteInt((int)k);
                basicWrite(buf, map[k]);
            }
        }

        protected void basicWrite<T>(GByteBuf buf, Dictionary<Int32, T> map) where T : GProtocolClass
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int32 k in map.Keys)
            {
                buf.WriteInt((int)k);
                GProtocolClass tmp = (GProtocolClass)map[k];
                if (tmp != null)
                {
                    tmp.write(buf);
                }
                else
                {
                    buf.WriteInt(0);
                }
            }
        }

        /// <summary>
        /// Long keys likewise go out at full width through WriteLong, even where the values use the
        /// tagged long form.
        /// </summary>
        protected void basicWrite(GByteBuf buf, Dictionary<long, byte> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long k in map.Keys)
            {
                buf.WriteLong((long)k);
                buf.WriteByte((byte)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<long, Int16> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long k in map.Keys)
            {
                buf.WriteLong((long)k);
                buf.WriteShort((short)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<long, int> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long k in map.Keys)
            {
                buf.WriteLong((long)k);
                basicWrite(buf, (int)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<long, long> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long k in map.Keys)
            {
                buf.WriteLong((long)k);
                basicWrite(buf, (long)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<long, float> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long k in map.Keys)
            {
                buf.WriteLong((long)k);
                buf.WriteFloat((float)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<long, double> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long k in map.Keys)
            {
                buf.WriteLong((long)k);
                buf.WriteDouble((double)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<long, string> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long k in map.Keys)
            {
                buf.WriteLong((long)k);
                buf.WriteString((string)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<long, bool> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long k in map.Keys)
            {
                buf.WriteLong((long)k);
                buf.WriteBool((bool)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<long, DateTime> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long k in map.Keys)
            {
                buf.WriteLong((long)k);
                basicWrite(buf, map[k]);
            }
        }

        protected void basicWrite<T>(GByteBuf buf, Dictionary<long, T> map) where T : GProtocolClass
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long k in map.Keys)
            {
                buf.WriteLong((long)k);
                GProtocolClass tmp = (GProtocolClass)map[k];
                if (tmp != null)
                {
                    tmp.write(buf);
                }
                else
                {
                    buf.WriteInt(0);
                }
            }
        }

        /// <summary>
        /// String keys go through WriteString ahead of each value. Dictionary keys cannot be null,
        /// but a null string value is passed straight to WriteString.
        /// </summary>
        protected void basicWrite(GByteBuf buf, Dictionary<string, byte> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string k in map.Keys)
            {
                buf.WriteString((string)k);
                buf.WriteByte((byte)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<string, Int16> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string k in map.Keys)
            {
                buf.WriteString((string)k);
                buf.WriteShort((short)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<string, int> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string k in map.Keys)
            {
                buf.WriteString((string)k);
                basicWrite(buf, (int)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<string, long> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string k in map.Keys)
            {
                buf.WriteString((string)k);
                basicWrite(buf, (long)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<string, float> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string k in map.Keys)
            {
                buf.WriteString((string)k);
                buf.WriteFloat((float)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<string, double> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string k in map.Keys)
            {
                buf.WriteString((string)k);
                buf.WriteDouble((double)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<string, string> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string k in map.Keys)
            {
                buf.WriteString((string)k);
                buf.WriteString((string)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<string, bool> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string k in map.Keys)
            {
                buf.WriteString((string)k);
                buf.WriteBool((bool)map[k]);
            }
        }

        protected void basicWrite(GByteBuf buf, Dictionary<string, DateTime> map)
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string k in map.Keys)
            {
                buf.WriteString((string)k);
                basicWrite(buf, map[k]);
            }
        }

        protected void basicWrite<T>(GByteBuf buf, Dictionary<string, T> map) where T : GProtocolClass
        {
            int col = map.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string k in map.Keys)
            {
                buf.WriteString((string)k);
                GProtocolClass tmp = (GProtocolClass)map[k];
                if (tmp != null)
                {
                    tmp.write(buf);
                }
                else
                {
                    buf.WriteInt(0);
                }
            }
        }

        /// <summary>
        /// Sets of the g.utils.HashSet type write set.Count as the short prefix and then the
        /// elements returned by Values(), in whatever order Values() yields them.
        /// </summary>
        protected void basicWrite(GByteBuf buf, g.utils.HashSet<byte> set)
        {
            int col = set.Count;
            buf.WriteShort((System.Int16)col);
            foreach (byte k in set.Values())
            {
                buf.WriteByte((byte)k);
            }
        }

        /// <summary>
        /// Signed elements are cast to byte to keep their bit pattern, as in the single sbyte
        /// overload.
        /// </summary>
        protected void basicWrite(GByteBuf buf, g.utils.HashSet<sbyte> set)
        {
            int col = set.Count;
            buf.WriteShort((System.Int16)col);
            byte te;
            foreach (sbyte k in set.Values())
            {
                te = (byte)k;
                buf.WriteByte(te);
            }
        }

        protected void basicWrite(GByteBuf buf, g.utils.HashSet<Int16> set)
        {
            int col = set.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int16 k in set.Values())
            {
                buf.WriteShort((short)k);
            }
        }

        /// <summary>
        /// Int and long set elements are written at fixed width with no width tags.
        /// </summary>
        protected void basicWrite(GByteBuf buf, g.utils.HashSet<Int32> set)
        {
            int col = set.Count;
            buf.WriteShort((System.Int16)col);
            foreach (Int32 k in set.Values())
            {
                buf.WriteInt((int)k);
            }
        }

        protected void basicWrite(GByteBuf buf, g.utils.HashSet<long> set)
        {
            int col = set.Count;
            buf.WriteShort((System.Int16)col);
            foreach (long k in set.Values())
            {
                buf.WriteLong((long)k);
            }
        }

        protected void basicWrite(GByteBuf buf, g.utils.HashSet<float> set)
        {
            int col = set.Count;
            buf.WriteShort((System.Int16)col);
            float te;
            foreach (float k in set.Values())
            {
                te = (float)k;
                buf.WriteFloat(te);
            }
        }

        protected void basicWrite(GByteBuf buf, g.utils.HashSet<double> set)
        {
            int col = set.Count;
            buf.WriteShort((System.Int16)col);
            double te;
            foreach (double k in set.Values())
            {
                te = (double)k;
                buf.WriteDouble(te);
            }
        }

        protected void basicWrite(GByteBuf buf, g.utils.HashSet<bool> set)
        {
            int col = set.Count;
            buf.WriteShort((System.Int16)col);
            foreach (bool k in set.Values())
            {
                buf.WriteBool((bool)k);
            }
        }

        /// <summary>
        /// Dates in a set are written as whole seconds through the DateTime overload.
        /// </summary>
        protected void basicWrite(GByteBuf buf, g.utils.HashSet<DateTime> set)
        {
            int col = set.Count;
            buf.WriteShort((System.Int16)col);
            foreach (DateTime k in set.Values())
            {
                basicWrite(buf, k);
            }
        }
        
        protected void basicWrite(GByteBuf buf, g.utils.HashSet<string> set)
        {
            int col = set.Count;
            buf.WriteShort((System.Int16)col);
            foreach (string k in set.Values())
            {
                buf.WriteString((string)k);
            }
        }

        /// <summary>
        /// Any null element the set yields is written as the int 0 marker.
        /// </summary>
        protected void basicWrite<T>(GByteBuf buf, g.utils.HashSet<T> set) where T : GProtocolClass
        {
            int col = set.Count;
            buf.WriteShort((System.Int16)col);
            foreach (T k in set.Values())
            {
                GProtocolClass tmp = (GProtocolClass)k;
                if (tmp != null)
                {
                    tmp.write(buf);
                }
                else
                {
                    buf.WriteInt(0);
                }
            }
        }

        /// <summary>
        /// Read-side partner of the null marker: it peeks at the next int and reports whether that
        /// int was written for a null nested object.
        /// </summary>
        protected bool isNullGProtocolClass(GByteBuf buf)
        {
            // Saves the read position so the int can be given back if it belongs to a real object.
            buf.MarkReadOffset();
            int i = buf.ReadInt();
            // On a null marker the int stays consumed, so the caller continues with whatever
            // follows and must not call read for this value.
            if (i == 0) return true;
            // Otherwise the buffer rewinds so the nested object's read starts at its own first
            // int. If a nested write begins with writeStamps and keeps fid 0 marked, that first
            // int is non-zero, because _stamps[0] starts at 1.
            buf.ResetReadOffset();
            return false;
        }

        #endregion

       
    }

}
