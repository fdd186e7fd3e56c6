/*
 * Turns rows of string cells from text tables into typed fields on per-table row objects, with one
 * Load overload per table type. Each overload builds a ReadRowExecuter delegate that reads cells
 * from the data array by fixed column index. Numeric cells that are null or only whitespace become
 * "0" before being parsed as sbyte, short, int or float, and text cells are copied as they are.
 * The overload then passes the path, storage, table object and delegate to GTXTStorage.ReadTXT.
 * The compiler picks the overload from the static type of the gtxt argument, so each table type
 * needs its own matching overload.
 */
using System;
using System.Xml.Serialization;

namespace g
{
    namespace txt
    {
        public abstract partial class TXTFactory
        {
/// <summary>
/// Fills TXT7days rows from thirteen columns, indexes 0 through 12. Columns 0 to 11 are numeric and
/// column 12 is text, so a row with fewer than thirteen cells throws IndexOutOfRangeException when
/// it reaches the missing index.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXT7days gtxt)
{
// The delegate is given a row as the base GTXT type plus its cells as strings, and writes parsed
// values into that row object. Nothing here reads fieldsName, so the mapping depends only on cell
// position, not on header names.
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
// The cast uses as, so a row of any other type gives null, and the first field assignment then
// throws NullReferenceException instead of InvalidCastException.
TXT7days txtRow = row as TXT7days;
string sid_0 =data[0];
// Trim is used only for the blank test, so null, "" and "   " all become "0" and the field gets 0.
// A cell such as " 5 " is not blank and is passed on untrimmed, and int-style Parse accepts the
// surrounding whitespace and yields 5.
if(sid_0 == null || sid_0.Trim().Equals(string.Empty)){
sid_0 = "0";
}
// sbyte holds only -128 to 127, so an id cell of "200" throws OverflowException, and a cell like
// "abc" throws FormatException. Either way, parsing of that row stops at this column.
txtRow.id = sbyte.Parse(sid_0);
    
string sgem_1 =data[1];
if(sgem_1 == null || sgem_1.Trim().Equals(string.Empty)){
sgem_1 = "0";
}
// int.Parse without a culture argument uses the current culture, unlike the float column in the
// rank rewards loader, which states the invariant culture.
txtRow.gem = int.Parse(sgem_1);
    
string smoney_2 =data[2];
if(smoney_2 == null || smoney_2.Trim().Equals(string.Empty)){
smoney_2 = "0";
}
txtRow.money = int.Parse(smoney_2);
    
string siron_3 =data[3];
if(siron_3 == null || siron_3.Trim().Equals(string.Empty)){
siron_3 = "0";
}
txtRow.iron = int.Parse(siron_3);
    
string scharacter_4 =data[4];
if(scharacter_4 == null || scharacter_4.Trim().Equals(string.Empty)){
scharacter_4 = "0";
}
txtRow.character = int.Parse(scharacter_4);
    
string scharacter_num_5 =data[5];
if(scharacter_num_5 == null || scharacter_num_5.Trim().Equals(string.Empty)){
scharacter_num_5 = "0";
}
// character_num and the three item_num fields are sbyte, while the matching ids are int, so counts
// above 127 fail to parse in this table.
txtRow.character_num = sbyte.Parse(scharacter_num_5);
    
string sitem1_6 =data[6];
if(sitem1_6 == null || sitem1_6.Trim().Equals(string.Empty)){
sitem1_6 = "0";
}
txtRow.item1 = int.Parse(sitem1_6);
    
string sitem_num1_7 =data[7];
if(sitem_num1_7 == null || sitem_num1_7.Trim().Equals(string.Empty)){
sitem_num1_7 = "0";
}
txtRow.item_num1 = sbyte.Parse(sitem_num1_7);
    
string sitem2_8 =data[8];
if(sitem2_8 == null || sitem2_8.Trim().Equals(string.Empty)){
sitem2_8 = "0";
}
txtRow.item2 = int.Parse(sitem2_8);
    
string sitem_num2_9 =data[9];
if(sitem_num2_9 == null || sitem_num2_9.Trim().Equals(string.Empty)){
sitem_num2_9 = "0";
}
txtRow.item_num2 = sbyte.Parse(sitem_num2_9);
    
string sitem3_10 =data[10];
if(sitem3_10 == null || sitem3_10.Trim().Equals(string.Empty)){
sitem3_10 = "0";
}
txtRow.item3 = int.Parse(sitem3_10);
    
string sitem_num3_11 =data[11];
if(sitem_num3_11 == null || sitem_num3_11.Trim().Equals(string.Empty)){
sitem_num3_11 = "0";
}
txtRow.item_num3 = sbyte.Parse(sitem_num3_11);
    
// The text column gets no blank default, so a null cell leaves icon null and an empty cell leaves
// it empty.
txtRow.icon = data[12];
});
// The executer must be built before this call because ReadTXT receives it as an argument, and that
// argument is the only way the delegate is passed on here.
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

/// <summary>
/// Fills TXTachievement rows from columns 0 to 21. Here id is int, and the item and character
/// counts are short, so they accept values up to 32767, wider than the sbyte counts in the 7days
/// table.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXTachievement gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTachievement txtRow = row as TXTachievement;
string sid_0 =data[0];
if(sid_0 == null || sid_0.Trim().Equals(string.Empty)){
sid_0 = "0";
}
txtRow.id = int.Parse(sid_0);
    
string sline_1 =data[1];
if(sline_1 == null || sline_1.Trim().Equals(string.Empty)){
sline_1 = "0";
}
txtRow.line = sbyte.Parse(sline_1);
    
string ssequence_2 =data[2];
if(ssequence_2 == null || ssequence_2.Trim().Equals(string.Empty)){
ssequence_2 = "0";
}
txtRow.sequence = short.Parse(ssequence_2);
    
// Column 3 is never read, so whatever that column holds has no effect on the row. The type field
// is taken from column 4.
string stype_4 =data[4];
if(stype_4 == null || stype_4.Trim().Equals(string.Empty)){
stype_4 = "0";
}
txtRow.type = sbyte.Parse(stype_4);
    
// name and description are copied without the blank-to-zero rule, so an empty cell stays an empty
// string rather than "0".
txtRow.name = data[5];
txtRow.description = data[6];
    
string scondition1_7 =data[7];
if(scondition1_7 == null || scondition1_7.Trim().Equals(string.Empty)){
scondition1_7 = "0";
}
txtRow.condition1 = int.Parse(scondition1_7);
    
string scondition2_8 =data[8];
if(scondition2_8 == null || scondition2_8.Trim().Equals(string.Empty)){
scondition2_8 = "0";
}
txtRow.condition2 = int.Parse(scondition2_8);
    
string starget_value_9 =data[9];
if(starget_value_9 == null || starget_value_9.Trim().Equals(string.Empty)){
starget_value_9 = "0";
}
txtRow.target_value = int.Parse(starget_value_9);
    
string splay_exp_10 =data[10];
if(splay_exp_10 == null || splay_exp_10.Trim().Equals(string.Empty)){
splay_exp_10 = "0";
}
txtRow.play_exp = int.Parse(splay_exp_10);
    
string sgem_11 =data[11];
if(sgem_11 == null || sgem_11.Trim().Equals(string.Empty)){
sgem_11 = "0";
}
txtRow.gem = int.Parse(sgem_11);
    
string smoney_12 =data[12];
if(smoney_12 == null || smoney_12.Trim().Equals(string.Empty)){
smoney_12 = "0";
}
txtRow.money = int.Parse(smoney_12);
    
string siron_13 =data[13];
if(siron_13 == null || siron_13.Trim().Equals(string.Empty)){
siron_13 = "0";
}
txtRow.iron = int.Parse(siron_13);
    
string sitem1_14 =data[14];
if(sitem1_14 == null || sitem1_14.Trim().Equals(string.Empty)){
sitem1_14 = "0";
}
txtRow.item1 = int.Parse(sitem1_14);
    
string sitem_num1_15 =data[15];
if(sitem_num1_15 == null || sitem_num1_15.Trim().Equals(string.Empty)){
sitem_num1_15 = "0";
}
txtRow.item_num1 = short.Parse(sitem_num1_15);
    
string sitem2_16 =data[16];
if(sitem2_16 == null || sitem2_16.Trim().Equals(string.Empty)){
sitem2_16 = "0";
}
txtRow.item2 = int.Parse(sitem2_16);
    
string sitem_num2_17 =data[17];
if(sitem_num2_17 == null || sitem_num2_17.Trim().Equals(string.Empty)){
sitem_num2_17 = "0";
}
txtRow.item_num2 = short.Parse(sitem_num2_17);
    
string sitem3_18 =data[18];
if(sitem3_18 == null || sitem3_18.Trim().Equals(string.Empty)){
sitem3_18 = "0";
}
txtRow.item3 = int.Parse(sitem3_18);
    
string sitem_num3_19 =data[19];
if(sitem_num3_19 == null || sitem_num3_19.Trim().Equals(string.Empty)){
sitem_num3_19 = "0";
}
txtRow.item_num3 = short.Parse(sitem_num3_19);
    
string scharacter_20 =data[20];
if(scharacter_20 == null || scharacter_20.Trim().Equals(string.Empty)){
scharacter_20 = "0";
}
txtRow.character = int.Parse(scharacter_20);
    
string scharacter_num_21 =data[21];
if(scharacter_num_21 == null || scharacter_num_21.Trim().Equals(string.Empty)){
scharacter_num_21 = "0";
}
txtRow.character_num = short.Parse(scharacter_num_21);
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

/// <summary>
/// Fills TXTagreement rows from three columns, a short id at index 0 followed by title and text
/// copied as raw strings.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXTagreement gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTagreement txtRow = row as TXTagreement;
string sid_0 =data[0];
if(sid_0 == null || sid_0.Trim().Equals(string.Empty)){
sid_0 = "0";
}
txtRow.id = short.Parse(sid_0);
txtRow.title = data[1];
txtRow.text = data[2];
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

/// <summary>
/// Fills TXTai rows: int ids and types, four int skill weights in columns 2 to 5, and the order
/// column copied as text.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXTai gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTai txtRow = row as TXTai;
string sai_id_0 =data[0];
if(sai_id_0 == null || sai_id_0.Trim().Equals(string.Empty)){
sai_id_0 = "0";
}
txtRow.ai_id = int.Parse(sai_id_0);
    
string sai_type_1 =data[1];
if(sai_type_1 == null || sai_type_1.Trim().Equals(string.Empty)){
sai_type_1 = "0";
}
txtRow.ai_type = int.Parse(sai_type_1);
    
string sskill1_weight_2 =data[2];
if(sskill1_weight_2 == null || sskill1_weight_2.Trim().Equals(string.Empty)){
sskill1_weight_2 = "0";
}
txtRow.skill1_weight = int.Parse(sskill1_weight_2);
    
string sskill2_weight_3 =data[3];
if(sskill2_weight_3 == null || sskill2_weight_3.Trim().Equals(string.Empty)){
sskill2_weight_3 = "0";
}
txtRow.skill2_weight = int.Parse(sskill2_weight_3);
    
string sskill3_weight_4 =data[4];
if(sskill3_weight_4 == null || sskill3_weight_4.Trim().Equals(string.Empty)){
sskill3_weight_4 = "0";
}
txtRow.skill3_weight = int.Parse(sskill3_weight_4);
    
string sskill4_weight_5 =data[5];
if(sskill4_weight_5 == null || sskill4_weight_5.Trim().Equals(string.Empty)){
sskill4_weight_5 = "0";
}
txtRow.skill4_weight = int.Parse(sskill4_weight_5);
    
// order is kept as the raw cell string, and no parsing or blank default is applied to it.
txtRow.order = data[6];
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

/// <summary>
/// Both id and angle are short, so a cell outside -32768 to 32767 throws OverflowException.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXTangle gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTangle txtRow = row as TXTangle;
string sid_0 =data[0];
if(sid_0 == null || sid_0.Trim().Equals(string.Empty)){
sid_0 = "0";
}
txtRow.id = short.Parse(sid_0);
    
string sangle_1 =data[1];
if(sangle_1 == null || sangle_1.Trim().Equals(string.Empty)){
sangle_1 = "0";
}
txtRow.angle = short.Parse(sangle_1);
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

/// <summary>
/// In this table column 0 is rank and column 1 is the int id, with the name text at index 2 and six
/// int enemy columns at indexes 5 to 10.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXTarena gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTarena txtRow = row as TXTarena;
string srank_0 =data[0];
if(srank_0 == null || srank_0.Trim().Equals(string.Empty)){
srank_0 = "0";
}
txtRow.rank = short.Parse(srank_0);
    
string sid_1 =data[1];
if(sid_1 == null || sid_1.Trim().Equals(string.Empty)){
sid_1 = "0";
}
txtRow.id = int.Parse(sid_1);
txtRow.name = data[2];
    
string sportrait_3 =data[3];
if(sportrait_3 == null || sportrait_3.Trim().Equals(string.Empty)){
sportrait_3 = "0";
}
txtRow.portrait = short.Parse(sportrait_3);
    
string slv_4 =data[4];
if(slv_4 == null || slv_4.Trim().Equals(string.Empty)){
slv_4 = "0";
}
txtRow.lv = short.Parse(slv_4);
    
string senemy_1_5 =data[5];
if(senemy_1_5 == null || senemy_1_5.Trim().Equals(string.Empty)){
senemy_1_5 = "0";
}
txtRow.enemy_1 = int.Parse(senemy_1_5);
    
string senemy_2_6 =data[6];
if(senemy_2_6 == null || senemy_2_6.Trim().Equals(string.Empty)){
senemy_2_6 = "0";
}
txtRow.enemy_2 = int.Parse(senemy_2_6);
    
string senemy_3_7 =data[7];
if(senemy_3_7 == null || senemy_3_7.Trim().Equals(string.Empty)){
senemy_3_7 = "0";
}
txtRow.enemy_3 = int.Parse(senemy_3_7);
    
string senemy_4_8 =data[8];
if(senemy_4_8 == null || senemy_4_8.Trim().Equals(string.Empty)){
senemy_4_8 = "0";
}
txtRow.enemy_4 = int.Parse(senemy_4_8);
    
string senemy_5_9 =data[9];
if(senemy_5_9 == null || senemy_5_9.Trim().Equals(string.Empty)){
senemy_5_9 = "0";
}
txtRow.enemy_5 = int.Parse(senemy_5_9);
    
string senemy_6_10 =data[10];
if(senemy_6_10 == null || senemy_6_10.Trim().Equals(string.Empty)){
senemy_6_10 = "0";
}
txtRow.enemy_6 = int.Parse(senemy_6_10);
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

/// <summary>
/// Fills daily reward rows whose first two int columns are rank_min and rank_max. A blank bound
/// becomes 0, so a row with both cells empty gets the range 0 to 0.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXTarena_daily_rewards gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTarena_daily_rewards txtRow = row as TXTarena_daily_rewards;
string srank_min_0 =data[0];
if(srank_min_0 == null || srank_min_0.Trim().Equals(string.Empty)){
srank_min_0 = "0";
}
txtRow.rank_min = int.Parse(srank_min_0);
    
string srank_max_1 =data[1];
if(srank_max_1 == null || srank_max_1.Trim().Equals(string.Empty)){
srank_max_1 = "0";
}
txtRow.rank_max = int.Parse(srank_max_1);
    
string sgem_2 =data[2];
if(sgem_2 == null || sgem_2.Trim().Equals(string.Empty)){
sgem_2 = "0";
}
txtRow.gem = int.Parse(sgem_2);
    
string sgold_3 =data[3];
if(sgold_3 == null || sgold_3.Trim().Equals(string.Empty)){
sgold_3 = "0";
}
txtRow.gold = int.Parse(sgold_3);
    
string sarena_score_4 =data[4];
if(sarena_score_4 == null || sarena_score_4.Trim().Equals(string.Empty)){
sarena_score_4 = "0";
}
txtRow.arena_score = int.Parse(sarena_score_4);
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

public static void Load(string path, GTXTStorage storage, TXTFactory.TXTarena_rank gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTarena_rank txtRow = row as TXTarena_rank;
// Every column of this table is copied as a string, including the min and max pairs, so no cell
// here can throw a parse exception, and blank cells stay blank rather than becoming "0".
txtRow.rank = data[0];
txtRow.min_1 = data[1];
txtRow.max_1 = data[2];
txtRow.min_2 = data[3];
txtRow.max_2 = data[4];
txtRow.min_3 = data[5];
txtRow.max_3 = data[6];
txtRow.min_4 = data[7];
txtRow.max_4 = data[8];
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

/// <summary>
/// Fills rank reward rows with int rank bounds, a float min_reward_count and an int gem count, from
/// columns 0 to 3.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXTarena_rank_rewards gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTarena_rank_rewards txtRow = row as TXTarena_rank_rewards;
string srank_min_0 =data[0];
if(srank_min_0 == null || srank_min_0.Trim().Equals(string.Empty)){
srank_min_0 = "0";
}
txtRow.rank_min = int.Parse(srank_min_0);
    
string srank_max_1 =data[1];
if(srank_max_1 == null || srank_max_1.Trim().Equals(string.Empty)){
srank_max_1 = "0";
}
txtRow.rank_max = int.Parse(srank_max_1);
    
string smin_reward_count_2 =data[2];
if(smin_reward_count_2 == null || smin_reward_count_2.Trim().Equals(string.Empty)){
smin_reward_count_2 = "0";
}
// float.Parse here uses the invariant culture, so the cell's decimal separator must be '.'
// whatever the system culture: "1.5" is read as one and a half. A blank cell
// becomes 0f, like the integer columns.
txtRow.min_reward_count = float.Parse(smin_reward_count_2, System.Globalization.CultureInfo.InvariantCulture);
    
string sgem_3 =data[3];
if(sgem_3 == null || sgem_3.Trim().Equals(string.Empty)){
sgem_3 = "0";
}
txtRow.gem = int.Parse(sgem_3);
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

/// <summary>
/// Column 2 is never read. item_id comes from column 1, and the next field, item_num_min, comes
/// from column 3.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXTarenamarket gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTarenamarket txtRow = row as TXTarenamarket;
string sid_0 =data[0];
if(sid_0 == null || sid_0.Trim().Equals(string.Empty)){
sid_0 = "0";
}
txtRow.id = short.Parse(sid_0);
    
string sitem_id_1 =data[1];
if(sitem_id_1 == null || sitem_id_1.Trim().Equals(string.Empty)){
sitem_id_1 = "0";
}
txtRow.item_id = int.Parse(sitem_id_1);
    
string sitem_num_min_3 =data[3];
if(sitem_num_min_3 == null || sitem_num_min_3.Trim().Equals(string.Empty)){
sitem_num_min_3 = "0";
}
// item_num_min and item_num_max are parsed separately, and nothing here checks that the minimum is
// at most the maximum.
txtRow.item_num_min = short.Parse(sitem_num_min_3);
    
string sitem_num_max_4 =data[4];
if(sitem_num_max_4 == null || sitem_num_max_4.Trim().Equals(string.Empty)){
sitem_num_max_4 = "0";
}
txtRow.item_num_max = short.Parse(sitem_num_max_4);
    
string sprice_5 =data[5];
if(sprice_5 == null || sprice_5.Trim().Equals(string.Empty)){
sprice_5 = "0";
}
txtRow.price = int.Parse(sprice_5);
    
string sopen_lv_6 =data[6];
if(sopen_lv_6 == null || sopen_lv_6.Trim().Equals(string.Empty)){
sopen_lv_6 = "0";
}
txtRow.open_lv = short.Parse(sopen_lv_6);
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

/// <summary>
/// Fills TXTattrribute rows from an int id at index 0 and the attrribute text at index 1.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXTattrribute gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTattrribute txtRow = row as TXTattrribute;
string sid_0 =data[0];
if(sid_0 == null || sid_0.Trim().Equals(string.Empty)){
sid_0 = "0";
}
txtRow.id = int.Parse(sid_0);
txtRow.attrribute = data[1];
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

/// <summary>
/// Fills TXTbuff rows from eleven columns. The buff name at index 1 and the description at index 6
/// are raw text, and the rest are int except turns_dec.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXTbuff gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTbuff txtRow = row as TXTbuff;
string sid_0 =data[0];
if(sid_0 == null || sid_0.Trim().Equals(string.Empty)){
sid_0 = "0";
}
txtRow.id = int.Parse(sid_0);
txtRow.buff = data[1];
    
string sbuff_type_2 =data[2];
if(sbuff_type_2 == null || sbuff_type_2.Trim().Equals(string.Empty)){
sbuff_type_2 = "0";
}
txtRow.buff_type = int.Parse(sbuff_type_2);
    
string srange_value_3 =data[3];
if(srange_value_3 == null || srange_value_3.Trim().Equals(string.Empty)){
srange_value_3 = "0";
}
txtRow.range_value = int.Parse(srange_value_3);
    
string sper_value_4 =data[4];
if(sper_value_4 == null || sper_value_4.Trim().Equals(string.Empty)){
sper_value_4 = "0";
}
txtRow.per_value = int.Parse(sper_value_4);
    
string sx_value_5 =data[5];
if(sx_value_5 == null || sx_value_5.Trim().Equals(string.Empty)){
sx_value_5 = "0";
}
txtRow.x_value = int.Parse(sx_value_5);
txtRow.description = data[6];
    
string supgrade_row_7 =data[7];
if(supgrade_row_7 == null || supgrade_row_7.Trim().Equals(string.Empty)){
supgrade_row_7 = "0";
}
txtRow.upgrade_row = int.Parse(supgrade_row_7);
    
string sincrease_8 =data[8];
if(sincrease_8 == null || sincrease_8.Trim().Equals(string.Empty)){
sincrease_8 = "0";
}
txtRow.increase = int.Parse(sincrease_8);
    
string supgrade_value_9 =data[9];
if(supgrade_value_9 == null || supgrade_value_9.Trim().Equals(string.Empty)){
supgrade_value_9 = "0";
}
txtRow.upgrade_value = int.Parse(supgrade_value_9);
    
string sturns_dec_10 =data[10];
if(sturns_dec_10 == null || sturns_dec_10.Trim().Equals(string.Empty)){
sturns_dec_10 = "0";
}
// turns_dec is sbyte, so it accepts only -128 to 127, and a blank cell gives 0.
txtRow.turns_dec = sbyte.Parse(sturns_dec_10);
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}

/// <summary>
/// Uses the same ReadTXT call as the other overloads, but its executer only casts the row and
/// assigns no fields from the data cells.
/// </summary>
public static void Load(string path, GTXTStorage storage, TXTFactory.TXTbuff_trans gtxt)
{
ReadRowExecuter executer = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) =>{
TXTbuff_trans txtRow = row as TXTbuff_trans;
});
GTXTStorage.ReadTXT(path, storage, gtxt, executer);
}
}//end of class TXTFactory
}
}
