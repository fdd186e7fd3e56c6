/*
 * Carries one mailed item as a protocol message whose fields are sent only when they have been
 * set. Each setter records its field number (1–7) with mark, and the Has methods, read, write and
 * both Replace methods all check those marks, so a field assigned even its default value still
 * travels. read loads the marks with readStamps, then decodes only the marked fields in
 * field-number order. write emits the marks and the same fields in the same order. copyfrom and
 * the Replace methods build on this to take over all fields, or only the marked ones, from another
 * instance.
 */
using System.Collections.Generic;
using g.utils;

namespace com.tellaren.legend.net.protocol
{
    // 邮寄的物资
    public class PMailWarehouse : g.net.GProtocolClass
    {
        /// <summary>
        /// Backing fields are meant to be changed through their properties; assigning one directly
        /// skips mark, so its value would be left out of write.
        /// </summary>
        private int _id;

        private sbyte _type;

        private int _targetId;

        private int _targetNum;

        /// <summary>
        /// On the wire this is length-prefixed: read takes a short count, then that many signed
        /// bytes.
        /// </summary>
        private sbyte[] _targetSecondary_id;

        private short _targetSpecificSecondaryAttributeValue;

        private bool _targetLocked;

        public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();

        
        /// <summary>
        /// Each Has method reports whether the matching setter marked its field, not whether the
        /// value is nonzero.
        /// </summary>
        public bool HasId()
        {
            return isMark(1);
        }
        
        public int id
        {
            get { return _id; }
            set { this._id = value; mark(1); }
        }   
        
        public bool HasType()
        {
            return isMark(2);
        }
        
        public sbyte type
        {
            get { return _type; }
            set { this._type = value; mark(2); }
        }   
        
        public bool HasTargetId()
        {
            return isMark(3);
        }
        
        // 物资ID
        public int targetId
        {
            get { return _targetId; }
            set { this._targetId = value; mark(3); }
        }   
        
        public bool HasTargetNum()
        {
            return isMark(4);
        }
        
        // 物资数量
        public int targetNum
        {
            get { return _targetNum; }
            set { this._targetNum = value; mark(4); }
        }   
        
        public bool HasTargetSecondary_id()
        {
            return isMark(5);
        }
        
        public sbyte[] targetSecondary_id
        {
            get { return _targetSecondary_id; }
            set { this._targetSecondary_id = value; mark(5); }
        }   
        
        public bool HasTargetSpecificSecondaryAttributeValue()
        {
            return isMark(6);
        }
        
        public short targetSpecificSecondaryAttributeValue
        {
            get { return _targetSpecificSecondaryAttributeValue; }
            set { this._targetSpecificSecondaryAttributeValue = value; mark(6); }
        }   
        
        public bool HasTargetLocked()
        {
            return isMark(7);
        }
        
        // 是否上锁
        public bool targetLocked
        {
            get { return _targetLocked; }
            set { this._targetLocked = value; mark(7); }
        }   
        
        /// <summary>
        /// After the marks, values follow back to back with no per-field tags, so these checks must
        /// stay in the same order as write.
        /// </summary>
        public override void read(GByteBuf buf)
        {
            readStamps(buf);
            
            if (isMark(1)) {
              int tmp_id=0;
              // A width byte picks the encoding: 1 means one signed byte, 2 a short, and any other
              // value a full int. For example, width 1 followed by byte 0xFF yields -1 after the
              // sbyte cast.
              byte t_tmp_id=buf.ReadByte();
              if(t_tmp_id==1){
                tmp_id=(sbyte)buf.ReadByte();
              }else if(t_tmp_id==2){
                tmp_id=buf.ReadShort();
              }else{
                tmp_id=buf.ReadInt();
              }
              // Assigned through the property, so the field is marked again after decoding.
              id=tmp_id;
            }
            if (isMark(2)) {
              type=(sbyte)buf.ReadByte();
            }
            if (isMark(3)) {
              int tmp_targetId=0;
              byte t_tmp_targetId=buf.ReadByte();
              if(t_tmp_targetId==1){
                tmp_targetId=(sbyte)buf.ReadByte();
              }else if(t_tmp_targetId==2){
                tmp_targetId=buf.ReadShort();
              }else{
                tmp_targetId=buf.ReadInt();
              }
              targetId=tmp_targetId;
            }
            if (isMark(4)) {
              int tmp_targetNum=0;
              byte t_tmp_targetNum=buf.ReadByte();
              if(t_tmp_targetNum==1){
                tmp_targetNum=(sbyte)buf.ReadByte();
              }else if(t_tmp_targetNum==2){
                tmp_targetNum=buf.ReadShort();
              }else{
                tmp_targetNum=buf.ReadInt();
              }
              targetNum=tmp_targetNum;
            }
            if (isMark(5)) {
              // The count is a short, so at most 32767 elements can be described.
              short tmp_targetSecondary_idLen = buf.ReadShort();
              targetSecondary_id = buf.ReadSBytes(tmp_targetSecondary_idLen);
            }
            if (isMark(6)) {
              targetSpecificSecondaryAttributeValue=buf.ReadShort();
            }
            if (isMark(7)) {
              targetLocked=buf.ReadBool();
            }
        }
        
