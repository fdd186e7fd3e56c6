/*
 * Describes a limited purchase package: a purchase id, a list of PIdNum goods and a bought flag,
 * each marked by field number when set. read rebuilds the goods list element by element, with a
 * null marker allowed for each entry. Replace2 merges an incoming goods list into the local one
 * instead of swapping it. The merge matches entries with IndexOf, updates matches in place with
 * their own Replace2, and appends the rest. It can report those appended entries to a callback
 * registered through AddGoodsDelegate. Remove1 takes out of the local list the entries that equal
 * those in a source record's list.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol {
    public class  PLimitPackage : GProtocolClass {
        private int _iapID;
        private List<PIdNum> _goods;
        private bool _bought;
        /// <summary>
        /// Keyed by field number; key 2 holds the goods insertion callback that Replace2 looks up.
        /// </summary>
        public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
        public PLimitPackage(){
        }
        public bool HasIapID() {
            return isMark(1);
        }
        public int iapID {
            get {
                return _iapID;
            }
            set {
                _iapID = value;
                mark(1);
            }
        }
        public delegate void OnInsertGoods(List<PIdNum> value);
        /// <summary>
        /// Only one callback is kept per field, so a second registration replaces the first.
        /// </summary>
        public void AddGoodsDelegate(OnInsertGoods dfunc) {
            if (!delegateFunctions.ContainsKey(2)) {
                delegateFunctions.Add(2, dfunc);
            }else{
                delegateFunctions[2] = dfunc;
            }
        }
        public bool HasGoods() {
            return isMark(2);
        }
        public List<PIdNum> goods {
            get {
                return _goods;
            }
            set {
                _goods = value;
                mark(2);
            }
        }
        public bool HasBought() {
            return isMark(3);
        }
        public bool bought {
            get {
                return _bought;
            }
            set {
                _bought = value;
                mark(3);
            }
        }
        public override void read(GByteBuf buf) {
            readStamps (buf);
            if (isMark (1)) {
                int iapID = 0;
                byte tag22093 = buf.ReadByte ();
                if (tag22093 == 1) {
                    iapID = (sbyte)buf.ReadByte ();
                } else if (tag22093 == 2) {
                    iapID = buf.ReadShort ();
                } else {
                    iapID = buf.ReadInt ();
                }
                this.iapID = iapID;
            }
            if (isMark (2)) {
                // The element count comes as a short, so at most 32767 entries are read, and a
                // negative count makes the List constructor throw.
                short len9BF6E928 = buf.ReadShort ();
                goods = new List<PIdNum>(len9BF6E928);
                for (int i = 0; i < len9BF6E928; i++) {
                PIdNum i9BF6E928 = null;
                    // Each element is preceded by a null marker. A null entry is added as null,
                    // which keeps the list length equal to the count read.
                    if (!isNullGProtocolClass(buf)) {
                        i9BF6E928 = new PIdNum ();
                        i9BF6E928.read (buf);
                    }
                    goods.Add (i9BF6E928);
                }
            }
            if (isMark (3)) {
                this.bought = buf.ReadBool ();
            }
        }
        public override void write(GByteBuf buf) {
            writeStamps (buf);
            if (isMark (1)) {
                basicWrite (buf, iapID);
            }
            if (isMark (2)) {
                basicWrite (buf, goods);
            }
            if (isMark (3)) {
                basicWrite (buf, bought);
            }
        }
        public override int maxFid() {
            return 3;
        }
        public override int cid() {
            return 39;
        }
        public void copyfrom(PLimitPackage from) {
            GByteBuf buf = new GByteBuf ();
            from.write (buf);
            read (buf);
        }
        public override int GetHashCode() {
            return base.GetHashCode ();
            
        }
        /// <summary>
        /// Assigns marked fields straight from o. The goods list is shared by reference afterwards,
        /// not copied.
        /// </summary>
        public void Replace1(PLimitPackage o) {
            if (o != null) {
                if (o.isMark (1)) {
                    this.iapID = o.iapID;
                }
                if (o.isMark (2)) {
                    this.goods = o.goods;
                }
                if (o.isMark (3)) {
                    this.bought = o.bought;
                }
            }
        }
        public void Replace2(PLimitPackage o) {
            if (o != null) {
                if (o.isMark (1)) {
                    this.iapID = o.iapID;
                }
                if (o.isMark (2)) {
                    // With no local list, the source list is adopted by reference and no callback
                    // is raised.
                    if (this.goods == null) {
                        this.goods = o.goods;
                    } else {
                        object goodsPlugIn = null;
                        if (delegateFunctions.ContainsKey(2)) {
                            goodsPlugIn = delegateFunctions[2];
                        }
                        List<PIdNum> insertGoods = null;
                        // The list of appended entries is built only when a callback is
                        // registered.
                        if (goodsPlugIn != null) {
                            insertGoods = new List<PIdNum> ();
                        }
                        int index;
                        // IndexOf matches entries through PIdNum's Equals, so what counts as the
                        // same entry is decided there.
                        foreach (PIdNum i973ABEFA in o.goods) {index = this.goods.IndexOf(i973ABEFA);
                            if (index >= 0) {
                                this.goods[index].Replace2(i973ABEFA);
                            } else {
                                this.goods.Add(i973ABEFA);
                                if (insertGoods!=null) {
                                    insertGoods.Add(i973ABEFA);
                                }
                            }
                        }
                        // The callback receives only the newly appended entries, not those merged
                        // in place. It runs even when nothing was appended, in which case it gets
                        // an empty list.
                        if (goodsPlugIn!=null) {
                            ((OnInsertGoods)goodsPlugIn).Invoke(insertGoods);
                        }
                    }
                }
                if (o.isMark (3)) {
                    this.bought = o.bought;
                }
            }
        }
        /// <summary>
        /// Only the goods list takes part. Each source entry removes at most the first equal entry
        /// found here, and entries with no match are skipped.
        /// </summary>
        public void Remove1(PLimitPackage o) {
            if (o != null) {
                if (o.isMark(2)) {
                    int index;
                    foreach (PIdNum i973ABEFA in o.goods) {
                        index = this.goods.IndexOf(i973ABEFA);
                        if (index >= 0) {
                            this.goods.RemoveAt(index);
                        }
                    }
                }
            }
        }
    }
}
