/*
 * Each Load overload builds a ReadRowExecuter delegate that copies one row's string cells onto the
 * fields of one table-row type, then passes the path, storage, table object and that delegate to
 * GTXTStorage.ReadTXT. The C# compiler picks the overload from the static type of the third
 * argument, so each table type has its own column layout. Cells are read strictly by position, so
 * the column order in a file must match the index order used here. Numeric cells that are null,
 * empty or whitespace-only become "0" before parsing, while text cells are copied unchanged. A
 * non-numeric cell, or a value too large for the field's integer type, makes Parse throw.
 */
using System;
namespace g.txt
{
	public abstract partial class TXTFactory
	{
		/// <summary>
		/// Growth table layout has eleven cells, indices 0 to 10. The first nine are integers and
		/// the last two are text. Because mapping is positional, inserting a column in the file
		/// shifts every later field by one.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTgrowth gtxt)
		{
			// The lambda uses only its parameters and captures nothing from Load, so each row's
			// result depends only on the row object and cell array it is given.
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						// The cast ties this handler to TXTgrowth rows. A row of any other runtime
						// type throws InvalidCastException before any field is written.
						TXTgrowth target = (TXTgrowth)row;
						string data0 = data[0];
						// Blank-cell rule repeated for every numeric cell: null, "" or "   "
						// becomes "0", so level ends up 0. Trim is used only for the test, and the
						// untrimmed text goes to Parse. By default Parse accepts leading and
						// trailing whitespace, so " 7 " gives 7, while "7a" throws
						// FormatException.
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.level = int.Parse(data0);
						string data1 = data[1];
						if(data1 == null || data1.Trim().Equals(string.Empty)){
							data1 = "0";
						}
						target.gem = int.Parse(data1);
						string data2 = data[2];
						if(data2 == null || data2.Trim().Equals(string.Empty)){
							data2 = "0";
						}
						target.money = int.Parse(data2);
						string data3 = data[3];
						if(data3 == null || data3.Trim().Equals(string.Empty)){
							data3 = "0";
						}
						target.item1 = int.Parse(data3);
						string data4 = data[4];
						if(data4 == null || data4.Trim().Equals(string.Empty)){
							data4 = "0";
						}
						// sbyte covers -128 to 127. A cell of "100" parses, but "200" makes
						// sbyte.Parse throw OverflowException. item_num2 and item_num3 below
						// follow the same limit.
						target.item_num1 = sbyte.Parse(data4);
						string data5 = data[5];
						if(data5 == null || data5.Trim().Equals(string.Empty)){
							data5 = "0";
						}
						target.item2 = int.Parse(data5);
						string data6 = data[6];
						if(data6 == null || data6.Trim().Equals(string.Empty)){
							data6 = "0";
						}
						target.item_num2 = sbyte.Parse(data6);
						string data7 = data[7];
						if(data7 == null || data7.Trim().Equals(string.Empty)){
							data7 = "0";
						}
						target.item3 = int.Parse(data7);
						string data8 = data[8];
						if(data8 == null || data8.Trim().Equals(string.Empty)){
							data8 = "0";
						}
						target.item_num3 = sbyte.Parse(data8);
						// Text cells skip the blank-cell rule, so an empty title or desc stays
						// whatever string the reader supplied rather than becoming "0".
						target.title = data[9];
						target.desc = data[10];
					});
			// Load does nothing besides building the handler and passing it here, so what happens
			// to the filled rows and the storage is decided inside ReadTXT.
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Help-button layout has three cells: id and group are int at 0 and 1, and loc is text at
		/// 2. A row with fewer than three cells throws IndexOutOfRangeException on the first
		/// missing index.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXThelp_button gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXThelp_button target = (TXThelp_button)row;
						string data0 = data[0];
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.id = int.Parse(data0);
						string data1 = data[1];
						if(data1 == null || data1.Trim().Equals(string.Empty)){
							data1 = "0";
						}
						target.group = int.Parse(data1);
						// loc is stored as raw text with no lookup or validation at this point.
						target.loc = data[2];
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Help-category layout has two cells. id is a short, so a number outside -32768 to 32767
		/// throws OverflowException. A blank id becomes 0 like any other numeric cell.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXThelp_category gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXThelp_category target = (TXThelp_category)row;
						string data0 = data[0];
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.id = short.Parse(data0);
						target.text = data[1];
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Help-content layout has four cells: int id, short category_id, then title and text.
		/// category_id uses the same short type as TXThelp_category.id, but this handler does not
		/// check that the referenced category exists.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXThelp_content gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXThelp_content target = (TXThelp_content)row;
						string data0 = data[0];
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.id = int.Parse(data0);
						string data1 = data[1];
						if(data1 == null || data1.Trim().Equals(string.Empty)){
							data1 = "0";
						}
						// A blank category_id becomes 0, so content rows with an empty category
						// cell all share category 0.
						target.category_id = short.Parse(data1);
						target.title = data[2];
						target.text = data[3];
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Purchase layout has ten cells. Index 0 is a short id, indices 1 to 4 are text, 5 to 7
		/// are int amounts, 8 is an sbyte type, and 9 is text.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTiap gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTiap target = (TXTiap)row;
						string data0 = data[0];
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.id = short.Parse(data0);
						// The platform product ids, name and description are copied verbatim, so
						// surrounding spaces in the file are kept.
						target.iap_id_ios = data[1];
						target.iap_id_android = data[2];
						target.iapname = data[3];
						target.iapdesc = data[4];
						string data5 = data[5];
						if(data5 == null || data5.Trim().Equals(string.Empty)){
							data5 = "0";
						}
						target.gem_pay = int.Parse(data5);
						string data6 = data[6];
						if(data6 == null || data6.Trim().Equals(string.Empty)){
							data6 = "0";
						}
						target.gem = int.Parse(data6);
						string data7 = data[7];
						if(data7 == null || data7.Trim().Equals(string.Empty)){
							data7 = "0";
						}
						target.money = int.Parse(data7);
						string data8 = data[8];
						if(data8 == null || data8.Trim().Equals(string.Empty)){
							data8 = "0";
						}
						// type is an sbyte, so values above 127 throw OverflowException. A blank
						// cell gives type 0.
						target.type = sbyte.Parse(data8);
						target.icon = data[9];
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// This handler only casts each row and copies no cells. Rows read through this overload
		/// therefore keep whatever values their type starts with, though the cast still requires
		/// the row to be a TXTiap_bk.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTiap_bk gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTiap_bk target = (TXTiap_bk)row;
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Purchase-event layout has eight cells: short event_id and iap_id, text event_desc, short
		/// event_times, text start and end, then int extra_gem_pay and extra_gem.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTiap_event gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTiap_event target = (TXTiap_event)row;
						string data0 = data[0];
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.event_id = short.Parse(data0);
						string data1 = data[1];
						if(data1 == null || data1.Trim().Equals(string.Empty)){
							data1 = "0";
						}
						// iap_id is parsed as a short, the same width as TXTiap.id, but the link
						// between the two tables is not checked here.
						target.iap_id = short.Parse(data1);
						target.event_desc = data[2];
						string data3 = data[3];
						if(data3 == null || data3.Trim().Equals(string.Empty)){
							data3 = "0";
						}
						target.event_times = short.Parse(data3);
						// event_start and event_end stay as raw strings. No date parsing happens
						// in this handler, so the text format is left to whatever code later reads
						// these fields.
						target.event_start = data[4];
						target.event_end = data[5];
						string data6 = data[6];
						if(data6 == null || data6.Trim().Equals(string.Empty)){
							data6 = "0";
						}
						target.extra_gem_pay = int.Parse(data6);
						string data7 = data[7];
						if(data7 == null || data7.Trim().Equals(string.Empty)){
							data7 = "0";
						}
						target.extra_gem = int.Parse(data7);
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Item layout is the widest numeric table, 32 cells at indices 0 to 31. Index 4 is a flag,
		/// indices 1 and 2 are text, and every other cell is a number of type int, short or sbyte.
		/// A row shorter than 32 cells throws IndexOutOfRangeException when it reaches the first
		/// missing index.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTitem gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTitem target = (TXTitem)row;
						string data0 = data[0];
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.item_id = int.Parse(data0);
						target.name = data[1];
						target.description = data[2];
						string data3 = data[3];
						if(data3 == null || data3.Trim().Equals(string.Empty)){
							data3 = "0";
						}
						target.icon = int.Parse(data3);
						// The flag is true only for the exact strings "1", "TRUE" or "true". The
						// match is case-sensitive and untrimmed, so "True", " 1" or "yes" all give
						// false, and a blank cell gives false as well.
						bool data4 = (data[4].Equals("1") || data[4].Equals("TRUE") || data[4].Equals("true"));
						target.icon_layout = data4;
						string data5 = data[5];
						if(data5 == null || data5.Trim().Equals(string.Empty)){
							data5 = "0";
						}
						// type and rare (index 11) are sbyte, so each is limited to -128 to 127.
						target.type = sbyte.Parse(data5);
						string data6 = data[6];
						if(data6 == null || data6.Trim().Equals(string.Empty)){
							data6 = "0";
						}
						// max_stack, price and the three sell values are full int values, parsed
						// independently with no cross-check between them.
						target.max_stack = int.Parse(data6);
						string data7 = data[7];
						if(data7 == null || data7.Trim().Equals(string.Empty)){
							data7 = "0";
						}
						target.price = int.Parse(data7);
						string data8 = data[8];
						if(data8 == null || data8.Trim().Equals(string.Empty)){
							data8 = "0";
						}
						target.sell_gold = int.Parse(data8);
						string data9 = data[9];
						if(data9 == null || data9.Trim().Equals(string.Empty)){
							data9 = "0";
						}
						target.sell_mithril = int.Parse(data9);
						string data10 = data[10];
						if(data10 == null || data10.Trim().Equals(string.Empty)){
							data10 = "0";
						}
						target.sell_token = int.Parse(data10);
						string data11 = data[11];
						if(data11 == null || data11.Trim().Equals(string.Empty)){
							data11 = "0";
						}
						target.rare = sbyte.Parse(data11);
						string data12 = data[12];
						if(data12 == null || data12.Trim().Equals(string.Empty)){
							data12 = "0";
						}
						target.character_exp = int.Parse(data12);
						string data13 = data[13];
						if(data13 == null || data13.Trim().Equals(string.Empty)){
							data13 = "0";
						}
						// exp is a short here while character_exp is an int. A cell of "40000" is
						// fine for character_exp but throws OverflowException for exp.
						target.exp = short.Parse(data13);
						string data14 = data[14];
						if(data14 == null || data14.Trim().Equals(string.Empty)){
							data14 = "0";
						}
						target.effect_gold = int.Parse(data14);
						string data15 = data[15];
						if(data15 == null || data15.Trim().Equals(string.Empty)){
							data15 = "0";
						}
						// skill_point_type is sbyte and skill_point is short. A blank cell in
						// either gives 0.
						target.skill_point_type = sbyte.Parse(data15);
						string data16 = data[16];
						if(data16 == null || data16.Trim().Equals(string.Empty)){
							data16 = "0";
						}
						target.skill_point = short.Parse(data16);
						string data17 = data[17];
						if(data17 == null || data17.Trim().Equals(string.Empty)){
							data17 = "0";
						}
						target.use_effect = sbyte.Parse(data17);
						string data18 = data[18];
						if(data18 == null || data18.Trim().Equals(string.Empty)){
							data18 = "0";
						}
						// value_a to value_c are three int cells at 18 to 20, parsed alike with no
						// dependence on use_effect.
						target.value_a = int.Parse(data18);
						string data19 = data[19];
						if(data19 == null || data19.Trim().Equals(string.Empty)){
							data19 = "0";
						}
						target.value_b = int.Parse(data19);
						string data20 = data[20];
						if(data20 == null || data20.Trim().Equals(string.Empty)){
							data20 = "0";
						}
						target.value_c = int.Parse(data20);
						string data21 = data[21];
						if(data21 == null || data21.Trim().Equals(string.Empty)){
							data21 = "0";
						}
						// The five enc_ values occupy indices 21 to 25 in a fixed order: hp, str,
						// def, int, res. Swapping two columns in the file would silently swap the
						// stats.
						target.enc_hp = int.Parse(data21);
						string data22 = data[22];
						if(data22 == null || data22.Trim().Equals(string.Empty)){
							data22 = "0";
						}
						target.enc_str = int.Parse(data22);
						string data23 = data[23];
						if(data23 == null || data23.Trim().Equals(string.Empty)){
							data23 = "0";
						}
						target.enc_def = int.Parse(data23);
						string data24 = data[24];
						if(data24 == null || data24.Trim().Equals(string.Empty)){
							data24 = "0";
						}
						target.enc_int = int.Parse(data24);
						string data25 = data[25];
						if(data25 == null || data25.Trim().Equals(string.Empty)){
							data25 = "0";
						}
						target.enc_res = int.Parse(data25);
						string data26 = data[26];
						if(data26 == null || data26.Trim().Equals(string.Empty)){
							data26 = "0";
						}
						// search_1 to search_6 are short values at indices 26 to 31. Index 31 is
						// the last cell this handler reads.
						target.search_1 = short.Parse(data26);
						string data27 = data[27];
						if(data27 == null || data27.Trim().Equals(string.Empty)){
							data27 = "0";
						}
						target.search_2 = short.Parse(data27);
						string data28 = data[28];
						if(data28 == null || data28.Trim().Equals(string.Empty)){
							data28 = "0";
						}
						target.search_3 = short.Parse(data28);
						string data29 = data[29];
						if(data29 == null || data29.Trim().Equals(string.Empty)){
							data29 = "0";
						}
						target.search_4 = short.Parse(data29);
						string data30 = data[30];
						if(data30 == null || data30.Trim().Equals(string.Empty)){
							data30 = "0";
						}
						target.search_5 = short.Parse(data30);
						string data31 = data[31];
						if(data31 == null || data31.Trim().Equals(string.Empty)){
							data31 = "0";
						}
						target.search_6 = short.Parse(data31);
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Market layout has six numeric cells. id and item_id are int, and the remaining four are
		/// sbyte, so each of those four must lie between -128 and 127.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTitemmarket gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTitemmarket target = (TXTitemmarket)row;
						string data0 = data[0];
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.id = int.Parse(data0);
						string data1 = data[1];
						if(data1 == null || data1.Trim().Equals(string.Empty)){
							data1 = "0";
						}
						// item_id is parsed as an int like TXTitem.item_id, but no lookup against
						// the item table happens here.
						target.item_id = int.Parse(data1);
						string data2 = data[2];
						if(data2 == null || data2.Trim().Equals(string.Empty)){
							data2 = "0";
						}
						target.item_type = sbyte.Parse(data2);
						string data3 = data[3];
						if(data3 == null || data3.Trim().Equals(string.Empty)){
							data3 = "0";
						}
						// min and max are parsed separately with no comparison, so a row with min
						// 5 and max 2 loads as written.
						target.item_num_min = sbyte.Parse(data3);
						string data4 = data[4];
						if(data4 == null || data4.Trim().Equals(string.Empty)){
							data4 = "0";
						}
						target.item_num_max = sbyte.Parse(data4);
						string data5 = data[5];
						if(data5 == null || data5.Trim().Equals(string.Empty)){
							data5 = "0";
						}
						target.currency_type = sbyte.Parse(data5);
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Language layouts have two text cells, locid at 0 and value at 1, both copied verbatim.
		/// This overload and the next two differ only in the row type.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTlanguage_cn gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTlanguage_cn target = (TXTlanguage_cn)row;
						target.locid = data[0];
						target.value = data[1];
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Same two-cell layout as TXTlanguage_cn, bound to TXTlanguage_en rows.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTlanguage_en gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTlanguage_en target = (TXTlanguage_en)row;
						target.locid = data[0];
						target.value = data[1];
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Same two-cell layout as the other language tables, bound to TXTlanguage_jp rows.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTlanguage_jp gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTlanguage_jp target = (TXTlanguage_jp)row;
						target.locid = data[0];
						target.value = data[1];
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Level layout has 37 cells, indices 0 to 36. Numbers and text are interleaved: name at 4,
		/// quick_clear_consume at 9, stage_pic at 27, and the mission values at 29, 31 and 33 are
		/// text, while every other cell is numeric.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTlevel gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTlevel target = (TXTlevel)row;
						string data0 = data[0];
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.id = int.Parse(data0);
						string data1 = data[1];
						if(data1 == null || data1.Trim().Equals(string.Empty)){
							data1 = "0";
						}
						// pre_id is an int like id. A blank cell gives 0, which this handler does
						// not check against any id.
						target.pre_id = int.Parse(data1);
						string data2 = data[2];
						if(data2 == null || data2.Trim().Equals(string.Empty)){
							data2 = "0";
						}
						// hard_mark and story_mark are sbyte, as are the two per-day counters at 7
						// and 8, so each allows -128 to 127.
						target.hard_mark = sbyte.Parse(data2);
						string data3 = data[3];
						if(data3 == null || data3.Trim().Equals(string.Empty)){
							data3 = "0";
						}
						target.story_mark = sbyte.Parse(data3);
						target.name = data[4];
						string data5 = data[5];
						if(data5 == null || data5.Trim().Equals(string.Empty)){
							data5 = "0";
						}
						target.difficulty = int.Parse(data5);
						string data6 = data[6];
						if(data6 == null || data6.Trim().Equals(string.Empty)){
							data6 = "0";
						}
						target.cost = int.Parse(data6);
						string data7 = data[7];
						if(data7 == null || data7.Trim().Equals(string.Empty)){
							data7 = "0";
						}
						target.clear_times_per_day = sbyte.Parse(data7);
						string data8 = data[8];
						if(data8 == null || data8.Trim().Equals(string.Empty)){
							data8 = "0";
						}
						target.quick_clear_times_per_day = sbyte.Parse(data8);
						// quick_clear_consume is kept as text, so any structure inside it is not
						// parsed here.
						target.quick_clear_consume = data[9];
						string data10 = data[10];
						if(data10 == null || data10.Trim().Equals(string.Empty)){
							data10 = "0";
						}
						target.exp = int.Parse(data10);
						string data11 = data[11];
						if(data11 == null || data11.Trim().Equals(string.Empty)){
							data11 = "0";
						}
						target.play_exp = int.Parse(data11);
						string data12 = data[12];
						if(data12 == null || data12.Trim().Equals(string.Empty)){
							data12 = "0";
						}
						target.money = int.Parse(data12);
						string data13 = data[13];
						if(data13 == null || data13.Trim().Equals(string.Empty)){
							data13 = "0";
						}
						// enemy_wave_1 to enemy_wave_10 sit at indices 13 to 22. A blank wave cell
						// becomes 0, so a level with three waves might fill 13 to 15 and leave 16
						// to 22 empty, giving zeros.
						target.enemy_wave_1 = int.Parse(data13);
						string data14 = data[14];
						if(data14 == null || data14.Trim().Equals(string.Empty)){
							data14 = "0";
						}
						target.enemy_wave_2 = int.Parse(data14);
						string data15 = data[15];
						if(data15 == null || data15.Trim().Equals(string.Empty)){
							data15 = "0";
						}
						target.enemy_wave_3 = int.Parse(data15);
						string data16 = data[16];
						if(data16 == null || data16.Trim().Equals(string.Empty)){
							data16 = "0";
						}
						target.enemy_wave_4 = int.Parse(data16);
						string data17 = data[17];
						if(data17 == null || data17.Trim().Equals(string.Empty)){
							data17 = "0";
						}
						target.enemy_wave_5 = int.Parse(data17);
						string data18 = data[18];
						if(data18 == null || data18.Trim().Equals(string.Empty)){
							data18 = "0";
						}
						target.enemy_wave_6 = int.Parse(data18);
						string data19 = data[19];
						if(data19 == null || data19.Trim().Equals(string.Empty)){
							data19 = "0";
						}
						target.enemy_wave_7 = int.Parse(data19);
						string data20 = data[20];
						if(data20 == null || data20.Trim().Equals(string.Empty)){
							data20 = "0";
						}
						target.enemy_wave_8 = int.Parse(data20);
						string data21 = data[21];
						if(data21 == null || data21.Trim().Equals(string.Empty)){
							data21 = "0";
						}
						target.enemy_wave_9 = int.Parse(data21);
						string data22 = data[22];
						if(data22 == null || data22.Trim().Equals(string.Empty)){
							data22 = "0";
						}
						target.enemy_wave_10 = int.Parse(data22);
						string data23 = data[23];
						if(data23 == null || data23.Trim().Equals(string.Empty)){
							data23 = "0";
						}
						// drop_icon1 to drop_icon4 are int values at 23 to 26. Blank cells give 0.
						target.drop_icon1 = int.Parse(data23);
						string data24 = data[24];
						if(data24 == null || data24.Trim().Equals(string.Empty)){
							data24 = "0";
						}
						target.drop_icon2 = int.Parse(data24);
						string data25 = data[25];
						if(data25 == null || data25.Trim().Equals(string.Empty)){
							data25 = "0";
						}
						target.drop_icon3 = int.Parse(data25);
						string data26 = data[26];
						if(data26 == null || data26.Trim().Equals(string.Empty)){
							data26 = "0";
						}
						target.drop_icon4 = int.Parse(data26);
						// stage_pic is text sitting between numeric columns, so it is copied raw
						// while its neighbours go through the blank-cell rule.
						target.stage_pic = data[27];
						string data28 = data[28];
						if(data28 == null || data28.Trim().Equals(string.Empty)){
							data28 = "0";
						}
						// Mission columns alternate between an int id and a text value: (28, 29),
						// (30, 31), (32, 33). The three int awards follow at 34 to 36.
						target.mission1_id = int.Parse(data28);
						target.mission1_value = data[29];
						string data30 = data[30];
						if(data30 == null || data30.Trim().Equals(string.Empty)){
							data30 = "0";
						}
						target.mission2_id = int.Parse(data30);
						target.mission2_value = data[31];
						string data32 = data[32];
						if(data32 == null || data32.Trim().Equals(string.Empty)){
							data32 = "0";
						}
						target.mission3_id = int.Parse(data32);
						target.mission3_value = data[33];
						string data34 = data[34];
						if(data34 == null || data34.Trim().Equals(string.Empty)){
							data34 = "0";
						}
						target.mission1_award = int.Parse(data34);
						string data35 = data[35];
						if(data35 == null || data35.Trim().Equals(string.Empty)){
							data35 = "0";
						}
						target.mission2_award = int.Parse(data35);
						string data36 = data[36];
						if(data36 == null || data36.Trim().Equals(string.Empty)){
							data36 = "0";
						}
						// mission3_award at index 36 is the last cell read, so a level row needs
						// at least 37 cells.
						target.mission3_award = int.Parse(data36);
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Activity-level layout has 23 cells, indices 0 to 22. It shares the wave block with
		/// TXTlevel but at different indices, 12 to 21, and ends with stage_pic at 22.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTlevelactivity gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTlevelactivity target = (TXTlevelactivity)row;
						string data0 = data[0];
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.id = int.Parse(data0);
						target.name = data[1];
						string data2 = data[2];
						if(data2 == null || data2.Trim().Equals(string.Empty)){
							data2 = "0";
						}
						target.group = int.Parse(data2);
						// begin_time and end_time are stored as raw strings with no date parsing
						// in this handler.
						target.begin_time = data[3];
						target.end_time = data[4];
						string data5 = data[5];
						if(data5 == null || data5.Trim().Equals(string.Empty)){
							data5 = "0";
						}
						// limit is a short. A blank cell gives 0.
						target.limit = short.Parse(data5);
						target.description = data[6];
						string data7 = data[7];
						if(data7 == null || data7.Trim().Equals(string.Empty)){
							data7 = "0";
						}
						target.difficulty = int.Parse(data7);
						string data8 = data[8];
						if(data8 == null || data8.Trim().Equals(string.Empty)){
							data8 = "0";
						}
						// cost is a short here but an int in TXTlevel. A cost above 32767 loads
						// for a level row but throws OverflowException for an activity row.
						target.cost = short.Parse(data8);
						string data9 = data[9];
						if(data9 == null || data9.Trim().Equals(string.Empty)){
							data9 = "0";
						}
						target.exp = int.Parse(data9);
						string data10 = data[10];
						if(data10 == null || data10.Trim().Equals(string.Empty)){
							data10 = "0";
						}
						target.play_exp = int.Parse(data10);
						string data11 = data[11];
						if(data11 == null || data11.Trim().Equals(string.Empty)){
							data11 = "0";
						}
						target.money = int.Parse(data11);
						string data12 = data[12];
						if(data12 == null || data12.Trim().Equals(string.Empty)){
							data12 = "0";
						}
						// Waves here start at index 12, one cell earlier than the level table's
						// 13, because this layout has no pre_id or mark columns.
						target.enemy_wave_1 = int.Parse(data12);
						string data13 = data[13];
						if(data13 == null || data13.Trim().Equals(string.Empty)){
							data13 = "0";
						}
						target.enemy_wave_2 = int.Parse(data13);
						string data14 = data[14];
						if(data14 == null || data14.Trim().Equals(string.Empty)){
							data14 = "0";
						}
						target.enemy_wave_3 = int.Parse(data14);
						string data15 = data[15];
						if(data15 == null || data15.Trim().Equals(string.Empty)){
							data15 = "0";
						}
						target.enemy_wave_4 = int.Parse(data15);
						string data16 = data[16];
						if(data16 == null || data16.Trim().Equals(string.Empty)){
							data16 = "0";
						}
						target.enemy_wave_5 = int.Parse(data16);
						string data17 = data[17];
						if(data17 == null || data17.Trim().Equals(string.Empty)){
							data17 = "0";
						}
						target.enemy_wave_6 = int.Parse(data17);
						string data18 = data[18];
						if(data18 == null || data18.Trim().Equals(string.Empty)){
							data18 = "0";
						}
						target.enemy_wave_7 = int.Parse(data18);
						string data19 = data[19];
						if(data19 == null || data19.Trim().Equals(string.Empty)){
							data19 = "0";
						}
						target.enemy_wave_8 = int.Parse(data19);
						string data20 = data[20];
						if(data20 == null || data20.Trim().Equals(string.Empty)){
							data20 = "0";
						}
						target.enemy_wave_9 = int.Parse(data20);
						string data21 = data[21];
						if(data21 == null || data21.Trim().Equals(string.Empty)){
							data21 = "0";
						}
						target.enemy_wave_10 = int.Parse(data21);
						target.stage_pic = data[22];
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Daily-level layout has 36 cells, indices 0 to 35. It has ten fixed numeric waves at 16
		/// to 25, then ten random-wave text cells at 26 to 35.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTleveldaily gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTleveldaily target = (TXTleveldaily)row;
						string data0 = data[0];
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.id = int.Parse(data0);
						target.name = data[1];
						string data2 = data[2];
						if(data2 == null || data2.Trim().Equals(string.Empty)){
							data2 = "0";
						}
						// cond_weekday is an sbyte, parsed as a plain number. A blank cell becomes
						// 0, and the value is not checked against any day range.
						target.cond_weekday = sbyte.Parse(data2);
						string data3 = data[3];
						if(data3 == null || data3.Trim().Equals(string.Empty)){
							data3 = "0";
						}
						target.limit = short.Parse(data3);
						string data4 = data[4];
						if(data4 == null || data4.Trim().Equals(string.Empty)){
							data4 = "0";
						}
						target.type = sbyte.Parse(data4);
						string data5 = data[5];
						if(data5 == null || data5.Trim().Equals(string.Empty)){
							data5 = "0";
						}
						target.group = int.Parse(data5);
						string data6 = data[6];
						if(data6 == null || data6.Trim().Equals(string.Empty)){
							data6 = "0";
						}
						// The entry requirement is an int item id at 6 and an sbyte count at 7.
						// Counts above 127 throw OverflowException.
						target.enter_need_item_id = int.Parse(data6);
						string data7 = data[7];
						if(data7 == null || data7.Trim().Equals(string.Empty)){
							data7 = "0";
						}
						target.enter_need_item_num = sbyte.Parse(data7);
						string data8 = data[8];
						if(data8 == null || data8.Trim().Equals(string.Empty)){
							data8 = "0";
						}
						target.enter_time_limit = int.Parse(data8);
						target.description = data[9];
						string data10 = data[10];
						if(data10 == null || data10.Trim().Equals(string.Empty)){
							data10 = "0";
						}
						target.difficulty = int.Parse(data10);
						string data11 = data[11];
						if(data11 == null || data11.Trim().Equals(string.Empty)){
							data11 = "0";
						}
						// player_level_limit and cost are short values at 11 and 12, with the same
						// ±32767 ceiling as other short fields.
						target.player_level_limit = short.Parse(data11);
						string data12 = data[12];
						if(data12 == null || data12.Trim().Equals(string.Empty)){
							data12 = "0";
						}
						target.cost = short.Parse(data12);
						string data13 = data[13];
						if(data13 == null || data13.Trim().Equals(string.Empty)){
							data13 = "0";
						}
						target.exp = int.Parse(data13);
						string data14 = data[14];
						if(data14 == null || data14.Trim().Equals(string.Empty)){
							data14 = "0";
						}
						target.play_exp = int.Parse(data14);
						string data15 = data[15];
						if(data15 == null || data15.Trim().Equals(string.Empty)){
							data15 = "0";
						}
						target.money = int.Parse(data15);
						string data16 = data[16];
						if(data16 == null || data16.Trim().Equals(string.Empty)){
							data16 = "0";
						}
						// Fixed waves enemy_wave_1 to enemy_wave_10 use indices 16 to 25, three
						// later than in the event and activity tables, because of the extra
						// entry-condition columns.
						target.enemy_wave_1 = int.Parse(data16);
						string data17 = data[17];
						if(data17 == null || data17.Trim().Equals(string.Empty)){
							data17 = "0";
						}
						target.enemy_wave_2 = int.Parse(data17);
						string data18 = data[18];
						if(data18 == null || data18.Trim().Equals(string.Empty)){
							data18 = "0";
						}
						target.enemy_wave_3 = int.Parse(data18);
						string data19 = data[19];
						if(data19 == null || data19.Trim().Equals(string.Empty)){
							data19 = "0";
						}
						target.enemy_wave_4 = int.Parse(data19);
						string data20 = data[20];
						if(data20 == null || data20.Trim().Equals(string.Empty)){
							data20 = "0";
						}
						target.enemy_wave_5 = int.Parse(data20);
						string data21 = data[21];
						if(data21 == null || data21.Trim().Equals(string.Empty)){
							data21 = "0";
						}
						target.enemy_wave_6 = int.Parse(data21);
						string data22 = data[22];
						if(data22 == null || data22.Trim().Equals(string.Empty)){
							data22 = "0";
						}
						target.enemy_wave_7 = int.Parse(data22);
						string data23 = data[23];
						if(data23 == null || data23.Trim().Equals(string.Empty)){
							data23 = "0";
						}
						target.enemy_wave_8 = int.Parse(data23);
						string data24 = data[24];
						if(data24 == null || data24.Trim().Equals(string.Empty)){
							data24 = "0";
						}
						target.enemy_wave_9 = int.Parse(data24);
						string data25 = data[25];
						if(data25 == null || data25.Trim().Equals(string.Empty)){
							data25 = "0";
						}
						target.enemy_wave_10 = int.Parse(data25);
						// Random waves are copied as raw text, unlike the fixed waves. An empty
						// cell stays empty rather than becoming "0", and any list format inside it
						// is not parsed here.
						target.random_enemy_wave_1 = data[26];
						target.random_enemy_wave_2 = data[27];
						target.random_enemy_wave_3 = data[28];
						target.random_enemy_wave_4 = data[29];
						target.random_enemy_wave_5 = data[30];
						target.random_enemy_wave_6 = data[31];
						target.random_enemy_wave_7 = data[32];
						target.random_enemy_wave_8 = data[33];
						target.random_enemy_wave_9 = data[34];
						target.random_enemy_wave_10 = data[35];
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

