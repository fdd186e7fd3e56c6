/*
 * Holds four optional integer fields and moves them to and from a GByteBuf, with presence tracked
 * by numbered marks. Each setter calls mark with its field number and each HasX method checks it,
 * so read, write, Replace1 and Replace2 act only on marked fields. read calls readStamps before it
 * tests any mark, then decodes marked fields in ascending number; write emits stamps and then the
 * same fields in the same order. Equality and hashing depend on id alone.
 */
using System.Collections.Generic;

using g.net;
using g.utils;

namespace com.tellaren.legend.net.protocol
{
public class PDungeonTrevi : GProtocolClass
{
	
	private int _id;
	public bool HasId() { return isMark(1); }
	/// <summary>
	/// Assigning through the setter marks field 1 even if the value is unchanged, so the field is
	/// then written and copied.
	/// </summary>
	public int id { get { return _id; } set { _id = value; mark(1); } }
	
	private int _bufId;
	public bool HasBufId() { return isMark(2); }
	public int bufId { get { return _bufId; } set { _bufId = value; mark(2); } }
	
	private short _bufVal;
	public bool HasBufVal() { return isMark(3); }
	public short bufVal { get { return _bufVal; } set { _bufVal = value; mark(3); } }
	
	private int _price;
	public bool HasPrice() { return isMark(4); }
	public int price { get { return _price; } set { _price = value; mark(4); } }
	
	public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();

	public PDungeonTrevi() {}

    public override void read(GByteBuf buf)
    {
    	readStamps(buf);
		
		if (isMark(1)){
			int t = 0;
			// The leading byte picks the width: 1 means one signed byte, 2 a short, and any other
			// value, including 0, a full int. For example, prefix 1 followed by byte 0xFF yields
			// -1 after the sbyte cast.
			byte ldc = buf.ReadByte();
			if (ldc == 1)
			{
				t = (sbyte)buf.ReadByte();
			}
			else if (ldc == 2)
			{
				t = buf.ReadShort();
			}
			else
			{
				t = buf.ReadInt();
			}
			
	        id = t;
		}
		
		if (isMark(2)){
			int t = 0;
			byte ldc = buf.ReadByte();
			if (ldc == 1)
			{
				t = (sbyte)buf.ReadByte();
			}
			else if (ldc == 2)
			{
				t = buf.ReadShort();
			}
			else
			{
				t = buf.ReadInt();
			}
			
	        bufId = t;
		}
		
		if (isMark(3)){
	        // Unlike the int fields, bufVal has no width prefix and is read as a plain short.
	        bufVal = buf.ReadShort();
		}
		
		if (isMark(4)){
			int t = 0;
			byte ldc = buf.ReadByte();
			if (ldc == 1)
			{
				t = (sbyte)buf.ReadByte();
			}
			else if (ldc == 2)
			{
				t = buf.ReadShort();
			}
			else
			{
				t = buf.ReadInt();
			}
			
	        price = t;
		}
		
    }

    public override void write(GByteBuf buf)
    {
    	writeStamps(buf);
        
        if (isMark(1))
        {
        	basicWrite(buf, id);
        }
        if (isMark(2))
        {
        	basicWrite(buf, bufId);
        }
        if (isMark(3))
        {
        	basicWrite(buf, bufVal);
        }
        if (isMark(4))
        {
        	basicWrite(buf, price);
        }
    }

    /// <summary>
    /// Highest field number passed to mark in this class.
    /// </summary>
    public override int maxFid()
    {
        return 4;
    }
    
    public override int cid()
    {
        return 25;
    }

    /// <summary>
    /// Copies by writing from into a fresh buffer and reading it back, so the fields transferred
    /// are those marked on from.
    /// </summary>
    public void copyfrom (PDungeonTrevi from)
    {
        GByteBuf buf = new GByteBuf();
        from.write(buf);
        read(buf);
    }

    /// <summary>
    /// Hashes id only, which keeps it consistent with Equals; for id 5 the result is 37*17+5 = 634.
    /// </summary>
    public override int GetHashCode () {
        int result = 17;
        result = 37*result + id;
        return result;
    }

    /// <summary>
    /// Instances with the same id are equal even if bufId, bufVal or price differ; null or any
    /// other type is unequal.
    /// </summary>
    public override bool Equals (object obj)
    {
        if (obj is PDungeonTrevi) {
            PDungeonTrevi o = (PDungeonTrevi)obj;
            
            if (this.id != o.id) {
                return false;
            }
             
            return true;
        }
        return false;
    }
	
    /// <summary>
    /// Copies each field marked on o, leaving this object's other fields alone; the setters also
    /// mark each copied field here. A null o does nothing.
    /// </summary>
    public void Replace1(PDungeonTrevi o)
    {
    	if(o != null)
    	{
    		if (o.isMark(1)){
    			id = o.id;
    		}
    		if (o.isMark(2)){
    			bufId = o.bufId;
    		}
    		if (o.isMark(3)){
    			bufVal = o.bufVal;
    		}
    		if (o.isMark(4)){
    			price = o.price;
    		}
    	}
	}
	
	//合并
	public void Replace2(PDungeonTrevi o)
	{
		// Acts exactly like Replace1 here, because every field is a plain value with nothing to
		// merge.
		if(o != null)
    	{
    		if (o.isMark(1)){
    			this.id = o.id;
    		}
    		if (o.isMark(2)){
    			this.bufId = o.bufId;
    		}
    		if (o.isMark(3)){
    			this.bufVal = o.bufVal;
    		}
    		if (o.isMark(4)){
    			this.price = o.price;
    		}
    	}
	}
	
	public void Remove1(PDungeonTrevi o)
	{
		if(o != null)
    	{
		}
	}
}
}
