/*
 * Carries a battle record made of an id string and a signed-byte payload, tracked as fields 1 and
 * 2. Each setter stores its value and calls mark. read and write then handle only the marked
 * fields, after the stamps. cid returns 5, the id that GProtocolFactory.newInstance maps to this
 * class.
 */
using System;
using g.utils;
namespace com.battle.check{
	public class FBattle:g.net.GProtocolClass{
		private string _id;
		private sbyte[] _data;
		
		
		public FBattle () {
		}
		
		public string id {
			get{ return this._id; }
			set {
				this._id = value;
				mark(1);
			}
		}
        public sbyte[] data {
			get{ return this._data; }
			set {
				this._data = value;
				mark(2);
			}
		}
        
		override public void read(GByteBuf buf) {
			readStamps (buf);
			if(isMark(1)){
				id = buf.ReadString();
			}
			if(isMark(2)){
				// The payload comes after a 16-bit length, which is passed straight to ReadSBytes.
				Int16 _len = buf.ReadShort();
				data = buf.ReadSBytes(_len);
			}
			
		}
		
		override public void write(GByteBuf buf) {
			writeStamps(buf);
			if(isMark(1)){
				basicWrite(buf,id);
			}
			if(isMark(2)){
				basicWrite(buf,data);
			}
			
		}
		
		
		override public int maxFid()
		{
			return 2;
		}
		
		override public int cid()
		{
			return 5;
		}
		
		/// <summary>
		/// Writes from into a new buffer and reads that buffer back, so only the fields that from's
		/// write emits reach this object.
		/// </summary>
		public void copyfrom(FBattle from){
			GByteBuf buf = new GByteBuf ();
			from.write (buf);
			read (buf);
		}
		
		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
		
		
		
		public void Replace1(FBattle o){
			if(o!=null){
					if(o.isMark(1)){
						this.id = o.id;
					}
					if(o.isMark(2)){
						this.data = o.data;
					}
			}
		}
		
		public void Replace2(FBattle o){
			if(o!=null){
					if(o.isMark(1)){
						this.id = o.id;
					}
					if(o.isMark(2)){
						this.data = o.data;
					}
			}
		}
		
		public void Remove1(FBattle o){
			if(o!=null){
			}
		}
	}
}
