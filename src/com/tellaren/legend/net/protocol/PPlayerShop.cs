/*
 * Holds a player's shop lists and counter maps as a field-masked protocol message. Each setter
 * records its field id through mark, and read, write, the Has methods and the merge methods act
 * only on ids that isMark reports. read and write walk the same ids in the same order after the
 * stamps: 1, 2, 3, 5, 6, 7, 8, 9, 10, 11. Changing one of them without the other desynchronises
 * the stream. Replace1 copies references, Replace2 merges element by element and reports newly
 * appended entries to the delegate registered for that field id, and Remove1 deletes matching
 * entries from the list fields.
 */
using System;
using System.Collections.Generic;
using g.utils;
using g.net;
namespace com.tellaren.legend.net.protocol
{
public class PPlayerShop : GProtocolClass
{
    /// <summary>
    /// List fields use ids 1, 2, 3, 5, 6, 10 and 11, and the three dictionaries below use 7, 8 and
    /// 9. No field takes id 4.
    /// </summary>
    private List<PDungeonTrevi> _dungeonTrevis;
    private List<PShop> _dungeonMarkets;
    private List<PShop> _mysteryMarkets;
    private List<PShop> _itemMarkets;
    private List<PShop> _arenaMarkets;
    /// <summary>
    /// Keys and values are both short and are read as pairs of ReadShort. Replace2 merges this map
    /// key by key, and Remove1 never touches it.
    /// </summary>
    private Dictionary<short,short> _energyMarkets;
    private Dictionary<short,short> _dungeonEventMarkets;
    /// <summary>
    /// Unlike the two short-keyed maps, its keys are read with ReadInt.
    /// </summary>
    private Dictionary<int,short> _eventMarkets;
    private List<PDungeonTrevi> _dungeonEventTrevis;
    private List<PShop> _collectionMarkets;
    public PPlayerShop()
    {
    }

    /// <summary>
    /// Maps a field id to the typed insert delegate registered for that field. Replace2 looks up
    /// the same id and casts the stored object back to the field's delegate type before calling it
    /// with the entries it appended. Only list fields register here; ids 7, 8 and 9 have no
    /// delegate.
    /// </summary>
    public Dictionary<int,object> delegateFunctions=new Dictionary<int, object>();
    public delegate void OnInsertDungeonTrevis(List<PDungeonTrevi> value);
    /// <summary>
    /// Stores dfunc under field id 1, and a second call replaces the first, so at most one delegate
    /// is notified per field. A null dfunc is stored as well. Replace2 then treats it as no
    /// delegate, because it tests the fetched object for null.
    /// </summary>
    public void AddDungeonTrevisDelegate(OnInsertDungeonTrevis dfunc)
    {
        if(!delegateFunctions.ContainsKey(1)){
            delegateFunctions.Add(1,dfunc);
        }else{
            delegateFunctions[1]=dfunc;
        }
    }

    public bool HasDungeonTrevis()
    {
        return isMark(1);
    }

    public List<PDungeonTrevi> dungeonTrevis
    {
        set{
            // Assigning null still calls mark(1), so HasDungeonTrevis reports the field as set
            // either way.
            _dungeonTrevis=value;
            mark(1);
        }
        get{
            return _dungeonTrevis;
        }
    }

    public delegate void OnInsertDungeonMarkets(List<PShop> value);
    /// <summary>
    /// Same pattern as AddDungeonTrevisDelegate, keyed by field id 2.
    /// </summary>
    public void AddDungeonMarketsDelegate(OnInsertDungeonMarkets dfunc)
    {
        if(!delegateFunctions.ContainsKey(2)){
            delegateFunctions.Add(2,dfunc);
        }else{
            delegateFunctions[2]=dfunc;
        }
    }

    public bool HasDungeonMarkets()
    {
        return isMark(2);
    }

    public List<PShop> dungeonMarkets
    {
        set{
            _dungeonMarkets=value;
            mark(2);
        }
        get{
            return _dungeonMarkets;
        }
    }

