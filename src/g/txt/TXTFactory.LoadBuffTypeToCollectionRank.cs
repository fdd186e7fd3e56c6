/*
 * Each Load overload fills one kind of record from one row of text columns. It builds a
 * ReadRowExecuter lambda that casts the incoming row object to the overload's record type, then
 * copies entries of the string array data into its fields by fixed column index. It passes that
 * lambda to GTXTStorage.ReadTXT together with the path, the storage and the record object, and
 * ReadTXT decides when and how often the lambda runs. The compiler picks the overload from the
 * static type of the third argument. Numeric columns that are null or only whitespace become 0,
 * and all other numeric text goes through Parse. No lambda here reads fieldsName.
 */
using System;
using System.Xml.Serialization;

namespace g.txt { 
public abstract partial class TXTFactory {

	/// <summary>
	/// Fills buff records from 15 columns, 0 through 14. Each numeric column is checked for null
	/// first, then trimmed and compared with the empty string, and only then parsed. So "  " gives
	/// 0 and "12" gives 12, while "1.5" or "abc" makes int.Parse throw FormatException and
	/// "3000000000" makes it throw OverflowException. Those exceptions are not caught here.
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTbuff_type gtxt ){
		// The cast throws InvalidCastException if ReadTXT hands in a row that is not a
		// TXTbuff_type. The row is therefore expected to match the overload's record type.
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTbuff_type r = (TXTFactory.TXTbuff_type)row; 
		r.id = data[0] == null || data[0].Trim().Equals(string.Empty)?0: int.Parse(data[0]);
		// Text columns are assigned as they come, with no trimming and no empty-to-null
		// conversion, so surrounding spaces survive into effect and description.
		r.effect = data[1];
		r.description = data[2];
		r.buff_effect = data[3] == null || data[3].Trim().Equals(string.Empty)?0: int.Parse(data[3]);
		r.buff_id_1 = data[4] == null || data[4].Trim().Equals(string.Empty)?0: int.Parse(data[4]);
		r.buff_id_2 = data[5] == null || data[5].Trim().Equals(string.Empty)?0: int.Parse(data[5]);
		r.buff_group1 = data[6] == null || data[6].Trim().Equals(string.Empty)?0: int.Parse(data[6]);
		r.buff_group2 = data[7] == null || data[7].Trim().Equals(string.Empty)?0: int.Parse(data[7]);
		r.effect_type = data[8] == null || data[8].Trim().Equals(string.Empty)?0: int.Parse(data[8]);
		r.overlay = data[9] == null || data[9].Trim().Equals(string.Empty)?0: int.Parse(data[9]);
		r.self_grow = data[10] == null || data[10].Trim().Equals(string.Empty)?0: int.Parse(data[10]);
		r.compare = data[11] == null || data[11].Trim().Equals(string.Empty)?0: int.Parse(data[11]);
		// gen, dis and work are the trailing text columns. data must hold at least 15 entries, or
		// indexing column 14 fails.
		r.gen = data[12];
		r.dis = data[13];
		r.work = data[14];
		
		});
		// The same gtxt that chose this overload is forwarded to ReadTXT, and ReadTXT receives the
		// parsing lambda as its row handler.
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
	
	/// <summary>
	/// Reads columns 0 and 2 to 6 and never touches column 1, so whatever that column holds has no
	/// effect on the record. The highest index read is 6, so a row needs at least 7 entries.
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTchallenge_charalib gtxt ){
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTchallenge_charalib r = (TXTFactory.TXTchallenge_charalib)row; 
		// character_id is a short, so any parsed value outside -32768 to 32767 throws
		// OverflowException instead of wrapping.
		r.character_id = data[0] == null || data[0].Trim().Equals(string.Empty)?(short)0: short.Parse(data[0]);
		r.base_hp = data[2] == null || data[2].Trim().Equals(string.Empty)?0: int.Parse(data[2]);
		r.base_str = data[3] == null || data[3].Trim().Equals(string.Empty)?0: int.Parse(data[3]);
		r.base_def = data[4] == null || data[4].Trim().Equals(string.Empty)?0: int.Parse(data[4]);
		r.base_int = data[5] == null || data[5].Trim().Equals(string.Empty)?0: int.Parse(data[5]);
		r.base_res = data[6] == null || data[6].Trim().Equals(string.Empty)?0: int.Parse(data[6]);
		
		});
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
	
	/// <summary>
	/// Only columns 0, 3, 4 and 5 are read, and columns 1 and 2 are passed over.
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTchallenge_config gtxt ){
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTchallenge_config r = (TXTFactory.TXTchallenge_config)row; 
		// battle_id and reward_type are sbyte, so valid text ranges from -128 to 127. For example,
		// "127" parses but "200" throws OverflowException.
		r.battle_id = data[0] == null || data[0].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[0]);
		r.reward_type = data[3] == null || data[3].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[3]);
		r.reward_id = data[4] == null || data[4].Trim().Equals(string.Empty)?0: int.Parse(data[4]);
		r.reward_num = data[5] == null || data[5].Trim().Equals(string.Empty)?0: int.Parse(data[5]);
		
		});
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
	
	/// <summary>
	/// The fifteen level fields follow a fixed offset: level_n comes from column n + 1. For
	/// example, level_1 reads data[2] and level_15 reads data[16].
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTchapter gtxt ){
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTchapter r = (TXTFactory.TXTchapter)row; 
		r.id = data[0] == null || data[0].Trim().Equals(string.Empty)?0: int.Parse(data[0]);
		r.name = data[1];
		r.level_1 = data[2] == null || data[2].Trim().Equals(string.Empty)?0: int.Parse(data[2]);
		r.level_2 = data[3] == null || data[3].Trim().Equals(string.Empty)?0: int.Parse(data[3]);
		r.level_3 = data[4] == null || data[4].Trim().Equals(string.Empty)?0: int.Parse(data[4]);
		r.level_4 = data[5] == null || data[5].Trim().Equals(string.Empty)?0: int.Parse(data[5]);
		r.level_5 = data[6] == null || data[6].Trim().Equals(string.Empty)?0: int.Parse(data[6]);
		r.level_6 = data[7] == null || data[7].Trim().Equals(string.Empty)?0: int.Parse(data[7]);
		r.level_7 = data[8] == null || data[8].Trim().Equals(string.Empty)?0: int.Parse(data[8]);
		r.level_8 = data[9] == null || data[9].Trim().Equals(string.Empty)?0: int.Parse(data[9]);
		r.level_9 = data[10] == null || data[10].Trim().Equals(string.Empty)?0: int.Parse(data[10]);
		r.level_10 = data[11] == null || data[11].Trim().Equals(string.Empty)?0: int.Parse(data[11]);
		r.level_11 = data[12] == null || data[12].Trim().Equals(string.Empty)?0: int.Parse(data[12]);
		r.level_12 = data[13] == null || data[13].Trim().Equals(string.Empty)?0: int.Parse(data[13]);
		r.level_13 = data[14] == null || data[14].Trim().Equals(string.Empty)?0: int.Parse(data[14]);
		r.level_14 = data[15] == null || data[15].Trim().Equals(string.Empty)?0: int.Parse(data[15]);
		r.level_15 = data[16] == null || data[16].Trim().Equals(string.Empty)?0: int.Parse(data[16]);
		// pic is the only text column after the name. It sits between the level block and
		// chara_bonus_icon, so a row needs 19 entries, columns 0 to 18.
		r.pic = data[17];
		r.chara_bonus_icon = data[18] == null || data[18].Trim().Equals(string.Empty)?0: int.Parse(data[18]);
		
		});
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
	
	/// <summary>
	/// Rank rows use six columns in order: a short id followed by five sbyte values. Each sbyte
	/// value must parse within -128 to 127.
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTchara_rank gtxt ){
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTchara_rank r = (TXTFactory.TXTchara_rank)row; 
		r.id = data[0] == null || data[0].Trim().Equals(string.Empty)?(short)0: short.Parse(data[0]);
		r.stamina = data[1] == null || data[1].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[1]);
		r.attack = data[2] == null || data[2].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[2]);
		r.aoe = data[3] == null || data[3].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[3]);
		r.defence = data[4] == null || data[4].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[4]);
		r.support = data[5] == null || data[5].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[5]);
		
		});
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
	
	/// <summary>
	/// This is the widest layout in the file. It reads every column from 0 to 49, so a row needs 50
	/// entries. It mixes int, short, sbyte, string and bool fields, and each field's parse matches
	/// its declared width.
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTcharacter gtxt ){
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTcharacter r = (TXTFactory.TXTcharacter)row; 
		r.id = data[0] == null || data[0].Trim().Equals(string.Empty)?0: int.Parse(data[0]);
		r.name = data[1];
		r.footstep = data[2];
		r.icon = data[3] == null || data[3].Trim().Equals(string.Empty)?0: int.Parse(data[3]);
		// show_icon, type, rare, exp_type and awaken_type are sbyte columns. race1, race2, maxlv,
		// spd and group are short columns. Their narrower ranges overflow sooner than the int
		// columns do.
		r.show_icon = data[4] == null || data[4].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[4]);
		r.element = data[5];
		r.element_txt = data[6];
		r.race1 = data[7] == null || data[7].Trim().Equals(string.Empty)?(short)0: short.Parse(data[7]);
		r.race2 = data[8] == null || data[8].Trim().Equals(string.Empty)?(short)0: short.Parse(data[8]);
		// The bool column is not trimmed or null-checked like the numeric ones. It is true only
		// for the exact, case-sensitive texts "1", "TRUE" or "true". So "True", "yes", "0", an
		// empty string or "1 " with a trailing space all give false.
		r.ismaterial = data[9].Equals("1")||data[9].Equals("TRUE")||data[9].Equals("true");
		r.comment = data[10];
		r.type = data[11] == null || data[11].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[11]);
		r.rare = data[12] == null || data[12].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[12]);
		r.ai_id = data[13] == null || data[13].Trim().Equals(string.Empty)?0: int.Parse(data[13]);
		r.maxlv = data[14] == null || data[14].Trim().Equals(string.Empty)?(short)0: short.Parse(data[14]);
		r.exp = data[15] == null || data[15].Trim().Equals(string.Empty)?0: int.Parse(data[15]);
		r.exp_type = data[16] == null || data[16].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[16]);
		r.awaken_type = data[17] == null || data[17].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[17]);
		r.resolve_item_id = data[18] == null || data[18].Trim().Equals(string.Empty)?0: int.Parse(data[18]);
		r.resolve_item_num = data[19] == null || data[19].Trim().Equals(string.Empty)?0: int.Parse(data[19]);
		r.hp_max = data[20] == null || data[20].Trim().Equals(string.Empty)?0: int.Parse(data[20]);
		r.str_max = data[21] == null || data[21].Trim().Equals(string.Empty)?0: int.Parse(data[21]);
		r.def_max = data[22] == null || data[22].Trim().Equals(string.Empty)?0: int.Parse(data[22]);
		r.int_max = data[23] == null || data[23].Trim().Equals(string.Empty)?0: int.Parse(data[23]);
		r.res_max = data[24] == null || data[24].Trim().Equals(string.Empty)?0: int.Parse(data[24]);
		// Each active skill id is followed by its description column. skill_k reads column 23 + 2k
		// and its description reads column 24 + 2k; for example, skill_3 uses 29 and
		// skill_3_description uses 30.
		r.skill_1 = data[25] == null || data[25].Trim().Equals(string.Empty)?0: int.Parse(data[25]);
		r.skill_1_description = data[26];
		r.skill_2 = data[27] == null || data[27].Trim().Equals(string.Empty)?0: int.Parse(data[27]);
		r.skill_2_description = data[28];
		r.skill_3 = data[29] == null || data[29].Trim().Equals(string.Empty)?0: int.Parse(data[29]);
		r.skill_3_description = data[30];
		r.skill_4 = data[31] == null || data[31].Trim().Equals(string.Empty)?0: int.Parse(data[31]);
		r.skill_4_description = data[32];
		// The three passive skill ids sit in columns 33 to 35, with no description columns between
		// them.
		r.p_skill_1 = data[33] == null || data[33].Trim().Equals(string.Empty)?0: int.Parse(data[33]);
		r.p_skill_2 = data[34] == null || data[34].Trim().Equals(string.Empty)?0: int.Parse(data[34]);
		r.p_skill_3 = data[35] == null || data[35].Trim().Equals(string.Empty)?0: int.Parse(data[35]);
		// Stats come in base/growth pairs, except mp. hp is at 36 with hp_grow at 37, then mp
		// alone at 38. After that str, def, inte and res each take a base column followed by a
		// growth column, from 39 through 46.
		r.hp = data[36] == null || data[36].Trim().Equals(string.Empty)?0: int.Parse(data[36]);
		r.hp_grow = data[37] == null || data[37].Trim().Equals(string.Empty)?0: int.Parse(data[37]);
		r.mp = data[38] == null || data[38].Trim().Equals(string.Empty)?0: int.Parse(data[38]);
		r.str = data[39] == null || data[39].Trim().Equals(string.Empty)?0: int.Parse(data[39]);
		r.str_grow = data[40] == null || data[40].Trim().Equals(string.Empty)?0: int.Parse(data[40]);
		r.def = data[41] == null || data[41].Trim().Equals(string.Empty)?0: int.Parse(data[41]);
		r.def_grow = data[42] == null || data[42].Trim().Equals(string.Empty)?0: int.Parse(data[42]);
		r.inte = data[43] == null || data[43].Trim().Equals(string.Empty)?0: int.Parse(data[43]);
		r.inte_grow = data[44] == null || data[44].Trim().Equals(string.Empty)?0: int.Parse(data[44]);
		r.res = data[45] == null || data[45].Trim().Equals(string.Empty)?0: int.Parse(data[45]);
		r.res_grow = data[46] == null || data[46].Trim().Equals(string.Empty)?0: int.Parse(data[46]);
		r.spd = data[47] == null || data[47].Trim().Equals(string.Empty)?(short)0: short.Parse(data[47]);
		r.group = data[48] == null || data[48].Trim().Equals(string.Empty)?(short)0: short.Parse(data[48]);
		r.show_id = data[49] == null || data[49].Trim().Equals(string.Empty)?0: int.Parse(data[49]);
		
		});
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
	
	/// <summary>
	/// The awaken columns after awaken_level form four blocks of six, with suffixes 0 to 5. attr
	/// uses columns 1 to 6, gold 7 to 12, item_num 13 to 18 and stone_num 19 to 24. Suffix k sits
	/// at the block start plus k, so awaken_gold_3 reads column 7 + 3 = 10.
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTcharacter_awaken gtxt ){
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTcharacter_awaken r = (TXTFactory.TXTcharacter_awaken)row; 
		r.awaken_level = data[0] == null || data[0].Trim().Equals(string.Empty)?(sbyte)0: sbyte.Parse(data[0]);
		r.awaken_attr_0 = data[1] == null || data[1].Trim().Equals(string.Empty)?(short)0: short.Parse(data[1]);
		r.awaken_attr_1 = data[2] == null || data[2].Trim().Equals(string.Empty)?(short)0: short.Parse(data[2]);
		r.awaken_attr_2 = data[3] == null || data[3].Trim().Equals(string.Empty)?(short)0: short.Parse(data[3]);
		r.awaken_attr_3 = data[4] == null || data[4].Trim().Equals(string.Empty)?(short)0: short.Parse(data[4]);
		r.awaken_attr_4 = data[5] == null || data[5].Trim().Equals(string.Empty)?(short)0: short.Parse(data[5]);
		r.awaken_attr_5 = data[6] == null || data[6].Trim().Equals(string.Empty)?(short)0: short.Parse(data[6]);
		r.awaken_gold_0 = data[7] == null || data[7].Trim().Equals(string.Empty)?0: int.Parse(data[7]);
		r.awaken_gold_1 = data[8] == null || data[8].Trim().Equals(string.Empty)?0: int.Parse(data[8]);
		r.awaken_gold_2 = data[9] == null || data[9].Trim().Equals(string.Empty)?0: int.Parse(data[9]);
		r.awaken_gold_3 = data[10] == null || data[10].Trim().Equals(string.Empty)?0: int.Parse(data[10]);
		r.awaken_gold_4 = data[11] == null || data[11].Trim().Equals(string.Empty)?0: int.Parse(data[11]);
		r.awaken_gold_5 = data[12] == null || data[12].Trim().Equals(string.Empty)?0: int.Parse(data[12]);
		// The item counts are parsed as short and the stone counts as int. A value that fits a
		// stone column can therefore overflow an item column, for example 40000.
		r.awaken_item_num_0 = data[13] == null || data[13].Trim().Equals(string.Empty)?(short)0: short.Parse(data[13]);
		r.awaken_item_num_1 = data[14] == null || data[14].Trim().Equals(string.Empty)?(short)0: short.Parse(data[14]);
		r.awaken_item_num_2 = data[15] == null || data[15].Trim().Equals(string.Empty)?(short)0: short.Parse(data[15]);
		r.awaken_item_num_3 = data[16] == null || data[16].Trim().Equals(string.Empty)?(short)0: short.Parse(data[16]);
		r.awaken_item_num_4 = data[17] == null || data[17].Trim().Equals(string.Empty)?(short)0: short.Parse(data[17]);
		r.awaken_item_num_5 = data[18] == null || data[18].Trim().Equals(string.Empty)?(short)0: short.Parse(data[18]);
		r.awaken_stone_num_0 = data[19] == null || data[19].Trim().Equals(string.Empty)?0: int.Parse(data[19]);
		r.awaken_stone_num_1 = data[20] == null || data[20].Trim().Equals(string.Empty)?0: int.Parse(data[20]);
		r.awaken_stone_num_2 = data[21] == null || data[21].Trim().Equals(string.Empty)?0: int.Parse(data[21]);
		r.awaken_stone_num_3 = data[22] == null || data[22].Trim().Equals(string.Empty)?0: int.Parse(data[22]);
		r.awaken_stone_num_4 = data[23] == null || data[23].Trim().Equals(string.Empty)?0: int.Parse(data[23]);
		r.awaken_stone_num_5 = data[24] == null || data[24].Trim().Equals(string.Empty)?0: int.Parse(data[24]);
		
		});
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
	
	/// <summary>
	/// This executer reads no columns of data. Its only step is the cast, so it still throws if the
	/// row is not a TXTcharacter_handbook.
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTcharacter_handbook gtxt ){
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTcharacter_handbook r = (TXTFactory.TXTcharacter_handbook)row; 
		});
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
	
	/// <summary>
	/// The layout is an id, one required item with its count, three currency-style rewards and a
	/// reward character with its count. Five reward item pairs follow: reward_item_k reads column 6
	/// + 2k and its count reads 7 + 2k. For example, reward_item_3 is column 12 and
	/// reward_item_3_num is column 13.
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTcollectionall gtxt ){
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTcollectionall r = (TXTFactory.TXTcollectionall)row; 
		r.id = data[0] == null || data[0].Trim().Equals(string.Empty)?0: int.Parse(data[0]);
		r.need_item_id = data[1] == null || data[1].Trim().Equals(string.Empty)?0: int.Parse(data[1]);
		r.need_item_num = data[2] == null || data[2].Trim().Equals(string.Empty)?0: int.Parse(data[2]);
		r.reward_gold = data[3] == null || data[3].Trim().Equals(string.Empty)?0: int.Parse(data[3]);
		r.reward_gem = data[4] == null || data[4].Trim().Equals(string.Empty)?0: int.Parse(data[4]);
		r.reward_gem_pay = data[5] == null || data[5].Trim().Equals(string.Empty)?0: int.Parse(data[5]);
		r.reward_character = data[6] == null || data[6].Trim().Equals(string.Empty)?0: int.Parse(data[6]);
		r.reward_character_num = data[7] == null || data[7].Trim().Equals(string.Empty)?0: int.Parse(data[7]);
		r.reward_item_1 = data[8] == null || data[8].Trim().Equals(string.Empty)?0: int.Parse(data[8]);
		r.reward_item_1_num = data[9] == null || data[9].Trim().Equals(string.Empty)?0: int.Parse(data[9]);
		r.reward_item_2 = data[10] == null || data[10].Trim().Equals(string.Empty)?0: int.Parse(data[10]);
		r.reward_item_2_num = data[11] == null || data[11].Trim().Equals(string.Empty)?0: int.Parse(data[11]);
		r.reward_item_3 = data[12] == null || data[12].Trim().Equals(string.Empty)?0: int.Parse(data[12]);
		r.reward_item_3_num = data[13] == null || data[13].Trim().Equals(string.Empty)?0: int.Parse(data[13]);
		r.reward_item_4 = data[14] == null || data[14].Trim().Equals(string.Empty)?0: int.Parse(data[14]);
		r.reward_item_4_num = data[15] == null || data[15].Trim().Equals(string.Empty)?0: int.Parse(data[15]);
		r.reward_item_5 = data[16] == null || data[16].Trim().Equals(string.Empty)?0: int.Parse(data[16]);
		// The last pair ends at column 17, so a row needs 18 entries.
		r.reward_item_5_num = data[17] == null || data[17].Trim().Equals(string.Empty)?0: int.Parse(data[17]);
		
		});
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
	
	/// <summary>
	/// Reads only columns 0, 2, 5 and 6. Columns 1, 3 and 4 are skipped, so editing them changes
	/// nothing in the record.
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTcollectionmarket gtxt ){
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTcollectionmarket r = (TXTFactory.TXTcollectionmarket)row; 
		r.id = data[0] == null || data[0].Trim().Equals(string.Empty)?0: int.Parse(data[0]);
		r.item_id = data[2] == null || data[2].Trim().Equals(string.Empty)?0: int.Parse(data[2]);
		r.need_item = data[5] == null || data[5].Trim().Equals(string.Empty)?0: int.Parse(data[5]);
		r.need_item_num = data[6] == null || data[6].Trim().Equals(string.Empty)?0: int.Parse(data[6]);
		
		});
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
	
	/// <summary>
	/// This uses the same column-to-field layout as the TXTcollectionall overload, index for index.
	/// A change to one layout does not carry over to the other.
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTcollectionpersonal gtxt ){
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTcollectionpersonal r = (TXTFactory.TXTcollectionpersonal)row; 
		r.id = data[0] == null || data[0].Trim().Equals(string.Empty)?0: int.Parse(data[0]);
		r.need_item_id = data[1] == null || data[1].Trim().Equals(string.Empty)?0: int.Parse(data[1]);
		r.need_item_num = data[2] == null || data[2].Trim().Equals(string.Empty)?0: int.Parse(data[2]);
		r.reward_gold = data[3] == null || data[3].Trim().Equals(string.Empty)?0: int.Parse(data[3]);
		r.reward_gem = data[4] == null || data[4].Trim().Equals(string.Empty)?0: int.Parse(data[4]);
		r.reward_gem_pay = data[5] == null || data[5].Trim().Equals(string.Empty)?0: int.Parse(data[5]);
		r.reward_character = data[6] == null || data[6].Trim().Equals(string.Empty)?0: int.Parse(data[6]);
		r.reward_character_num = data[7] == null || data[7].Trim().Equals(string.Empty)?0: int.Parse(data[7]);
		r.reward_item_1 = data[8] == null || data[8].Trim().Equals(string.Empty)?0: int.Parse(data[8]);
		r.reward_item_1_num = data[9] == null || data[9].Trim().Equals(string.Empty)?0: int.Parse(data[9]);
		r.reward_item_2 = data[10] == null || data[10].Trim().Equals(string.Empty)?0: int.Parse(data[10]);
		r.reward_item_2_num = data[11] == null || data[11].Trim().Equals(string.Empty)?0: int.Parse(data[11]);
		r.reward_item_3 = data[12] == null || data[12].Trim().Equals(string.Empty)?0: int.Parse(data[12]);
		r.reward_item_3_num = data[13] == null || data[13].Trim().Equals(string.Empty)?0: int.Parse(data[13]);
		r.reward_item_4 = data[14] == null || data[14].Trim().Equals(string.Empty)?0: int.Parse(data[14]);
		r.reward_item_4_num = data[15] == null || data[15].Trim().Equals(string.Empty)?0: int.Parse(data[15]);
		r.reward_item_5 = data[16] == null || data[16].Trim().Equals(string.Empty)?0: int.Parse(data[16]);
		r.reward_item_5_num = data[17] == null || data[17].Trim().Equals(string.Empty)?0: int.Parse(data[17]);
		
		});
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
	
	/// <summary>
	/// The reward fields match the collectionall layout, but rank_min and rank_max take columns 0
	/// and 1 in place of a single id, which shifts every later column down by one. reward_item_k
	/// reads column 5 + 2k and its count reads 6 + 2k. So reward_item_5 is at 15, reward_item_5_num
	/// is at 16, and a row needs 17 entries.
	/// </summary>
	public static void Load (string path , GTXTStorage storage , TXTcollectionrank gtxt ){
		ReadRowExecuter executer = new ReadRowExecuter((row , fieldsName , data) =>{ TXTFactory.TXTcollectionrank r = (TXTFactory.TXTcollectionrank)row; 
		// The two bounds are parsed independently. Nothing here checks that rank_min is at most
		// rank_max, and empty bounds both become 0.
		r.rank_min = data[0] == null || data[0].Trim().Equals(string.Empty)?0: int.Parse(data[0]);
		r.rank_max = data[1] == null || data[1].Trim().Equals(string.Empty)?0: int.Parse(data[1]);
		r.reward_gold = data[2] == null || data[2].Trim().Equals(string.Empty)?0: int.Parse(data[2]);
		r.reward_gem = data[3] == null || data[3].Trim().Equals(string.Empty)?0: int.Parse(data[3]);
		r.reward_gem_pay = data[4] == null || data[4].Trim().Equals(string.Empty)?0: int.Parse(data[4]);
		r.reward_character = data[5] == null || data[5].Trim().Equals(string.Empty)?0: int.Parse(data[5]);
		r.reward_character_num = data[6] == null || data[6].Trim().Equals(string.Empty)?0: int.Parse(data[6]);
		r.reward_item_1 = data[7] == null || data[7].Trim().Equals(string.Empty)?0: int.Parse(data[7]);
		r.reward_item_1_num = data[8] == null || data[8].Trim().Equals(string.Empty)?0: int.Parse(data[8]);
		r.reward_item_2 = data[9] == null || data[9].Trim().Equals(string.Empty)?0: int.Parse(data[9]);
		r.reward_item_2_num = data[10] == null || data[10].Trim().Equals(string.Empty)?0: int.Parse(data[10]);
		r.reward_item_3 = data[11] == null || data[11].Trim().Equals(string.Empty)?0: int.Parse(data[11]);
		r.reward_item_3_num = data[12] == null || data[12].Trim().Equals(string.Empty)?0: int.Parse(data[12]);
		r.reward_item_4 = data[13] == null || data[13].Trim().Equals(string.Empty)?0: int.Parse(data[13]);
		r.reward_item_4_num = data[14] == null || data[14].Trim().Equals(string.Empty)?0: int.Parse(data[14]);
		r.reward_item_5 = data[15] == null || data[15].Trim().Equals(string.Empty)?0: int.Parse(data[15]);
		r.reward_item_5_num = data[16] == null || data[16].Trim().Equals(string.Empty)?0: int.Parse(data[16]);
		
		});
		// As in every overload, ReadTXT receives the record object and the lambda. Any parse or
		// index exception thrown inside the lambda surfaces through that call.
		GTXTStorage.ReadTXT(path,storage,gtxt,executer);
	}
}
}
