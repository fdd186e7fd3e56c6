/*
 * Setting either time marks its field number; write sends the stamps and then only the marked
 * fields, and read fills just the fields the incoming stamps mark, each decoded from a width byte.
 */
using System.Collections.Generic;
using g.utils;

namespace com.tellaren.legend.net.protocol{
/// <summary>
/// Ping data, cid 4: the client and the server time in milliseconds, each a width-tagged long.
/// </summary>
public class deprecated_PPing : g.net.GProtocolClass{

	private long _clientTime;
	private long _serverTime;


	public deprecated_PPing (){
		
	}


	public long clientTime{
		get{
			return this._clientTime;
		}
		set{
			this._clientTime = value;
			// read also goes through these setters, so a decoded ping stays marked and writes back
			// the same fields.
			this.mark (1);
		}
	}


	public long serverTime{
		get{
			return this._serverTime;
		}
		set{
			this._serverTime = value;
			this.mark (2);
		}
	}


	override public void read(GByteBuf buf){
		this.readStamps (buf);
		if (this.isMark (1)) {
			this.clientTime = readLong (buf);
		}
		if (this.isMark (2)) {
			this.serverTime = readLong (buf);
		}
	}


	private static long readLong(GByteBuf buf){
		byte type = buf.ReadByte ();
		if(type == 1){
			// The cast keeps the sign, so a byte 0xFF gives -1.
			return (sbyte)buf.ReadByte ();
		}else if(type == 2){
			return buf.ReadShort ();
		}else if(type == 3){
			return buf.ReadInt ();
		}
		// Any width byte besides 1, 2 or 3 means a full long.
		return buf.ReadLong ();
	}


	override public void write(GByteBuf buf){
		this.writeStamps (buf);
		if (this.isMark (1)) {
			this.basicWrite (buf, this.clientTime);
		}
		if (this.isMark (2)) {
			this.basicWrite (buf, this.serverTime);
		}
	}


	override public int maxFid(){
		return 2;
	}


	override public int cid(){
		return 4;
	}


} // end class
} // end namespace