    public delegate void OnInsertMysteryMarkets(List<PShop> value);
    /// <summary>
    /// Same pattern, keyed by field id 3.
    /// </summary>
    public void AddMysteryMarketsDelegate(OnInsertMysteryMarkets dfunc)
    {
        if(!delegateFunctions.ContainsKey(3)){
            delegateFunctions.Add(3,dfunc);
        }else{
            delegateFunctions[3]=dfunc;
        }
    }

    public bool HasMysteryMarkets()
    {
        return isMark(3);
    }

    public List<PShop> mysteryMarkets
    {
        set{
            _mysteryMarkets=value;
            mark(3);
        }
        get{
            return _mysteryMarkets;
        }
    }

    public delegate void OnInsertItemMarkets(List<PShop> value);
    /// <summary>
    /// Keyed by field id 5, matching the mark used by itemMarkets.
    /// </summary>
    public void AddItemMarketsDelegate(OnInsertItemMarkets dfunc)
    {
        if(!delegateFunctions.ContainsKey(5)){
            delegateFunctions.Add(5,dfunc);
        }else{
            delegateFunctions[5]=dfunc;
        }
    }

    public bool HasItemMarkets()
    {
        return isMark(5);
    }

    public List<PShop> itemMarkets
    {
        set{
            _itemMarkets=value;
            mark(5);
        }
        get{
            return _itemMarkets;
        }
    }

    public delegate void OnInsertArenaMarkets(List<PShop> value);
    /// <summary>
    /// Same pattern, keyed by field id 6.
    /// </summary>
    public void AddArenaMarketsDelegate(OnInsertArenaMarkets dfunc)
    {
        if(!delegateFunctions.ContainsKey(6)){
            delegateFunctions.Add(6,dfunc);
        }else{
            delegateFunctions[6]=dfunc;
        }
    }

    public bool HasArenaMarkets()
    {
        return isMark(6);
    }

    public List<PShop> arenaMarkets
    {
        set{
            _arenaMarkets=value;
            mark(6);
        }
        get{
            return _arenaMarkets;
        }
    }

    /// <summary>
    /// The dictionary fields have no insert delegate, so only this Has test and the setter refer to
    /// id 7.
    /// </summary>
    public bool HasEnergyMarkets()
    {
        return isMark(7);
    }

    public Dictionary<short,short> energyMarkets
    {
        set{
            _energyMarkets=value;
            mark(7);
        }
        get{
            return _energyMarkets;
        }
    }

    public bool HasDungeonEventMarkets()
    {
        return isMark(8);
    }

    public Dictionary<short,short> dungeonEventMarkets
    {
        set{
            _dungeonEventMarkets=value;
            mark(8);
        }
        get{
            return _dungeonEventMarkets;
        }
    }

    public bool HasEventMarkets()
    {
        return isMark(9);
    }

    public Dictionary<int,short> eventMarkets
    {
        set{
            _eventMarkets=value;
            mark(9);
        }
        get{
            return _eventMarkets;
        }
    }

    public delegate void OnInsertDungeonEventTrevis(List<PDungeonTrevi> value);
    /// <summary>
    /// Same pattern, keyed by field id 10.
    /// </summary>
    public void AddDungeonEventTrevisDelegate(OnInsertDungeonEventTrevis dfunc)
    {
        if(!delegateFunctions.ContainsKey(10)){
            delegateFunctions.Add(10,dfunc);
        }else{
            delegateFunctions[10]=dfunc;
        }
    }

    public bool HasDungeonEventTrevis()
    {
        return isMark(10);
    }

    public List<PDungeonTrevi> dungeonEventTrevis
    {
        set{
            _dungeonEventTrevis=value;
            mark(10);
        }
        get{
            return _dungeonEventTrevis;
        }
    }

