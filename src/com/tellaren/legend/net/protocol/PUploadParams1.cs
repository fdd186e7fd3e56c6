/*
 * Bundles upload parameters: a name, eight Int32 values and two signed-byte arrays, each with its
 * own field mark from 1 to 11. Every setter marks its field, and each Has method reports that
 * mark. read and write walk the marked fields in ascending id order after the stamps, so the two
 * must stay in step. copyfrom round-trips through a buffer, while Replace1 and Replace2 assign
 * marked fields directly. cid returns 7.
 */
using System;
using System.Collections.Generic;
using g.utils;
namespace com.tellaren.legend.net.protocol{
	public class PUploadParams1:g.net.GProtocolClass{
		private string _name;
		private Int32 _start;
		private Int32 _end;
		private Int32 _targetId;
		private Int32 _type;
		private sbyte[] _targetIdBytes;
		private Int32 _templateId;
		private Int32 _position;
		private sbyte[] _data;
		private Int32 _num;
		private Int32 _ver;
		
		public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
		
		public PUploadParams1 () {
		}
		
		public bool HasName(){
			return isMark(1);
		}
				
		public string name {
			get{ return this._name; }
			set {
				this._name = value;
				mark(1);
			}
		}
        
		public bool HasStart(){
			return isMark(2);
		}
				
		public Int32 start {
			get{ return this._start; }
			set {
				this._start = value;
				mark(2);
			}
		}
        
		public bool HasEnd(){
			return isMark(3);
		}
				
		public Int32 end {
			get{ return this._end; }
			set {
				this._end = value;
				mark(3);
			}
		}
        
		public bool HasTargetId(){
			return isMark(4);
		}
				
		public Int32 targetId {
			get{ return this._targetId; }
			set {
				this._targetId = value;
				mark(4);
			}
		}
        
		public bool HasType(){
			return isMark(5);
		}
				
		public Int32 type {
			get{ return this._type; }
			set {
				this._type = value;
				mark(5);
			}
		}
        
		public bool HasTargetIdBytes(){
			return isMark(6);
		}
				
		public sbyte[] targetIdBytes {
			get{ return this._targetIdBytes; }
			set {
				this._targetIdBytes = value;
				mark(6);
			}
		}
        
		public bool HasTemplateId(){
			return isMark(7);
		}
				
		public Int32 templateId {
			get{ return this._templateId; }
			set {
				this._templateId = value;
				mark(7);
			}
		}
        
		public bool HasPosition(){
			return isMark(8);
		}
				
		public Int32 position {
			get{ return this._position; }
			set {
				this._position = value;
				mark(8);
			}
		}
        
		public bool HasData(){
			return isMark(9);
		}
				
		public sbyte[] data {
			get{ return this._data; }
			set {
				this._data = value;
				mark(9);
			}
		}
        
		public bool HasNum(){
			return isMark(10);
		}
				
		public Int32 num {
			get{ return this._num; }
			set {
				this._num = value;
				mark(10);
			}
		}
        
		public bool HasVer(){
			return isMark(11);
		}
				
		public Int32 ver {
			get{ return this._ver; }
			set {
				this._ver = value;
				mark(11);
			}
		}
        
		/// <summary>
		/// Field 1 is a string, fields 6 and 9 are byte arrays with a 16-bit length prefix, and all
		/// others are tagged integers. The byte position of any field therefore depends on which
		/// earlier fields are marked.
		/// </summary>
		override public void read(GByteBuf buf) {
			readStamps (buf);
			if(isMark(1)){
				name = buf.ReadString();
			}
			if(isMark(2)){
				Int32 _len = 0;
				// Tag 1 reads one byte and sign-extends it, tag 2 reads a short, and any other tag
				// reads a four-byte int. For example, tag 1 with byte 130 sets start to -126.
				byte _ptyp = buf.ReadByte();
				if(_ptyp==1){
					_len = (sbyte)buf.ReadByte();
				}else if(_ptyp==2){
					_len = buf.ReadShort();
				}else{
					_len = buf.ReadInt();
				}
				start = _len;
			}
			if(isMark(3)){
				Int32 _len1 = 0;
				byte _ptyp2 = buf.ReadByte();
				if(_ptyp2==1){
					_len1 = (sbyte)buf.ReadByte();
				}else if(_ptyp2==2){
					_len1 = buf.ReadShort();
				}else{
					_len1 = buf.ReadInt();
				}
				end = _len1;
			}
			if(isMark(4)){
				Int32 _len2 = 0;
				byte _ptyp3 = buf.ReadByte();
				if(_ptyp3==1){
					_len2 = (sbyte)buf.ReadByte();
				}else if(_ptyp3==2){
					_len2 = buf.ReadShort();
				}else{
					_len2 = buf.ReadInt();
				}
				targetId = _len2;
			}
			if(isMark(5)){
				Int32 _len3 = 0;
				byte _ptyp4 = buf.ReadByte();
				if(_ptyp4==1){
					_len3 = (sbyte)buf.ReadByte();
				}else if(_ptyp4==2){
					_len3 = buf.ReadShort();
				}else{
					_len3 = buf.ReadInt();
				}
				type = _len3;
			}
			if(isMark(6)){
				// targetIdBytes is a raw byte array, separate from the integer targetId in field
				// 4, and a 16-bit length comes before it.
				Int16 _len4 = buf.ReadShort();
				targetIdBytes = buf.ReadSBytes(_len4);
			}
			if(isMark(7)){
				Int32 _len5 = 0;
				byte _ptyp5 = buf.ReadByte();
				if(_ptyp5==1){
					_len5 = (sbyte)buf.ReadByte();
				}else if(_ptyp5==2){
					_len5 = buf.ReadShort();
				}else{
					_len5 = buf.ReadInt();
				}
				templateId = _len5;
			}
			if(isMark(8)){
				Int32 _len6 = 0;
				byte _ptyp6 = buf.ReadByte();
				if(_ptyp6==1){
					_len6 = (sbyte)buf.ReadByte();
				}else if(_ptyp6==2){
					_len6 = buf.ReadShort();
				}else{
					_len6 = buf.ReadInt();
				}
				position = _len6;
			}
			if(isMark(9)){
				// data uses the same 16-bit length prefix, so its length must fit in a short, at
				// most 32767 bytes.
				Int16 _len7 = buf.ReadShort();
				data = buf.ReadSBytes(_len7);
			}
			if(isMark(10)){
				Int32 _len8 = 0;
				byte _ptyp7 = buf.ReadByte();
				if(_ptyp7==1){
					_len8 = (sbyte)buf.ReadByte();
				}else if(_ptyp7==2){
					_len8 = buf.ReadShort();
				}else{
					_len8 = buf.ReadInt();
				}
				num = _len8;
			}
			if(isMark(11)){
				Int32 _len9 = 0;
				byte _ptyp8 = buf.ReadByte();
				if(_ptyp8==1){
					_len9 = (sbyte)buf.ReadByte();
				}else if(_ptyp8==2){
					_len9 = buf.ReadShort();
				}else{
					_len9 = buf.ReadInt();
				}
				ver = _len9;
			}
			
		}
		
