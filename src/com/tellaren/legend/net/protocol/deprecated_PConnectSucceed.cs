/*
 * Carries a connection reply with four optional fields, numbered 1 to 4: a public key string, the
 * last upload serial, a reconnect flag and a millisecond offset. Each setter marks its field and
 * each HasX method reports that mark, so a caller can tell an absent field from a zero or false
 * one. read and write follow the marked-field framing of the other messages. Strings go through
 * ReadString, ints carry a width tag and the flag is a bool.
 */
using System.Collections.Generic;
using g.utils;

namespace com.tellaren.legend.net.protocol{
public class deprecated_PConnectSucceed : g.net.GProtocolClass{

	private string _publicKey;
	private int _lastUploadSerial;
	private bool _reconnected;
	private int _offsetMillisecond;


	public System.Collections.Generic.Dictionary<int, object> delegateFunctions = new System.Collections.Generic.Dictionary<int, object>();


	public deprecated_PConnectSucceed (){
		
	}


	/// <summary>
	/// Reports whether field 1 has been set or read. Otherwise publicKey stays null by default.
	/// </summary>
	public bool HasPublicKey(){
		return this.isMark (1);
	}


	/// <summary>
	/// 表示服务器生成的公钥
	/// </summary>
	public string publicKey{
		get{
			return this._publicKey;
		}
		set{
			this._publicKey = value;
			this.mark (1);
		}
	}


	public bool HasLastUploadSerial(){
		return this.isMark (2);
	}


	/// <summary>
	/// 描述:服务器成功接收上传的id
	/// </summary>
	public int lastUploadSerial{
		get{
			return this._lastUploadSerial;
		}
		set{
			this._lastUploadSerial = value;
			this.mark (2);
		}
	}


	public bool HasReconnected(){
		return this.isMark (3);
	}


	/// <summary>
	/// 描述:是否是重连接的第一个协议
	/// </summary>
	public bool reconnected{
		get{
			return this._reconnected;
		}
		set{
			this._reconnected = value;
			this.mark (3);
		}
	}


	/// <summary>
	/// A false result means the offset was not sent, which is different from an offset of 0.
	/// </summary>
	public bool HasOffsetMillisecond(){
		return this.isMark (4);
	}


	/// <summary>
	/// 描述:时间偏移毫秒
	/// </summary>
	public int offsetMillisecond{
		get{
			return this._offsetMillisecond;
		}
		set{
			this._offsetMillisecond = value;
			this.mark (4);
		}
	}


	override public void read(GByteBuf buf){
		// The fields are decoded in the order 1 to 4, the same order write uses. A field whose
		// mark is absent takes no bytes from the buffer.
		this.readStamps (buf);
		if (this.isMark (1)) {
			this.publicKey = buf.ReadString ();
		}
		if (this.isMark (2)) {
			int lastUploadSerialVal = 0;
			// lastUploadSerial uses the width tag: with tag 1 and byte 0x7F it is 127.
			byte _typeOf_lastUploadSerialVal = buf.ReadByte ();
			if(_typeOf_lastUploadSerialVal == 1){
				lastUploadSerialVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_lastUploadSerialVal == 2){
				lastUploadSerialVal = buf.ReadShort ();
			}else{
				lastUploadSerialVal = buf.ReadInt ();
			}
			this.lastUploadSerial = lastUploadSerialVal;
		}
		if (this.isMark (3)) {
			this.reconnected = buf.ReadBool ();
		}
		if (this.isMark (4)) {
			int offsetMillisecondVal = 0;
			// The offset is signed, so tag 1 with byte 0xF6 gives -10 through the sbyte cast.
			byte _typeOf_offsetMillisecondVal = buf.ReadByte ();
			if(_typeOf_offsetMillisecondVal == 1){
				offsetMillisecondVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_offsetMillisecondVal == 2){
				offsetMillisecondVal = buf.ReadShort ();
			}else{
				offsetMillisecondVal = buf.ReadInt ();
			}
			this.offsetMillisecond = offsetMillisecondVal;
		}
	}


	override public void write(GByteBuf buf){
		this.writeStamps (buf);
		if (this.isMark (1)) {
			this.basicWrite (buf, this.publicKey);
		}
		if (this.isMark (2)) {
			this.basicWrite (buf, this.lastUploadSerial);
		}
		if (this.isMark (3)) {
			this.basicWrite (buf, this.reconnected);
		}
		if (this.isMark (4)) {
			this.basicWrite (buf, this.offsetMillisecond);
		}
	}


	override public int maxFid(){
		return 4;
	}


	override public int cid(){
		return 1;
	}


	/// <summary>
	/// Copies through a fresh buffer, so only the fields marked in from are assigned here.
	/// </summary>
	public void copyfrom(deprecated_PConnectSucceed from){
		GByteBuf buf = new GByteBuf();
		from.write (buf);
		this.read (buf);
	}


	public override int GetHashCode ()
	{
		return base.GetHashCode ();
	}


	public void Replace1(deprecated_PConnectSucceed o){
		if (o != null) {
			if (o.isMark (1)) {
				this.publicKey = o.publicKey;
			}
			if (o.isMark (2)) {
				this.lastUploadSerial = o.lastUploadSerial;
			}
			if (o.isMark (3)) {
				this.reconnected = o.reconnected;
			}
			if (o.isMark (4)) {
				this.offsetMillisecond = o.offsetMillisecond;
			}
		}
	}


	/// <summary>
	/// Replace2 matches Replace1 here, as every field is a scalar or a string.
	/// </summary>
	public void Replace2(deprecated_PConnectSucceed o){
		if (o != null) {
			if (o.isMark (1)) {
				this.publicKey = o.publicKey;
			}
			if (o.isMark (2)) {
				this.lastUploadSerial = o.lastUploadSerial;
			}
			if (o.isMark (3)) {
				this.reconnected = o.reconnected;
			}
			if (o.isMark (4)) {
				this.offsetMillisecond = o.offsetMillisecond;
			}
		}
	}


	public void Remove1(deprecated_PConnectSucceed o){
		if (o != null) {
		}
	}


} // end class
} // end namespace