    public delegate void OnInsertCollectionMarkets(List<PShop> value);
    /// <summary>
    /// Same pattern, keyed by field id 11.
    /// </summary>
    public void AddCollectionMarketsDelegate(OnInsertCollectionMarkets dfunc)
    {
        if(!delegateFunctions.ContainsKey(11)){
            delegateFunctions.Add(11,dfunc);
        }else{
            delegateFunctions[11]=dfunc;
        }
    }

    public bool HasCollectionMarkets()
    {
        return isMark(11);
    }

    public List<PShop> collectionMarkets
    {
        set{
            _collectionMarkets=value;
            mark(11);
        }
        get{
            return _collectionMarkets;
        }
    }

    /// <summary>
    /// Rebuilds the marked fields from buf in the fixed id order that write uses, and fields whose
    /// id is not marked keep their current values. readStamps runs first, so every isMark test
    /// below sees the state it leaves.
    /// </summary>
    public override void read(GByteBuf buf)
    {
        readStamps(buf);
        if(isMark(1)){
            // Each list is prefixed by a 16-bit count. A negative count makes the List constructor
            // throw ArgumentOutOfRangeException.
            short size=buf.ReadShort();
            // The list is assigned through the setter before it is filled, so the field already
            // refers to this new list and id 1 is marked while elements are added.
            dungeonTrevis=new List<PDungeonTrevi>(size);
            PDungeonTrevi value;
            for(int i=0;i<size;i++){
                value=null;
                // Each element is preceded by a null indicator consumed by isNullGProtocolClass. A
                // null entry is kept as a null slot, so the count and positions stay as encoded.
                if(!isNullGProtocolClass(buf)){
                    value=new PDungeonTrevi();
                    // The element reads its own nested fields from the same buffer, so the next
                    // iteration starts after them.
                    value.read(buf);
                }
                dungeonTrevis.Add(value);
            }
        }
        if(isMark(2)){
            short size=buf.ReadShort();
            dungeonMarkets=new List<PShop>(size);
            PShop value;
            for(int i=0;i<size;i++){
                value=null;
                if(!isNullGProtocolClass(buf)){
                    value=new PShop();
                    value.read(buf);
                }
                dungeonMarkets.Add(value);
            }
        }
        if(isMark(3)){
            short size=buf.ReadShort();
            mysteryMarkets=new List<PShop>(size);
            PShop value;
            for(int i=0;i<size;i++){
                value=null;
                if(!isNullGProtocolClass(buf)){
                    value=new PShop();
                    value.read(buf);
                }
                mysteryMarkets.Add(value);
            }
        }
        if(isMark(5)){
            short size=buf.ReadShort();
            itemMarkets=new List<PShop>(size);
            PShop value;
            for(int i=0;i<size;i++){
                value=null;
                if(!isNullGProtocolClass(buf)){
                    value=new PShop();
                    value.read(buf);
                }
                itemMarkets.Add(value);
            }
        }
        if(isMark(6)){
            short size=buf.ReadShort();
            arenaMarkets=new List<PShop>(size);
            PShop value;
            for(int i=0;i<size;i++){
                value=null;
                if(!isNullGProtocolClass(buf)){
                    value=new PShop();
                    value.read(buf);
                }
                arenaMarkets.Add(value);
            }
        }
        if(isMark(7)){
            short size=buf.ReadShort();
            // Each entry is a short key followed by a short value. A repeated key makes
            // Dictionary.Add throw ArgumentException, which aborts the rest of the read.
            Dictionary<short, short> map=new Dictionary<short, short>(size);
            for(int i=0;i<size;i++){
                short key=buf.ReadShort();
                short val=buf.ReadShort();
                map.Add(key,val);
            }
            // Unlike the list fields, the map is built locally and assigned only after all its
            // entries are read.
            energyMarkets=map;
        }
        if(isMark(8)){
            short size=buf.ReadShort();
            Dictionary<short, short> map=new Dictionary<short, short>(size);
            for(int i=0;i<size;i++){
                short key=buf.ReadShort();
                short val=buf.ReadShort();
                map.Add(key,val);
            }
            dungeonEventMarkets=map;
        }
        if(isMark(9)){
            short size=buf.ReadShort();
            Dictionary<int, short> map=new Dictionary<int, short>(size);
            for(int i=0;i<size;i++){
                // Keys in this map are 32-bit, so each entry is an int followed by a short.
                int key=buf.ReadInt();
                short val=buf.ReadShort();
                map.Add(key,val);
            }
            eventMarkets=map;
        }
        if(isMark(10)){
            short size=buf.ReadShort();
            dungeonEventTrevis=new List<PDungeonTrevi>(size);
            PDungeonTrevi value;
            for(int i=0;i<size;i++){
                value=null;
                if(!isNullGProtocolClass(buf)){
                    value=new PDungeonTrevi();
                    value.read(buf);
                }
                dungeonEventTrevis.Add(value);
            }
        }
        if(isMark(11)){
            short size=buf.ReadShort();
            collectionMarkets=new List<PShop>(size);
            PShop value;
            for(int i=0;i<size;i++){
                value=null;
                if(!isNullGProtocolClass(buf)){
                    value=new PShop();
                    value.read(buf);
                }
                collectionMarkets.Add(value);
            }
        }
    }