		/// <summary>
		/// Event-level layout has 22 cells, indices 0 to 21. Its columns match TXTlevelactivity up
		/// to the waves, except that index 3 holds cond_event and index 4 an int period instead of
		/// begin and end times. There is no stage_pic column.
		/// </summary>
		public static void Load(string path, GTXTStorage storage, TXTlevelevent gtxt)
		{
			ReadRowExecuter handler = new ReadRowExecuter((GTXT row, string[] fieldsName, string[] data) => {
						TXTlevelevent target = (TXTlevelevent)row;
						string data0 = data[0];
						if(data0 == null || data0.Trim().Equals(string.Empty)){
							data0 = "0";
						}
						target.id = int.Parse(data0);
						target.name = data[1];
						string data2 = data[2];
						if(data2 == null || data2.Trim().Equals(string.Empty)){
							data2 = "0";
						}
						target.group = int.Parse(data2);
						// cond_event is kept as text with no parsing, while period next to it is a
						// blank-to-zero int.
						target.cond_event = data[3];
						string data4 = data[4];
						if(data4 == null || data4.Trim().Equals(string.Empty)){
							data4 = "0";
						}
						target.period = int.Parse(data4);
						string data5 = data[5];
						if(data5 == null || data5.Trim().Equals(string.Empty)){
							data5 = "0";
						}
						target.limit = short.Parse(data5);
						target.description = data[6];
						string data7 = data[7];
						if(data7 == null || data7.Trim().Equals(string.Empty)){
							data7 = "0";
						}
						target.difficulty = int.Parse(data7);
						string data8 = data[8];
						if(data8 == null || data8.Trim().Equals(string.Empty)){
							data8 = "0";
						}
						// cost is a short, matching TXTlevelactivity and TXTleveldaily rather than
						// TXTlevel.
						target.cost = short.Parse(data8);
						string data9 = data[9];
						if(data9 == null || data9.Trim().Equals(string.Empty)){
							data9 = "0";
						}
						target.exp = int.Parse(data9);
						string data10 = data[10];
						if(data10 == null || data10.Trim().Equals(string.Empty)){
							data10 = "0";
						}
						target.play_exp = int.Parse(data10);
						string data11 = data[11];
						if(data11 == null || data11.Trim().Equals(string.Empty)){
							data11 = "0";
						}
						target.money = int.Parse(data11);
						string data12 = data[12];
						if(data12 == null || data12.Trim().Equals(string.Empty)){
							data12 = "0";
						}
						target.enemy_wave_1 = int.Parse(data12);
						string data13 = data[13];
						if(data13 == null || data13.Trim().Equals(string.Empty)){
							data13 = "0";
						}
						target.enemy_wave_2 = int.Parse(data13);
						string data14 = data[14];
						if(data14 == null || data14.Trim().Equals(string.Empty)){
							data14 = "0";
						}
						target.enemy_wave_3 = int.Parse(data14);
						string data15 = data[15];
						if(data15 == null || data15.Trim().Equals(string.Empty)){
							data15 = "0";
						}
						target.enemy_wave_4 = int.Parse(data15);
						string data16 = data[16];
						if(data16 == null || data16.Trim().Equals(string.Empty)){
							data16 = "0";
						}
						target.enemy_wave_5 = int.Parse(data16);
						string data17 = data[17];
						if(data17 == null || data17.Trim().Equals(string.Empty)){
							data17 = "0";
						}
						target.enemy_wave_6 = int.Parse(data17);
						string data18 = data[18];
						if(data18 == null || data18.Trim().Equals(string.Empty)){
							data18 = "0";
						}
						target.enemy_wave_7 = int.Parse(data18);
						string data19 = data[19];
						if(data19 == null || data19.Trim().Equals(string.Empty)){
							data19 = "0";
						}
						target.enemy_wave_8 = int.Parse(data19);
						string data20 = data[20];
						if(data20 == null || data20.Trim().Equals(string.Empty)){
							data20 = "0";
						}
						target.enemy_wave_9 = int.Parse(data20);
						string data21 = data[21];
						if(data21 == null || data21.Trim().Equals(string.Empty)){
							data21 = "0";
						}
						// enemy_wave_10 at index 21 is the last cell read, so an event row needs
						// at least 22 cells.
						target.enemy_wave_10 = int.Parse(data21);
					});
			GTXTStorage.ReadTXT(path, storage, gtxt, handler);
		}

	}
}