		/// <summary>
		/// Emits the stamps, then each marked field in the order read consumes them. Assigning null
		/// to name, targetIdBytes or data still marks the field, so write then passes null to
		/// basicWrite.
		/// </summary>
		override public void write(GByteBuf buf) {
			writeStamps(buf);
			if(isMark(1)){
				basicWrite(buf,name);
			}
			if(isMark(2)){
				basicWrite(buf,start);
			}
			if(isMark(3)){
				basicWrite(buf,end);
			}
			if(isMark(4)){
				basicWrite(buf,targetId);
			}
			if(isMark(5)){
				basicWrite(buf,type);
			}
			if(isMark(6)){
				basicWrite(buf,targetIdBytes);
			}
			if(isMark(7)){
				basicWrite(buf,templateId);
			}
			if(isMark(8)){
				basicWrite(buf,position);
			}
			if(isMark(9)){
				basicWrite(buf,data);
			}
			if(isMark(10)){
				basicWrite(buf,num);
			}
			if(isMark(11)){
				basicWrite(buf,ver);
			}
			
		}
		
		
		/// <summary>
		/// Ids have no gaps, so the highest id equals the eleven fields.
		/// </summary>
		override public int maxFid()
		{
			return 11;
		}
		
		override public int cid()
		{
			return 7;
		}
		
		/// <summary>
		/// Serializes from into a fresh buffer and decodes it here. Fields that from does not emit
		/// keep their current values.
		/// </summary>
		public void copyfrom(PUploadParams1 from){
			GByteBuf buf = new GByteBuf ();
			from.write (buf);
			read (buf);
		}
		
		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
		
		
		
		/// <summary>
		/// Assigns each field marked on o through its setter, marking it here as well. The two
		/// array fields are assigned by reference, so later changes to the elements of o's arrays
		/// also show up in this object. A null o is ignored.
		/// </summary>
		public void Replace1(PUploadParams1 o){
			if(o!=null){
					if(o.isMark(1)){
						this.name = o.name;
					}
					if(o.isMark(2)){
						this.start = o.start;
					}
					if(o.isMark(3)){
						this.end = o.end;
					}
					if(o.isMark(4)){
						this.targetId = o.targetId;
					}
					if(o.isMark(5)){
						this.type = o.type;
					}
					if(o.isMark(6)){
						this.targetIdBytes = o.targetIdBytes;
					}
					if(o.isMark(7)){
						this.templateId = o.templateId;
					}
					if(o.isMark(8)){
						this.position = o.position;
					}
					if(o.isMark(9)){
						this.data = o.data;
					}
					if(o.isMark(10)){
						this.num = o.num;
					}
					if(o.isMark(11)){
						this.ver = o.ver;
					}
			}
		}
		
		/// <summary>
		/// Performs the same field-by-field merge as Replace1.
		/// </summary>
		public void Replace2(PUploadParams1 o){
			if(o!=null){
					if(o.isMark(1)){
						this.name = o.name;
					}
					if(o.isMark(2)){
						this.start = o.start;
					}
					if(o.isMark(3)){
						this.end = o.end;
					}
					if(o.isMark(4)){
						this.targetId = o.targetId;
					}
					if(o.isMark(5)){
						this.type = o.type;
					}
					if(o.isMark(6)){
						this.targetIdBytes = o.targetIdBytes;
					}
					if(o.isMark(7)){
						this.templateId = o.templateId;
					}
					if(o.isMark(8)){
						this.position = o.position;
					}
					if(o.isMark(9)){
						this.data = o.data;
					}
					if(o.isMark(10)){
						this.num = o.num;
					}
					if(o.isMark(11)){
						this.ver = o.ver;
					}
			}
		}
		
		public void Remove1(PUploadParams1 o){
			if(o!=null){
			}
		}
	}
}
