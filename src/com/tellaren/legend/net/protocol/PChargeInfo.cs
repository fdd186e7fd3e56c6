/*
 * Wraps one marked list of PChargeHistory entries as field 1. The list is read as a short count
 * followed by entries that may each be null. Replace2 merges another record's entries into the
 * existing list by group equality and reports newly appended entries to a callback registered with
 * AddHistoryDelegate. Remove1 drops entries whose group matches.
 */
using g.net;
namespace com.tellaren.legend.net.protocol {
public class PChargeInfo : GProtocolClass{
	private System.Collections.Generic.List<PChargeHistory> _history;
	public System.Collections.Generic.Dictionary< int, object > delegateFunctions = new System.Collections.Generic.Dictionary< int, object >();
	public PChargeInfo() {
	}
	public delegate void OnInsertHistory(System.Collections.Generic.List<PChargeHistory> value);
	/// <summary>
	/// Stores the callback under key 1, the history field number, replacing any earlier one.
	/// </summary>
	public void AddHistoryDelegate(OnInsertHistory dfunc){
		if(!delegateFunctions.ContainsKey(1)){
			delegateFunctions.Add(1, dfunc);
		}else{
			delegateFunctions[1] = dfunc;
		}
	}
	public bool HasHistory(){ 
		return isMark(1); 
	}
	public System.Collections.Generic.List<PChargeHistory> history { 
		get { 
			return _history; 
		}
		set { 
			_history = value;
			mark(1);
		} 
	}
	override public void read(g.utils.GByteBuf buf) {
		readStamps(buf);
		if(isMark(1)) {
			short num3 = buf.ReadShort();
			this.history = new System.Collections.Generic.List<PChargeHistory>((int)num3);
			for(int i4 = 0; i4 < num3; i4++) {
				PChargeHistory obj6 = null;
				if(!isNullGProtocolClass(buf)) {
					obj6 = new PChargeHistory();
					obj6.read(buf);
				}
				history.Add(obj6);
			}
		}             
	}
	override public void write(g.utils.GByteBuf buf) {
		writeStamps(buf);
		if(isMark(1)) {
			basicWrite<PChargeHistory>( buf, this.history);
		}             
	}
	override public int maxFid(){
		return 1;
	}
	override public int cid(){
		return 38;
	}
	public void copyfrom(PChargeInfo from){
		g.utils.GByteBuf writeTo = new g.utils.GByteBuf();
		from.write(writeTo);
		this.read(writeTo);
	}
	/// <summary>
	/// Defers to GProtocolClass; this class does not override Equals.
	/// </summary>
	public override int GetHashCode() {
		return base.GetHashCode();
	}
	public void Replace1(PChargeInfo o){
		if(o == null) {return;}
		if(o.isMark(1)){
			this.history = o.history;
		}
	}
	public void Replace2(PChargeInfo o){
		if(o == null) {return;}
		if(o.isMark(1)){
			// Without a list here, o's list is taken by reference; otherwise entries are merged in
			// place. For example, with [{group 1, num 5}] here and [{1, 9}, {2, 3}] in o, the
			// first entry's num becomes 9, {2, 3} is appended, and the callback, if registered,
			// receives [{2, 3}].
			if(this.history == null) {
				this.history = o.history;
			}else{
				System.Object calltmp7 = null;
				if(delegateFunctions.ContainsKey(1)){
					calltmp7 = delegateFunctions[1];
				}
				System.Collections.Generic.List<PChargeHistory> list8 = null;
				if(calltmp7 != null){
					list8 = new System.Collections.Generic.List<PChargeHistory >();
				}
				foreach(var v in o.history) {
					int i = this.history.IndexOf(v);
					if(i >= 0) {
						this.history[i].Replace2(v);
					}else{
						this.history.Add(v);
						if(list8 != null){
							list8.Add(v); 
						}
					}
				}
				if(calltmp7 != null){
					((OnInsertHistory)calltmp7)(list8);
				}
			}
		}
	}
	public void Remove1(PChargeInfo o){
		if(o == null){ return; }
		if(o.isMark(1)){
			// For each entry of o, only the first entry here with the same group is removed.
			foreach(var v in o.history) {
				int i = this.history.IndexOf(v);
				if(i >= 0) {
					this.history.RemoveAt(i);
				}
			}
		}
	}
}
}
