/*
 * Defines three row classes and a set of static Load overloads that fill GTXT-derived row objects
 * from text table data. Each overload builds a ReadRowExecuter around a lambda, then hands path,
 * storage, the gtxt argument and that executer to ReadTXT. The lambda casts the row it receives to
 * its concrete type and copies cells from the data array into properties by fixed column index. A
 * numeric cell that is null, empty or only whitespace is replaced with "0" before parsing, so a
 * blank cell yields zero rather than an exception, while text cells are assigned unchanged. The
 * compiler picks the overload from the static type of the third argument.
 */
using System;
using System.Globalization;

namespace g.txt
{
    public abstract partial class TXTFactory: GTXTStorage
    {
        /// <summary>
        /// Holds one row's values as settable properties with no parsing logic of its own; id is a
        /// short (-32768..32767) and type an sbyte (-128..127), so any code that fills them must
        /// keep values inside those ranges.
        /// </summary>
        public class TXTiap : GTXT
        {
            public short id { set;get;}
            public string iap_id_ios{ set;get;}
            public string iap_id_android{ set;get;}
            public string iapname{ set;get;}
            public string iapdesc{ set;get;}
            public int gem_pay { set;get;}
            public int gem { set;get;}
            public int money { set;get;}
            public sbyte type { set;get;}
            public string icon{ set;get;}
        }
        /// <summary>
        /// Declares no members and is not partial, so an instance carries only what it inherits
        /// from GTXT.
        /// </summary>
        public class TXTiap_bk : GTXT
        {
        }
        public partial class TXTgold_finger : GTXT
        {
            /// <summary>
            /// TXTgold_finger is declared partial, so other declarations of the class can add
            /// members beyond these four int properties.
            /// </summary>
            public int id { set;get;}
            public int gem { set;get;}
            public int gold { set;get;}
            public int extra_gold { set;get;}
        }
        /// <summary>
        /// Loads a TXTskill table whose lambda reads 35 cells, data[0] through data[34], so a row
        /// array with fewer cells throws IndexOutOfRangeException at the first missing index.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTskill gtxt)
        {
            // The executer's lambda takes the row object, the field names and the cell array, and
            // matches every property by its position in data rather than by fieldsName, so moving
            // a column in the file shifts values into the wrong properties.
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                // The explicit cast throws InvalidCastException for any row that is not a
                // TXTskill, so this lambda only works on TXTskill instances.
                TXTskill t = (TXTskill)row;
                // str is a scratch variable reused for every numeric cell in the row; text
                // properties such as name are assigned straight from data without passing through
                // it.
                string 
                str=data[0];
                // Null, empty or whitespace-only cells become "0", so a cell of "  " gives id 0;
                // otherwise the untrimmed cell is parsed, and int.Parse accepts leading and
                // trailing whitespace, so " 12 " gives 12.
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // Text such as "1.5" or "abc" makes int.Parse throw FormatException out of the
                // lambda; the integer parses pass no culture, so they use the current culture's
                // number format, unlike the float parses in later loaders, which pass the
                // invariant culture.
                t.id = int.Parse(str);
                str=data[1];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.lv = int.Parse(str);
                // Text cells get no default, so an empty cell stays an empty string and a null
                // cell leaves name null.
                t.name = (data[2]);
                t.description = (data[3]);
                t.description2 = (data[4]);
                str=data[5];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // icon is a short, so "40000" throws OverflowException here even though the same
                // text would parse into the int columns around it.
                t.icon = short.Parse(str);
                str=data[6];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.mp = int.Parse(str);
                str=data[7];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.type = int.Parse(str);
                str=data[8];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.ai_tag = int.Parse(str);
                // range, and per at data[13], are kept as raw strings and are not parsed here.
                t.range = (data[9]);
                str=data[10];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.attrribute = int.Parse(str);
                str=data[11];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.damage = int.Parse(str);
                str=data[12];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.skill_max = int.Parse(str);
                t.per = (data[13]);
                str=data[14];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.accuracy_1 = int.Parse(str);
                str=data[15];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.critical = int.Parse(str);
                str=data[16];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.times_1 = int.Parse(str);
                str=data[17];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.move = int.Parse(str);
                str=data[18];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.display_1 = int.Parse(str);
                str=data[19];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.health = int.Parse(str);
                str=data[20];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.health_factor = int.Parse(str);
                str=data[21];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_1 = int.Parse(str);
                str=data[22];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_1_target = int.Parse(str);
                str=data[23];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_1_condition = int.Parse(str);
                str=data[24];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_1_turns = int.Parse(str);
                str=data[25];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_2 = int.Parse(str);
                str=data[26];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_2_target = int.Parse(str);
                str=data[27];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_2_condition = int.Parse(str);
                str=data[28];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_2_turns = int.Parse(str);
                str=data[29];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_3 = int.Parse(str);
                str=data[30];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_3_target = int.Parse(str);
                str=data[31];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_3_condition = int.Parse(str);
                str=data[32];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.buff_3_turns = int.Parse(str);
                str=data[33];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // tag_attack and tag_health are sbyte, so "127" gives 127 but "128" throws
                // OverflowException.
                t.tag_attack = sbyte.Parse(str);
                str=data[34];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.tag_health = sbyte.Parse(str);
                
            });
            // None of the parsing above runs when the executer is constructed; it runs only when
            // ReadTXT invokes the lambda with a row and its cells.
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a TXTskill_camera table of 15 cells, data[0] to data[14], mixing int columns with
        /// float columns for delay, x, y, z and shock.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTskill_camera gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTskill_camera t = (TXTskill_camera)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.skill_id = int.Parse(str);
                str=data[1];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.seq = int.Parse(str);
                str=data[2];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.camera_id = int.Parse(str);
                // camera_id_e is text while camera_id one cell earlier is an int, so only data[2]
                // of the pair must hold digits.
                t.camera_id_e = (data[3]);
                str=data[4];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // float.Parse here uses the invariant culture, so a cell such as "0.5" reads the
                // same on every device. Empty cells still become 0.
                t.delay = float.Parse(str, CultureInfo.InvariantCulture);
                str=data[5];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.position = int.Parse(str);
                str=data[6];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.focus = int.Parse(str);
                str=data[7];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // x, y and z use the same invariant-culture float parse as delay, so a cell "-2.5"
                // yields -2.5f regardless of the device's culture settings.
                t.x = float.Parse(str, CultureInfo.InvariantCulture);
                str=data[8];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.y = float.Parse(str, CultureInfo.InvariantCulture);
                str=data[9];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.z = float.Parse(str, CultureInfo.InvariantCulture);
                str=data[10];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.caster = int.Parse(str);
                str=data[11];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.receiver = int.Parse(str);
                str=data[12];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.speedline = int.Parse(str);
                str=data[13];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // shock parses as a float, and a blank cell gives 0f, the same default the integer
                // columns get.
                t.shock = float.Parse(str, CultureInfo.InvariantCulture);
                str=data[14];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.background = int.Parse(str);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a TXTskill_list table of 9 cells in which only e_delay, s_delay and hitted are
        /// parsed; id, effect, effect_rec, sound, bip and effect_mode are strings.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTskill_list gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTskill_list t = (TXTskill_list)row;
                // id is text taken unchanged, so unlike the numeric ids in other loaders a blank
                // cell does not become "0".
                t.id = (data[0]);
                t.effect = (data[1]);
                t.effect_rec = (data[2]);
                // str is declared at data[3], the first numeric cell, because the three text cells
                // before it need no default.
                string 
                str=data[3];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.e_delay = float.Parse(str, CultureInfo.InvariantCulture);
                t.sound = (data[4]);
                str=data[5];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.s_delay = float.Parse(str, CultureInfo.InvariantCulture);
                str=data[6];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.hitted = int.Parse(str);
                t.bip = (data[7]);
                t.effect_mode = (data[8]);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a two-column table in which skill_level is an sbyte (-128..127) and point a short
        /// (-32768..32767); for example the cells "5" and "300" set skill_level 5 and point 300.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTskill_lvup gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTskill_lvup t = (TXTskill_lvup)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.skill_level = sbyte.Parse(str);
                str=data[1];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.point = short.Parse(str);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a TXTskilleffect table of 28 cells in which only character_id, skill_id, onfire3
        /// and onhit4 are parsed; every other cell stays a string, including ones such as times and
        /// audiotime.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTskilleffect gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTskilleffect t = (TXTskilleffect)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.character_id = int.Parse(str);
                str=data[1];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.skill_id = int.Parse(str);
                t.desc = (data[2]);
                t.animation_id = (data[3]);
                t.self_effect_1 = (data[4]);
                t.bone_1 = (data[5]);
                t.self_effect_2 = (data[6]);
                t.bone_2 = (data[7]);
                t.self_effect_3 = (data[8]);
                t.bone_3 = (data[9]);
                t.attack_effect = (data[10]);
                t.fire_effect = (data[11]);
                t.target_effect = (data[12]);
                t.flying_res_1 = (data[13]);
                t.flying_res_2 = (data[14]);
                t.multi_attack = (data[15]);
                t.multi_damage = (data[16]);
                t.times = (data[17]);
                t.blink = (data[18]);
                str=data[19];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // onfire3 is parsed as a float while onhit3 in the next cell stays a string, and
                // the pattern flips for onfire4 and onhit4, so the float columns are data[19] and
                // data[22].
                t.onfire3 = float.Parse(str, CultureInfo.InvariantCulture);
                t.onhit3 = (data[20]);
                t.onfire4 = (data[21]);
                str=data[22];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.onhit4 = float.Parse(str, CultureInfo.InvariantCulture);
                t.shake = (data[23]);
                t.path = (data[24]);
                t.audio = (data[25]);
                t.audiotime = (data[26]);
                t.audiotarget = (data[27]);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// The lambda casts each row to TXTspeedline and sets no properties from data, so its only
        /// per-row effect is the cast, which throws InvalidCastException for a row of another type.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTspeedline gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTspeedline t = (TXTspeedline)row;
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a TXTstage table of 17 cells: id, name, then chapter_1 to chapter_15 from data[2]
        /// to data[16], each an int that becomes 0 when its cell is blank.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTstage gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTstage t = (TXTstage)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.id = int.Parse(str);
                t.name = (data[1]);
                str=data[2];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_1 = int.Parse(str);
                str=data[3];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_2 = int.Parse(str);
                str=data[4];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_3 = int.Parse(str);
                str=data[5];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_4 = int.Parse(str);
                str=data[6];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_5 = int.Parse(str);
                str=data[7];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_6 = int.Parse(str);
                str=data[8];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_7 = int.Parse(str);
                str=data[9];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_8 = int.Parse(str);
                str=data[10];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_9 = int.Parse(str);
                str=data[11];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_10 = int.Parse(str);
                str=data[12];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_11 = int.Parse(str);
                str=data[13];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_12 = int.Parse(str);
                str=data[14];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_13 = int.Parse(str);
                str=data[15];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_14 = int.Parse(str);
                str=data[16];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.chapter_15 = int.Parse(str);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a TXTstart_task table of 10 cells; day and type are sbyte, so a day of "200"
        /// throws OverflowException, while target_value, gem, item1, item_num1 and mission_link
        /// take the full int range.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTstart_task gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTstart_task t = (TXTstart_task)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.id = int.Parse(str);
                str=data[1];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.day = sbyte.Parse(str);
                str=data[2];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.type = sbyte.Parse(str);
                t.name = (data[3]);
                t.description = (data[4]);
                str=data[5];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.target_value = int.Parse(str);
                str=data[6];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.gem = int.Parse(str);
                str=data[7];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.item1 = int.Parse(str);
                str=data[8];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.item_num1 = int.Parse(str);
                str=data[9];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.mission_link = int.Parse(str);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a TXTstory table of 20 cells mixing int, short, sbyte, bool, float and string
        /// columns; the numeric ones default to 0 when blank and the text ones are taken unchanged.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTstory gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTstory t = (TXTstory)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.stager = int.Parse(str);
                str=data[1];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.wave = short.Parse(str);
                str=data[2];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.position = short.Parse(str);
                str=data[3];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.serial = int.Parse(str);
                str=data[4];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.l_role = short.Parse(str);
                str=data[5];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.m_role = short.Parse(str);
                str=data[6];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.r_role = short.Parse(str);
                bool 
                bl=data[7].Equals("1")||data[7].Equals("TRUE")||data[7].Equals("true");
                t.face = bl;
                str=data[8];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // lr is an sbyte, so "-1" parses to -1 but "255" throws OverflowException; bwout
                // and bwover below share that range.
                t.lr = sbyte.Parse(str);
                t.text = (data[9]);
                str=data[10];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.enter = short.Parse(str);
                t.background = (data[11]);
                t.fadein = (data[12]);
                t.fadeout = (data[13]);
                str=data[14];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.bwout = sbyte.Parse(str);
                str=data[15];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.bwover = sbyte.Parse(str);
                str=data[16];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // delay follows the same invariant-culture float parse as the other float columns.
                t.delay = float.Parse(str, CultureInfo.InvariantCulture);
                t.npc_voice = (data[17]);
                t.sound_effect = (data[18]);
                t.bgm = (data[19]);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// As with TXTspeedline, this lambda only casts each row to TXTsuit and sets no properties
        /// from data.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTsuit gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTsuit t = (TXTsuit)row;
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a TXTsupply table of 5 cells; supply_type is an sbyte, while formula, desc and
        /// icon are strings, so icon here is text, unlike the short icon that the TXTskill loader
        /// parses.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTsupply gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTsupply t = (TXTsupply)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.id = int.Parse(str);
                str=data[1];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.supply_type = sbyte.Parse(str);
                t.formula = (data[2]);
                t.desc = (data[3]);
                t.icon = (data[4]);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a two-column table: id is parsed as an int, and target in data[1] is kept as raw
        /// text.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTtarget gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTtarget t = (TXTtarget)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.id = int.Parse(str);
                t.target = (data[1]);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// TXTtips ids are sbyte, so only ids from -128 to 127 parse; an id of "128" throws
        /// OverflowException, and a blank id becomes 0.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTtips gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTtips t = (TXTtips)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.id = sbyte.Parse(str);
                t.pic = (data[1]);
                t.name = (data[2]);
                t.description = (data[3]);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a TXTtournament table of 19 cells, data[0] to data[18]; group is an sbyte and
        /// every other numeric column is an int, with blank cells read as 0.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTtournament gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTtournament t = (TXTtournament)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.id = int.Parse(str);
                str=data[1];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.group = sbyte.Parse(str);
                t.name = (data[2]);
                str=data[3];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // score_min and score_max, like rank_min and rank_max, are each parsed on their
                // own, so any ordering between a minimum and its maximum depends only on the table
                // contents.
                t.score_min = int.Parse(str);
                str=data[4];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.score_max = int.Parse(str);
                str=data[5];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.rank_min = int.Parse(str);
                str=data[6];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.rank_max = int.Parse(str);
                str=data[7];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.weekly_reset_score = int.Parse(str);
                str=data[8];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.season_reset_score = int.Parse(str);
                str=data[9];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.first_gem = int.Parse(str);
                str=data[10];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.first_arena_score = int.Parse(str);
                str=data[11];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.weekly_gem = int.Parse(str);
                str=data[12];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.weekly_arena_score = int.Parse(str);
                str=data[13];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.season_gem = int.Parse(str);
                str=data[14];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.season_arena_score = int.Parse(str);
                str=data[15];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.season_reward_item_1 = int.Parse(str);
                str=data[16];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.season_reward_item_1_num = int.Parse(str);
                str=data[17];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.season_reward_item_2 = int.Parse(str);
                str=data[18];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.season_reward_item_2_num = int.Parse(str);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a TXTtournament_robot table of 11 cells; portrait and lv are shorts, and enemy_1
        /// to enemy_6 in data[5] to data[10] are ints, each 0 when its cell is blank.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTtournament_robot gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTtournament_robot t = (TXTtournament_robot)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.id = int.Parse(str);
                str=data[1];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.score = int.Parse(str);
                t.name = (data[2]);
                str=data[3];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.portrait = short.Parse(str);
                str=data[4];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.lv = short.Parse(str);
                str=data[5];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.enemy_1 = int.Parse(str);
                str=data[6];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.enemy_2 = int.Parse(str);
                str=data[7];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.enemy_3 = int.Parse(str);
                str=data[8];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.enemy_4 = int.Parse(str);
                str=data[9];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.enemy_5 = int.Parse(str);
                str=data[10];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.enemy_6 = int.Parse(str);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a TXTtutorial table; both id and order are sbyte, so each is limited to -128..127,
        /// and a blank id or order becomes 0.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTtutorial gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTtutorial t = (TXTtutorial)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.id = sbyte.Parse(str);
                t.name = (data[1]);
                str=data[2];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.order = sbyte.Parse(str);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// This lambda only casts each row to TXTtype and sets no properties from data, so a row of
        /// another type throws InvalidCastException.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTtype gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTtype t = (TXTtype)row;
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads TXTvoice rows with two int columns, character_id and skill_id, and a voice cell
        /// kept as text.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTvoice gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTvoice t = (TXTvoice)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.character_id = int.Parse(str);
                str=data[1];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.skill_id = int.Parse(str);
                t.voice = (data[2]);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
        /// <summary>
        /// Loads a TXTweekly_task table of 19 cells; item_num1 to item_num3 and mission_link are
        /// sbyte, energy and character_num are shorts, and the remaining numeric columns are ints.
        /// </summary>
        public static void Load(String path, GTXTStorage storage, TXTweekly_task gtxt)
        {
            ReadRowExecuter executer = new ReadRowExecuter(
            (GTXT row, string[] fieldsName, string[] data) => {
                        
                TXTweekly_task t = (TXTweekly_task)row;
                string 
                str=data[0];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.id = int.Parse(str);
                str=data[1];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.type = sbyte.Parse(str);
                t.name = (data[2]);
                t.description = (data[3]);
                str=data[4];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.target_value = int.Parse(str);
                str=data[5];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.play_exp = int.Parse(str);
                str=data[6];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.gem = int.Parse(str);
                str=data[7];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.money = int.Parse(str);
                str=data[8];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.iron = int.Parse(str);
                str=data[9];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.energy = short.Parse(str);
                str=data[10];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.item1 = int.Parse(str);
                str=data[11];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // item_num1 is an sbyte, so "100" parses but "150" throws OverflowException, while
                // item1 in the cell before it is an int and accepts far larger values.
                t.item_num1 = sbyte.Parse(str);
                str=data[12];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.item2 = int.Parse(str);
                str=data[13];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.item_num2 = sbyte.Parse(str);
                str=data[14];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.item3 = int.Parse(str);
                str=data[15];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.item_num3 = sbyte.Parse(str);
                str=data[16];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.character = int.Parse(str);
                str=data[17];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                t.character_num = short.Parse(str);
                str=data[18];
                if(str==null||str.Trim().Equals(string.Empty))str="0";
                // mission_link is an sbyte here, while the TXTstart_task loader parses its
                // mission_link as an int, so the same column name accepts a narrower range in this
                // table.
                t.mission_link = sbyte.Parse(str);
                
            });
            ReadTXT (path, storage, gtxt, executer);
        }
    }
}