    /// <summary>
    /// Emits the stamps and then each marked field in exactly the order read consumes them. read
    /// has no per-field tag, so reordering, adding or skipping a block here breaks decoding of
    /// every later field.
    /// </summary>
    public override void write(GByteBuf buf)
    {
        writeStamps(buf);
        if(isMark(1)){
            basicWrite<PDungeonTrevi>(buf,dungeonTrevis);
        }
        if(isMark(2)){
            basicWrite<PShop>(buf,dungeonMarkets);
        }
        if(isMark(3)){
            basicWrite<PShop>(buf,mysteryMarkets);
        }
        if(isMark(5)){
            basicWrite<PShop>(buf,itemMarkets);
        }
        if(isMark(6)){
            basicWrite<PShop>(buf,arenaMarkets);
        }
        if(isMark(7)){
            basicWrite(buf,energyMarkets);
        }
        if(isMark(8)){
            basicWrite(buf,dungeonEventMarkets);
        }
        if(isMark(9)){
            basicWrite(buf,eventMarkets);
        }
        if(isMark(10)){
            basicWrite<PDungeonTrevi>(buf,dungeonEventTrevis);
        }
        if(isMark(11)){
            basicWrite<PShop>(buf,collectionMarkets);
        }
    }

    /// <summary>
    /// Highest field id used here. It is 11 although there are ten fields, because no field takes
    /// id 4.
    /// </summary>
    public override int maxFid()
    {
        return 11;
    }

    public override int cid()
    {
        return 26;
    }

    /// <summary>
    /// Copies by serialising from into a new buffer and reading it back. The list and element
    /// objects in this instance are therefore new ones built by read, not references shared with
    /// from. write sends only the fields from marks, and this instance keeps its own values for the
    /// rest.
    /// </summary>
    public void copyfrom(PPlayerShop from)
    {
        GByteBuf b=new GByteBuf();
        from.write(b);
        read(b);
    }
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// Overwrites each field that o marks with o's reference, so both objects afterwards share the
    /// same list and dictionary instances and edits through either show in both. Each assignment
    /// goes through a setter, which marks the field here too. A null o is ignored.
    /// </summary>
    public void Replace1(PPlayerShop o)
    {
        if(o==null){
            return;
        }
        if(o.isMark(1)){
            dungeonTrevis=o.dungeonTrevis;
        }
        if(o.isMark(2)){
            dungeonMarkets=o.dungeonMarkets;
        }
        if(o.isMark(3)){
            mysteryMarkets=o.mysteryMarkets;
        }
        if(o.isMark(5)){
            itemMarkets=o.itemMarkets;
        }
        if(o.isMark(6)){
            arenaMarkets=o.arenaMarkets;
        }
        if(o.isMark(7)){
            energyMarkets=o.energyMarkets;
        }
        if(o.isMark(8)){
            dungeonEventMarkets=o.dungeonEventMarkets;
        }
        if(o.isMark(9)){
            eventMarkets=o.eventMarkets;
        }
        if(o.isMark(10)){
            dungeonEventTrevis=o.dungeonEventTrevis;
        }
        if(o.isMark(11)){
            collectionMarkets=o.collectionMarkets;
        }
    }

