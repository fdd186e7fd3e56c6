/*
 * Wraps a single int result code as a one-field protocol message, with HasResult telling whether
 * that field is marked.
 */
using System.Collections.Generic;
using g.utils;

namespace com.tellaren.legend.net.protocol{
public class deprecated_PBaseResult : g.net.GProtocolClass{

	private int _result;


	public System.Collections.Generic.Dictionary<int, object> delegateFunctions = new System.Collections.Generic.Dictionary<int, object>();


	public deprecated_PBaseResult (){
		
	}


	/// <summary>
	/// True once the setter or read has marked field 1. The int itself is 0 when unmarked, so check
	/// this before reading result.
	/// </summary>
	public bool HasResult(){
		return this.isMark (1);
	}


	/// <summary>
	/// 描述:操作结果代码
	/// </summary>
	public int result{
		get{
			return this._result;
		}
		set{
			this._result = value;
			this.mark (1);
		}
	}


	override public void read(GByteBuf buf){
		this.readStamps (buf);
		if (this.isMark (1)) {
			int resultVal = 0;
			// Tag 1 means a signed byte, 2 a short, anything else an int. Tag 2 followed by -5 as
			// a short gives result -5.
			byte _typeOf_resultVal = buf.ReadByte ();
			if(_typeOf_resultVal == 1){
				resultVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_resultVal == 2){
				resultVal = buf.ReadShort ();
			}else{
				resultVal = buf.ReadInt ();
			}
			this.result = resultVal;
		}
	}


	override public void write(GByteBuf buf){
		this.writeStamps (buf);
		if (this.isMark (1)) {
			this.basicWrite (buf, this.result);
		}
	}


	override public int maxFid(){
		return 1;
	}


	override public int cid(){
		return 2;
	}


	public void copyfrom(deprecated_PBaseResult from){
		GByteBuf buf = new GByteBuf();
		from.write (buf);
		this.read (buf);
	}


	public override int GetHashCode ()
	{
		return base.GetHashCode ();
	}


	public void Replace1(deprecated_PBaseResult o){
		// Copies result only when o has it marked. Replace1 and Replace2 are identical here.
		if (o != null && o.isMark(1)) {
				this.result = o.result;
		}
	}


	public void Replace2(deprecated_PBaseResult o){
		if (o != null && o.isMark(1)) {
				this.result = o.result;
		}
	}


	public void Remove1(deprecated_PBaseResult o){
		if (o != null) {
		}
	}


} // end class
} // end namespace
