/*
 * Holds a challenge record of 24 numbered fields and moves it to and from a GByteBuf. Each
 * property setter stores its value and calls mark with that field's number, and each Has method
 * asks isMark for the same number, so the marks show which fields have been set. write sends the
 * stamps and then only the marked fields in ascending number order. read takes the stamps first
 * and decodes only the marked fields in that same order, assigning through the setters. copyfrom,
 * Replace1 and Replace2 use the same marks to copy a whole record or to merge in only the fields
 * another instance has set.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
using delegateFunctionType = System.Collections.Generic.Dictionary<int, object>;
namespace com.tellaren.legend.net.protocol
{
    public class PChallengeInfo : GProtocolClass
    {
        /// <summary>
        /// Backing fields are only the raw storage; whether a value counts as present is tracked
        /// separately by the mark numbers the properties pass to mark and isMark. An unmarked field
        /// still has a value (0, null or default DateTime), but write leaves it out.
        /// </summary>
        private int _characterPos1;
        private int _characterPos2;
        private int _characterPos3;
        private int _characterPos4;
        private int _characterPos5;
        private int _characterPos6;
        /// <summary>
        /// abilityPos1 is field number 7, while abilityPos2 to abilityPos6 are numbers 19 to 23, so
        /// the ability slots are not numbered in a row. When adding or reordering fields, keep each
        /// property, Has method, read block, write block and Replace branch on the same number.
        /// </summary>
        private int _abilityPos1;
        /// <summary>
        /// Field 8 goes over the wire as one raw byte with no size tag, unlike the int fields.
        /// </summary>
        private sbyte _battle_order;
        /// <summary>
        /// Field 9 is decoded from whole seconds since 1970-01-01, so any sub-second part of a
        /// DateTime is not carried by read's decoding.
        /// </summary>
        private DateTime _refresh_time;
        private int _random_seed;
        private sbyte _status;
        private int _basePower;
        private int _enemyPos1;
        private int _enemyPos2;
        private int _enemyPos3;
        private int _enemyPos4;
        private int _enemyPos5;
        private int _enemyPos6;
        /// <summary>
        /// Numbers 19 to 23 for abilityPos2 to abilityPos6 follow the enemy slots (13 to 18), which
        /// is why read and write handle them after enemyPos6.
        /// </summary>
        private int _abilityPos2;
        private int _abilityPos3;
        private int _abilityPos4;
        private int _abilityPos5;
        private int _abilityPos6;
        /// <summary>
        /// Field 24, the only reference-typed field, so it is the only one whose getter can return
        /// null even after a Has check, if null was assigned.
        /// </summary>
        private string _rewardPool;
        /// <summary>
        /// Public map created empty for each instance; read, write, copyfrom and the Replace
        /// methods never touch it, so its contents are not carried over by any of them.
        /// </summary>
        public delegateFunctionType delegateFunctions = new delegateFunctionType();
        /// <summary>
        /// Reports only whether field 1 has been marked, not whether characterPos1 is non-zero; a
        /// value of 0 that was assigned still counts as present.
        /// </summary>
        public bool HasCharacterPos1()
        {
            return isMark(1);
        }
        /// <summary>
        /// Every set marks field 1, even when the new value equals the old one, so assigning 0
        /// makes write send an explicit 0.
        /// </summary>
        public int characterPos1
        {
            set
            {
                _characterPos1 = value;
                mark(1);
            }
            
            get
            {
                return _characterPos1;
            }
        }
        public bool HasCharacterPos2()
        {
            return isMark(2);
        }
        /// <summary>
        /// Follows the same store-then-mark pattern as characterPos1, using number 2; the other
        /// slot properties repeat it with their own numbers.
        /// </summary>
        public int characterPos2
        {
            set
            {
                _characterPos2 = value;
                mark(2);
            }
            
            get
            {
                return _characterPos2;
            }
        }
        public bool HasCharacterPos3()
        {
            return isMark(3);
        }
        public int characterPos3
        {
            set
            {
                _characterPos3 = value;
                mark(3);
            }
            
            get
            {
                return _characterPos3;
            }
        }
        public bool HasCharacterPos4()
        {
            return isMark(4);
        }
        public int characterPos4
        {
            set
            {
                _characterPos4 = value;
                mark(4);
            }
            
            get
            {
                return _characterPos4;
            }
        }
        public bool HasCharacterPos5()
        {
            return isMark(5);
        }
        public int characterPos5
        {
            set
            {
                _characterPos5 = value;
                mark(5);
            }
            
            get
            {
                return _characterPos5;
            }
        }
        public bool HasCharacterPos6()
        {
            return isMark(6);
        }
        public int characterPos6
        {
            set
            {
                _characterPos6 = value;
                mark(6);
            }
            
            get
            {
                return _characterPos6;
            }
        }
        /// <summary>
        /// abilityPos1 uses mark 7, between the character slots and battle_order, not the 19 to 23
        /// range used by the other ability slots.
        /// </summary>
        public bool HasAbilityPos1()
        {
            return isMark(7);
        }
        public int abilityPos1
        {
            set
            {
                _abilityPos1 = value;
                mark(7);
            }
            
            get
            {
                return _abilityPos1;
            }
        }
        public bool HasBattle_order()
        {
            return isMark(8);
        }
        /// <summary>
        /// Stored as sbyte, so read turns a raw byte above 127 into a negative value: a byte of 200
        /// arrives as -56.
        /// </summary>
        public sbyte battle_order
        {
            set
            {
                _battle_order = value;
                mark(8);
            }
            
            get
            {
                return _battle_order;
            }
        }
        public bool HasRefresh_time()
        {
            return isMark(9);
        }
        /// <summary>
        /// Getting this before field 9 is marked yields default(DateTime), not the 1970 base that
        /// read uses.
        /// </summary>
        public DateTime refresh_time
        {
            set
            {
                _refresh_time = value;
                mark(9);
            }
            
            get
            {
                return _refresh_time;
            }
        }
        public bool HasRandom_seed()
        {
            return isMark(10);
        }
        /// <summary>
        /// Field 10 uses the same size-tagged int encoding as the slot fields.
        /// </summary>
        public int random_seed
        {
            set
            {
                _random_seed = value;
                mark(10);
            }
            
            get
            {
                return _random_seed;
            }
        }
        public bool HasStatus()
        {
            return isMark(11);
        }
        /// <summary>
        /// Like battle_order, field 11 is a single signed byte on the wire with no size tag.
        /// </summary>
        public sbyte status
        {
            set
            {
                _status = value;
                mark(11);
            }
            
            get
            {
                return _status;
            }
        }
        public bool HasBasePower()
        {
            return isMark(12);
        }
        /// <summary>
        /// Field 12; decoded with the same one-, two- or four-byte tag scheme as the other ints.
        /// </summary>
        public int basePower
        {
            set
            {
                _basePower = value;
                mark(12);
            }
            
            get
            {
                return _basePower;
            }
        }
        public bool HasEnemyPos1()
        {
            return isMark(13);
        }
        /// <summary>
        /// Enemy slots take numbers 13 to 18 in order, so enemyPos1 is 13 and enemyPos6 is 18.
        /// </summary>
        public int enemyPos1
        {
            set
            {
                _enemyPos1 = value;
                mark(13);
            }
            
            get
            {
                return _enemyPos1;
            }
        }
        public bool HasEnemyPos2()
        {
            return isMark(14);
        }
        public int enemyPos2
        {
            set
            {
                _enemyPos2 = value;
                mark(14);
            }
            
            get
            {
                return _enemyPos2;
            }
        }
        public bool HasEnemyPos3()
        {
            return isMark(15);
        }
        public int enemyPos3
        {
            set
            {
                _enemyPos3 = value;
                mark(15);
            }
            
            get
            {
                return _enemyPos3;
            }
        }
        public bool HasEnemyPos4()
        {
            return isMark(16);
        }
        public int enemyPos4
        {
            set
            {
                _enemyPos4 = value;
                mark(16);
            }
            
            get
            {
                return _enemyPos4;
            }
        }
        public bool HasEnemyPos5()
        {
            return isMark(17);
        }
        public int enemyPos5
        {
            set
            {
                _enemyPos5 = value;
                mark(17);
            }
            
            get
            {
                return _enemyPos5;
            }
        }
        public bool HasEnemyPos6()
        {
            return isMark(18);
        }
        public int enemyPos6
        {
            set
            {
                _enemyPos6 = value;
                mark(18);
            }
            
            get
            {
                return _enemyPos6;
            }
        }
        public bool HasAbilityPos2()
        {
            return isMark(19);
        }
        /// <summary>
        /// abilityPos2 is number 19, the first number after the enemy slots.
        /// </summary>
        public int abilityPos2
        {
            set
            {
                _abilityPos2 = value;
                mark(19);
            }
            
            get
            {
                return _abilityPos2;
            }
        }
        public bool HasAbilityPos3()
        {
            return isMark(20);
        }
        public int abilityPos3
        {
            set
            {
                _abilityPos3 = value;
                mark(20);
            }
            
            get
            {
                return _abilityPos3;
            }
        }
        public bool HasAbilityPos4()
        {
            return isMark(21);
        }
        public int abilityPos4
        {
            set
            {
                _abilityPos4 = value;
                mark(21);
            }
            
            get
            {
                return _abilityPos4;
            }
        }
        public bool HasAbilityPos5()
        {
            return isMark(22);
        }
        public int abilityPos5
        {
            set
            {
                _abilityPos5 = value;
                mark(22);
            }
            
            get
            {
                return _abilityPos5;
            }
        }
        public bool HasAbilityPos6()
        {
            return isMark(23);
        }
        public int abilityPos6
        {
            set
            {
                _abilityPos6 = value;
                mark(23);
            }
            
            get
            {
                return _abilityPos6;
            }
        }
        public bool HasRewardPool()
        {
            return isMark(24);
        }
        /// <summary>
        /// Field 24; the setter marks the field even for null, so HasRewardPool can be true while
        /// the value is null.
        /// </summary>
        public string rewardPool
        {
            set
            {
                _rewardPool = value;
                mark(24);
            }
            
            get
            {
                return _rewardPool;
            }
        }
        /// <summary>
        /// Decodes fields in ascending number order and must stay in step with write: a field read
        /// with the wrong width or out of order shifts every later field in the buffer.
        /// </summary>
        public override void read(GByteBuf buf)
        {
            // The stamps come first because every block below is gated on isMark, which must
            // reflect what the sender marked before any field bytes are taken.
            readStamps(buf);
            if(isMark(1))
            {
                int __value;
                // A leading tag byte picks the width of the int that follows: 1 means one signed
                // byte, 2 means a short, and any other tag value falls through to a full int.
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    // The sbyte cast keeps the sign: tag 1 followed by byte 0xFE gives -2 rather
                    // than 254.
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    // The final else catches every tag other than 1 or 2, so an unexpected tag is
                    // read as a four-byte int.
                    __value = buf.ReadInt();
                }
                // Assigning through the property rather than the field calls mark(1) again, so
                // this instance ends up marked for every field it decoded.
                characterPos1 = __value;
            }
            if(isMark(2))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                characterPos2 = __value;
            }
            if(isMark(3))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                characterPos3 = __value;
            }
            if(isMark(4))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                characterPos4 = __value;
            }
            if(isMark(5))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                characterPos5 = __value;
            }
            if(isMark(6))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                characterPos6 = __value;
            }
            if(isMark(7))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                abilityPos1 = __value;
            }
            if(isMark(8))
            {
                // A single byte cast to sbyte, with no tag byte before it, unlike the int fields.
                battle_order = (sbyte)buf.ReadByte();
            }
            if(isMark(9))
            {
                // The decoded time is built on 1970-01-01 with an unspecified DateTimeKind.
                DateTime refresh_time_ = new DateTime(1970, 1, 1);
                // ReadInt gives seconds; multiplying by 1000L makes the product a long, so
                // 3,000,000 seconds becomes 3,000,000,000 ms without overflowing int.
                // GProtocolFactory.OffsetMillisecond is then added on top. A raw value of 60 gives
                // 00:01:00 on 1970-01-01 plus that offset.
                refresh_time_ = refresh_time_.AddMilliseconds(buf.ReadInt() * 1000L).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
                // Assigned through the setter so field 9 is marked on this instance.
                refresh_time = refresh_time_;
            }
            if(isMark(10))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                random_seed = __value;
            }
            if(isMark(11))
            {
                // Same single signed byte scheme as battle_order: byte 255 arrives as -1.
                status = (sbyte)buf.ReadByte();
            }
            if(isMark(12))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                basePower = __value;
            }
            if(isMark(13))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                enemyPos1 = __value;
            }
            if(isMark(14))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                enemyPos2 = __value;
            }
            if(isMark(15))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                enemyPos3 = __value;
            }
            if(isMark(16))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                enemyPos4 = __value;
            }
            if(isMark(17))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                enemyPos5 = __value;
            }
            if(isMark(18))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                enemyPos6 = __value;
            }
            if(isMark(19))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                abilityPos2 = __value;
            }
            if(isMark(20))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                abilityPos3 = __value;
            }
            if(isMark(21))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                abilityPos4 = __value;
            }
            if(isMark(22))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                abilityPos5 = __value;
            }
            if(isMark(23))
            {
                int __value;
                byte __stype = buf.ReadByte();
                if (__stype == 1)
                {
                    __value = (sbyte)buf.ReadByte();
                }
                else if (__stype == 2)
                {
                    __value = buf.ReadShort();
                }
                else
                {
                    __value = buf.ReadInt();
                }
                abilityPos6 = __value;
            }
            if(isMark(24))
            {
                // Only field whose value is read by ReadString; it is the last field, so nothing
                // follows it.
                rewardPool = buf.ReadString();
            }
        }

        /// <summary>
        /// Writes stamps and then each marked field in the same ascending order that read expects;
        /// basicWrite is chosen by each property's static type (int, sbyte, DateTime or string).
        /// </summary>
        public override void write(GByteBuf buf)
        {
            // The stamps must precede all field data, since read takes them first to decide which
            // blocks to decode.
            writeStamps(buf);
            if(isMark(1))
            {
                basicWrite(buf, characterPos1);
            }
            if(isMark(2))
            {
                basicWrite(buf, characterPos2);
            }
            if(isMark(3))
            {
                basicWrite(buf, characterPos3);
            }
            if(isMark(4))
            {
                basicWrite(buf, characterPos4);
            }
            if(isMark(5))
            {
                basicWrite(buf, characterPos5);
            }
            if(isMark(6))
            {
                basicWrite(buf, characterPos6);
            }
            if(isMark(7))
            {
                basicWrite(buf, abilityPos1);
            }
            if(isMark(8))
            {
                // battle_order is sbyte, so this calls the sbyte overload of basicWrite; read
                // expects a single byte for this field.
                basicWrite(buf, battle_order);
            }
            if(isMark(9))
            {
                // The DateTime overload must produce what read expects for field 9: an int of
                // seconds from which read rebuilds the time, adding
                // GProtocolFactory.OffsetMillisecond.
                basicWrite(buf, refresh_time);
            }
            if(isMark(10))
            {
                basicWrite(buf, random_seed);
            }
            if(isMark(11))
            {
                basicWrite(buf, status);
            }
            if(isMark(12))
            {
                basicWrite(buf, basePower);
            }
            if(isMark(13))
            {
                basicWrite(buf, enemyPos1);
            }
            if(isMark(14))
            {
                basicWrite(buf, enemyPos2);
            }
            if(isMark(15))
            {
                basicWrite(buf, enemyPos3);
            }
            if(isMark(16))
            {
                basicWrite(buf, enemyPos4);
            }
            if(isMark(17))
            {
                basicWrite(buf, enemyPos5);
            }
            if(isMark(18))
            {
                basicWrite(buf, enemyPos6);
            }
            if(isMark(19))
            {
                basicWrite(buf, abilityPos2);
            }
            if(isMark(20))
            {
                basicWrite(buf, abilityPos3);
            }
            if(isMark(21))
            {
                basicWrite(buf, abilityPos4);
            }
            if(isMark(22))
            {
                basicWrite(buf, abilityPos5);
            }
            if(isMark(23))
            {
                basicWrite(buf, abilityPos6);
            }
            if(isMark(24))
            {
                // rewardPool is written whenever field 24 is marked, including when its value is
                // null.
                basicWrite(buf, rewardPool);
            }
        }

        /// <summary>
        /// Returns the highest field number in use; if a field 25 is added, this must grow along
        /// with the new property, read and write blocks.
        /// </summary>
        public override int maxFid()
        {
            return 24;
        }
        /// <summary>
        /// Returns the fixed value 40; nothing inside this class reads it.
        /// </summary>
        public override int cid()
        {
            return 40;
        }
        /// <summary>
        /// Copies by a full round trip: from is serialized into a fresh buffer and this instance
        /// decodes it, so only fields marked on from are assigned here. A null from throws on the
        /// write call.
        /// </summary>
        public void copyfrom(PChallengeInfo from)
        {
            // A new buffer per copy, so bytes left over from other traffic cannot mix into the
            // decode.
            GByteBuf __stream = new GByteBuf();
            from.write(__stream);
            // Fields that from left unmarked are skipped by read and keep whatever value this
            // instance already had.
            this.read(__stream);
        }

        /// <summary>
        /// Returns the base class hash unchanged; none of the field values feed into it.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Merges o into this instance field by field: only fields marked on o are copied, each
        /// through its setter so it becomes marked here too, and unmarked fields keep their current
        /// values. A null o changes nothing.
        /// </summary>
        public void Replace1(PChallengeInfo o)
        {
            // The null check makes the whole merge a no-op for a null argument instead of
            // throwing.
            if(o != null)
            {
                if(o.isMark(1))
                {
                    // Checks o's mark, not o's value, so a marked 0 on o overwrites a non-zero
                    // value here.
                    characterPos1 = o.characterPos1;
                }
                if(o.isMark(2))
                {
                    characterPos2 = o.characterPos2;
                }
                if(o.isMark(3))
                {
                    characterPos3 = o.characterPos3;
                }
                if(o.isMark(4))
                {
                    characterPos4 = o.characterPos4;
                }
                if(o.isMark(5))
                {
                    characterPos5 = o.characterPos5;
                }
                if(o.isMark(6))
                {
                    characterPos6 = o.characterPos6;
                }
                if(o.isMark(7))
                {
                    abilityPos1 = o.abilityPos1;
                }
                if(o.isMark(8))
                {
                    battle_order = o.battle_order;
                }
                if(o.isMark(9))
                {
                    refresh_time = o.refresh_time;
                }
                if(o.isMark(10))
                {
                    random_seed = o.random_seed;
                }
                if(o.isMark(11))
                {
                    status = o.status;
                }
                if(o.isMark(12))
                {
                    basePower = o.basePower;
                }
                if(o.isMark(13))
                {
                    enemyPos1 = o.enemyPos1;
                }
                if(o.isMark(14))
                {
                    enemyPos2 = o.enemyPos2;
                }
                if(o.isMark(15))
                {
                    enemyPos3 = o.enemyPos3;
                }
                if(o.isMark(16))
                {
                    enemyPos4 = o.enemyPos4;
                }
                if(o.isMark(17))
                {
                    enemyPos5 = o.enemyPos5;
                }
                if(o.isMark(18))
                {
                    enemyPos6 = o.enemyPos6;
                }
                if(o.isMark(19))
                {
                    abilityPos2 = o.abilityPos2;
                }
                if(o.isMark(20))
                {
                    abilityPos3 = o.abilityPos3;
                }
                if(o.isMark(21))
                {
                    abilityPos4 = o.abilityPos4;
                }
                if(o.isMark(22))
                {
                    abilityPos5 = o.abilityPos5;
                }
                if(o.isMark(23))
                {
                    abilityPos6 = o.abilityPos6;
                }
                if(o.isMark(24))
                {
                    // Assignment copies the string reference, so both objects then point at the
                    // same rewardPool string.
                    rewardPool = o.rewardPool;
                }
            }
        }

        /// <summary>
        /// Same body as Replace1: copies each field marked on o through its setter and ignores a
        /// null o.
        /// </summary>
        public void Replace2(PChallengeInfo o)
        {
            if(o != null)
            {
                if(o.isMark(1))
                {
                    characterPos1 = o.characterPos1;
                }
                if(o.isMark(2))
                {
                    characterPos2 = o.characterPos2;
                }
                if(o.isMark(3))
                {
                    characterPos3 = o.characterPos3;
                }
                if(o.isMark(4))
                {
                    characterPos4 = o.characterPos4;
                }
                if(o.isMark(5))
                {
                    characterPos5 = o.characterPos5;
                }
                if(o.isMark(6))
                {
                    characterPos6 = o.characterPos6;
                }
                if(o.isMark(7))
                {
                    abilityPos1 = o.abilityPos1;
                }
                if(o.isMark(8))
                {
                    battle_order = o.battle_order;
                }
                if(o.isMark(9))
                {
                    refresh_time = o.refresh_time;
                }
                if(o.isMark(10))
                {
                    random_seed = o.random_seed;
                }
                if(o.isMark(11))
                {
                    status = o.status;
                }
                if(o.isMark(12))
                {
                    basePower = o.basePower;
                }
                if(o.isMark(13))
                {
                    enemyPos1 = o.enemyPos1;
                }
                if(o.isMark(14))
                {
                    enemyPos2 = o.enemyPos2;
                }
                if(o.isMark(15))
                {
                    enemyPos3 = o.enemyPos3;
                }
                if(o.isMark(16))
                {
                    enemyPos4 = o.enemyPos4;
                }
                if(o.isMark(17))
                {
                    enemyPos5 = o.enemyPos5;
                }
                if(o.isMark(18))
                {
                    enemyPos6 = o.enemyPos6;
                }
                if(o.isMark(19))
                {
                    abilityPos2 = o.abilityPos2;
                }
                if(o.isMark(20))
                {
                    abilityPos3 = o.abilityPos3;
                }
                if(o.isMark(21))
                {
                    abilityPos4 = o.abilityPos4;
                }
                if(o.isMark(22))
                {
                    abilityPos5 = o.abilityPos5;
                }
                if(o.isMark(23))
                {
                    abilityPos6 = o.abilityPos6;
                }
                if(o.isMark(24))
                {
                    rewardPool = o.rewardPool;
                }
            }
        }

        /// <summary>
        /// Leaves every field and mark of this instance as it was, for a null or non-null o alike.
        /// </summary>
        public void Remove1(PChallengeInfo o)
        {
            if(o != null)
            {
            }
        }
    }
}