    /// <summary>
    /// Merges o into this object, but only for the ids o marks. For a list field, a null list here
    /// adopts o's list reference. Otherwise each element of o is found with List.IndexOf, which
    /// uses the element type's Equals. A match is merged through its own Replace2, and an element
    /// with no match is appended. For a map field, o's entries overwrite or add keys, and keys
    /// found only here remain.
    /// </summary>
    public void Replace2(PPlayerShop o)
    {
        if(o==null){
            return;
        }
        if(o.isMark(1)){
            if(dungeonTrevis==null){
                dungeonTrevis=o.dungeonTrevis;
            }else{
                object _obj=null;
                // Fetching the delegate first decides whether appended entries are collected. With
                // no delegate registered, list stays null and nothing is recorded.
                if(delegateFunctions.ContainsKey(1)){
                    _obj=delegateFunctions[1];
                }
                List<PDungeonTrevi> list=null;
                if(_obj!=null){
                    list=new List<PDungeonTrevi>();
                }
                int _index;
                // o's list must be non-null when o marks this id, since foreach over null throws
                // NullReferenceException.
                foreach(PDungeonTrevi value in o.dungeonTrevis){
                    // Example: this holds [A, B] and o holds [B', C], where B'.Equals(B). B is
                    // merged with B' through Replace2 and C is appended, giving [A, B, C], and the
                    // delegate receives [C].
                    _index=dungeonTrevis.IndexOf(value);
                    if(_index>=0){
                        dungeonTrevis[_index].Replace2(value);
                    }else{
                        // The appended element is the same instance o holds, not a copy.
                        dungeonTrevis.Add(value);
                        if(list!=null){
                            list.Add(value);
                        }
                    }
                }
                // Whenever a delegate is registered it is called once per merge, even if nothing
                // was appended and the list is empty. This branch never calls the setter, so it
                // does not call mark(1).
                if(_obj!=null){
                    ((OnInsertDungeonTrevis)_obj)(list);
                }
            }
        }
        if(o.isMark(2)){
            // Same merge as field 1, with id 2 used for the delegate lookup.
            if(dungeonMarkets==null){
                dungeonMarkets=o.dungeonMarkets;
            }else{
                object _obj=null;
                if(delegateFunctions.ContainsKey(2)){
                    _obj=delegateFunctions[2];
                }
                List<PShop> list=null;
                if(_obj!=null){
                    list=new List<PShop>();
                }
                int _index;
                foreach(PShop value in o.dungeonMarkets){
                    _index=dungeonMarkets.IndexOf(value);
                    if(_index>=0){
                        dungeonMarkets[_index].Replace2(value);
                    }else{
                        dungeonMarkets.Add(value);
                        if(list!=null){
                            list.Add(value);
                        }
                    }
                }
                if(_obj!=null){
                    ((OnInsertDungeonMarkets)_obj)(list);
                }
            }
        }
        if(o.isMark(3)){
            // Same merge, with id 3 used for the delegate lookup.
            if(mysteryMarkets==null){
                mysteryMarkets=o.mysteryMarkets;
            }else{
                object _obj=null;
                if(delegateFunctions.ContainsKey(3)){
                    _obj=delegateFunctions[3];
                }
                List<PShop> list=null;
                if(_obj!=null){
                    list=new List<PShop>();
                }
                int _index;
                foreach(PShop value in o.mysteryMarkets){
                    _index=mysteryMarkets.IndexOf(value);
                    if(_index>=0){
                        mysteryMarkets[_index].Replace2(value);
                    }else{
                        mysteryMarkets.Add(value);
                        if(list!=null){
                            list.Add(value);
                        }
                    }
                }
                if(_obj!=null){
                    ((OnInsertMysteryMarkets)_obj)(list);
                }
            }
        }
        if(o.isMark(5)){
            // Same merge, with id 5 used for the delegate lookup.
            if(itemMarkets==null){
                itemMarkets=o.itemMarkets;
            }else{
                object _obj=null;
                if(delegateFunctions.ContainsKey(5)){
                    _obj=delegateFunctions[5];
                }
                List<PShop> list=null;
                if(_obj!=null){
                    list=new List<PShop>();
                }
                int _index;
                foreach(PShop value in o.itemMarkets){
                    _index=itemMarkets.IndexOf(value);
                    if(_index>=0){
                        itemMarkets[_index].Replace2(value);
                    }else{
                        itemMarkets.Add(value);
                        if(list!=null){
                            list.Add(value);
                        }
                    }
                }
                if(_obj!=null){
                    ((OnInsertItemMarkets)_obj)(list);
                }
            }
        }
        if(o.isMark(6)){
            // Same merge, with id 6 used for the delegate lookup.
            if(arenaMarkets==null){
                arenaMarkets=o.arenaMarkets;
            }else{
                object _obj=null;
                if(delegateFunctions.ContainsKey(6)){
                    _obj=delegateFunctions[6];
                }
                List<PShop> list=null;
                if(_obj!=null){
                    list=new List<PShop>();
                }
                int _index;
                foreach(PShop value in o.arenaMarkets){
                    _index=arenaMarkets.IndexOf(value);
                    if(_index>=0){
                        arenaMarkets[_index].Replace2(value);
                    }else{
                        arenaMarkets.Add(value);
                        if(list!=null){
                            list.Add(value);
                        }
                    }
                }
                if(_obj!=null){
                    ((OnInsertArenaMarkets)_obj)(list);
                }
            }
        }
        if(o.isMark(7)){
            if(this.energyMarkets==null){
                this.energyMarkets=o.energyMarkets;
            }else{
                // Keys are copied into a list first, so the loop does not enumerate a dictionary
                // it is writing to when both objects share one instance, as they do after
                // Replace1. Example: this {1:5, 2:7} merged with o {2:9, 3:4} gives {1:5, 2:9,
                // 3:4}.
                List<short> keys=new List<short>(o.energyMarkets.Keys);
                foreach(short key in keys){
                    this.energyMarkets[key]=o.energyMarkets[key];
                }
            }
        }
        if(o.isMark(8)){
            if(this.dungeonEventMarkets==null){
                this.dungeonEventMarkets=o.dungeonEventMarkets;
            }else{
                // Same key-by-key overwrite as energyMarkets, for id 8.
                List<short> keys=new List<short>(o.dungeonEventMarkets.Keys);
                foreach(short key in keys){
                    this.dungeonEventMarkets[key]=o.dungeonEventMarkets[key];
                }
            }
        }
        if(o.isMark(9)){
            if(this.eventMarkets==null){
                this.eventMarkets=o.eventMarkets;
            }else{
                // Same overwrite for id 9, with int keys.
                List<int> keys=new List<int>(o.eventMarkets.Keys);
                foreach(int key in keys){
                    this.eventMarkets[key]=o.eventMarkets[key];
                }
            }
        }
        if(o.isMark(10)){
            // Same merge as the other lists, with id 10 used for the delegate lookup.
            if(dungeonEventTrevis==null){
                dungeonEventTrevis=o.dungeonEventTrevis;
            }else{
                object _obj=null;
                if(delegateFunctions.ContainsKey(10)){
                    _obj=delegateFunctions[10];
                }
                List<PDungeonTrevi> list=null;
                if(_obj!=null){
                    list=new List<PDungeonTrevi>();
                }
                int _index;
                foreach(PDungeonTrevi value in o.dungeonEventTrevis){
                    _index=dungeonEventTrevis.IndexOf(value);
                    if(_index>=0){
                        dungeonEventTrevis[_index].Replace2(value);
                    }else{
                        dungeonEventTrevis.Add(value);
                        if(list!=null){
                            list.Add(value);
                        }
                    }
                }
                if(_obj!=null){
                    ((OnInsertDungeonEventTrevis)_obj)(list);
                }
            }
        }
        if(o.isMark(11)){
            // Same merge, with id 11 used for the delegate lookup.
            if(collectionMarkets==null){
                collectionMarkets=o.collectionMarkets;
            }else{
                object _obj=null;
                if(delegateFunctions.ContainsKey(11)){
                    _obj=delegateFunctions[11];
                }
                List<PShop> list=null;
                if(_obj!=null){
                    list=new List<PShop>();
                }
                int _index;
                foreach(PShop value in o.collectionMarkets){
                    _index=collectionMarkets.IndexOf(value);
                    if(_index>=0){
                        collectionMarkets[_index].Replace2(value);
                    }else{
                        collectionMarkets.Add(value);
                        if(list!=null){
                            list.Add(value);
                        }
                    }
                }
                if(_obj!=null){
                    ((OnInsertCollectionMarkets)_obj)(list);
                }
            }
        }
    }