        /// <summary>
        /// Mirrors read, so basicWrite must emit each int with its width byte and the array with a
        /// short length, or a written message will not read back.
        /// </summary>
        public override void write(GByteBuf buf)
        {
            writeStamps(buf);
            
            if(isMark(1)){
              basicWrite(buf,id);
            }
            if(isMark(2)){
              basicWrite(buf,type);
            }
            if(isMark(3)){
              basicWrite(buf,targetId);
            }
            if(isMark(4)){
              basicWrite(buf,targetNum);
            }
            if(isMark(5)){
              basicWrite(buf,targetSecondary_id);
            }
            if(isMark(6)){
              basicWrite(buf,targetSpecificSecondaryAttributeValue);
            }
            if(isMark(7)){
              basicWrite(buf,targetLocked);
            }
        }
        
        /// <summary>
        /// Highest field number passed to mark, one number per property.
        /// </summary>
        public override int maxFid()
        {
            return 7;
        }
        
        public override int cid()
        {
            return 15;
        }

        
        /// <summary>
        /// Round-trips through a temporary buffer, so this instance takes the values of every field
        /// that from marked. Fields that from did not mark are never assigned here, so their stored
        /// values stay as they were.
        /// </summary>
        public void copyfrom(PMailWarehouse from)
        {
            GByteBuf tmpBuf = new GByteBuf();
            from.write(tmpBuf);
            this.read(tmpBuf);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        
        /// <summary>
        /// Merges o into this instance: only fields marked on o are assigned, each through its
        /// setter, so it becomes marked here too. A null o changes nothing. The array is assigned
        /// by reference, so both objects then share it.
        /// </summary>
        public void Replace1(PMailWarehouse o)        
        {
            if(o != null){
              if(o.isMark(1))
              {
                  this.id=o.id;
              }
          
              if(o.isMark(2))
              {
                  this.type=o.type;
              }
          
              if(o.isMark(3))
              {
                  this.targetId=o.targetId;
              }
          
              if(o.isMark(4))
              {
                  this.targetNum=o.targetNum;
              }
          
              if(o.isMark(5))
              {
                  this.targetSecondary_id=o.targetSecondary_id;
              }
          
              if(o.isMark(6))
              {
                  this.targetSpecificSecondaryAttributeValue=o.targetSpecificSecondaryAttributeValue;
              }
          
              if(o.isMark(7))
              {
                  this.targetLocked=o.targetLocked;
              }
          
            }
        }

        /// <summary>
        /// Performs the same field-by-field merge as Replace1, with the same handling of null and
        /// of the shared array.
        /// </summary>
        public void Replace2(PMailWarehouse o)        
        {
            if(o != null){
              if(o.isMark(1))
              {
                  this.id=o.id;
              }
          
              if(o.isMark(2))
              {
                  this.type=o.type;
              }
          
              if(o.isMark(3))
              {
                  this.targetId=o.targetId;
              }
          
              if(o.isMark(4))
              {
                  this.targetNum=o.targetNum;
              }
          
              if(o.isMark(5))
              {
                  this.targetSecondary_id=o.targetSecondary_id;
              }
          
              if(o.isMark(6))
              {
                  this.targetSpecificSecondaryAttributeValue=o.targetSpecificSecondaryAttributeValue;
              }
          
              if(o.isMark(7))
              {
                  this.targetLocked=o.targetLocked;
              }
          
            }
        }

        public void Remove1(PMailWarehouse o)        
        {
            if(o != null){
          
            }
        }

    }
}