    /// <summary>
    /// Removes from each list field that o marks the entries equal to o's entries, found through
    /// List.IndexOf and so through Equals. Each element of o removes at most one match, the first
    /// one found. The dictionary fields 7, 8 and 9 are left alone, marks are not changed and no
    /// delegate is called. The list here must be non-null whenever o marks that field.
    /// </summary>
    public void Remove1(PPlayerShop o)
    {
        if(o==null){
            return;
        }
        if(o.isMark(1)){
            int _index;
            foreach(PDungeonTrevi value in o.dungeonTrevis){
                // Example: this holds [A, B, A] and o holds [A], which gives [B, A]. If o held [A,
                // A], both entries would be removed.
                _index=dungeonTrevis.IndexOf(value);
                if(_index>=0){
                    dungeonTrevis.RemoveAt(_index);
                }
            }
        }
        if(o.isMark(2)){
            int _index;
            foreach(PShop value in o.dungeonMarkets){
                _index=dungeonMarkets.IndexOf(value);
                if(_index>=0){
                    dungeonMarkets.RemoveAt(_index);
                }
            }
        }
        if(o.isMark(3)){
            int _index;
            foreach(PShop value in o.mysteryMarkets){
                _index=mysteryMarkets.IndexOf(value);
                if(_index>=0){
                    mysteryMarkets.RemoveAt(_index);
                }
            }
        }
        if(o.isMark(5)){
            int _index;
            foreach(PShop value in o.itemMarkets){
                _index=itemMarkets.IndexOf(value);
                if(_index>=0){
                    itemMarkets.RemoveAt(_index);
                }
            }
        }
        if(o.isMark(6)){
            int _index;
            foreach(PShop value in o.arenaMarkets){
                _index=arenaMarkets.IndexOf(value);
                if(_index>=0){
                    arenaMarkets.RemoveAt(_index);
                }
            }
        }
        if(o.isMark(10)){
            int _index;
            foreach(PDungeonTrevi value in o.dungeonEventTrevis){
                _index=dungeonEventTrevis.IndexOf(value);
                if(_index>=0){
                    dungeonEventTrevis.RemoveAt(_index);
                }
            }
        }
        if(o.isMark(11)){
            int _index;
            foreach(PShop value in o.collectionMarkets){
                _index=collectionMarkets.IndexOf(value);
                if(_index>=0){
                    collectionMarkets.RemoveAt(_index);
                }
            }
        }
    }

}
}
