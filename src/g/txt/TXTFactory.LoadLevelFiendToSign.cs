/*
 * Fills typed table rows from text data by column position, with one Load overload for each row
 * type declared on the TXTFactory partial class. Each overload builds a ReadRowExecuter delegate
 * and passes it, with the path, the storage object and the typed template, to GTXTStorage.ReadTXT;
 * the delegate reaches this code only through that call. Inside the delegate the generic GTXT row
 * is cast to the overload's concrete type, and values from the data array are written into its
 * fields in a fixed index order. Numeric columns that are null, empty or only whitespace become 0
 * before parsing, while string columns are stored exactly as given.
 */
using System;

using g.txt;

namespace g.txt
{
    public abstract partial class TXTFactory
    {
        /// <summary>
        /// Reads the level table whose numeric columns are only id, type, difficulty and exp; cost,
        /// play_exp, money, the wave columns, drop icons and stage picture stay as text. Overload
        /// resolution on the third argument's static type picks this method, so passing a variable
        /// typed as a different TXTFactory row class selects a different column layout.
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTlevelfiend gtxt)
        {

            // The delegate gets one GTXT row plus the field names and the data array, and fills
            // the row in place. Assignments go strictly by index: data[0] is id, data[22] is
            // stage_pic. The array therefore needs at least 23 entries, or the first index past
            // its end throws IndexOutOfRangeException. An exception partway through leaves earlier
            // fields already set on the row.
            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                // The cast throws InvalidCastException when the row passed in is some other GTXT
                // subtype, so the rows given to the delegate must be TXTlevelfiend instances.
                TXTFactory.TXTlevelfiend txt_row = (TXTFactory.TXTlevelfiend)row;

                string fieldValue_0=data[0];
                // An empty cell is replaced with "0" before parsing, because int.Parse throws
                // FormatException on "" or null. For example "" becomes "0" and then 0, and "   "
                // trims to "" and also becomes 0. The trimmed copy is only used for this test; a
                // value such as " 12 " is passed on untrimmed, and int.Parse accepts surrounding
                // whitespace, so it still gives 12.
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                // Text that is not a whole number, such as "1.5" or "abc", throws FormatException
                // here, and values beyond the Int32 range throw OverflowException. Neither is
                // caught in this delegate.
                txt_row.id = int.Parse(fieldValue_0) ;
                // String columns get no defaulting, so an empty or null cell is stored as that
                // same empty or null value.
                txt_row.name = data[1] ;

                string fieldValue_2=data[2];
                if(fieldValue_2 == null || fieldValue_2.Trim().Equals(string.Empty)){fieldValue_2="0";}
                // The type column is stored as an sbyte, which holds only -128 to 127. A cell of
                // "200" throws OverflowException even though it would fit the int fields around
                // it.
                txt_row.type = sbyte.Parse(fieldValue_2) ;

                string fieldValue_3=data[3];
                if(fieldValue_3 == null || fieldValue_3.Trim().Equals(string.Empty)){fieldValue_3="0";}
                txt_row.difficulty = int.Parse(fieldValue_3) ;
                // In this table cost, play_exp and money are kept as raw strings, whereas other
                // level tables below parse the same names as numbers. Any conversion of these
                // values happens outside this loader.
                txt_row.cost = data[4] ;

                string fieldValue_5=data[5];
                if(fieldValue_5 == null || fieldValue_5.Trim().Equals(string.Empty)){fieldValue_5="0";}
                txt_row.exp = int.Parse(fieldValue_5) ;
                txt_row.play_exp = data[6] ;
                txt_row.money = data[7] ;
                // The ten wave columns occupy data[8] through data[17], in order, and are copied
                // as text without any check.
                txt_row.enemy_wave_1 = data[8] ;
                txt_row.enemy_wave_2 = data[9] ;
                txt_row.enemy_wave_3 = data[10] ;
                txt_row.enemy_wave_4 = data[11] ;
                txt_row.enemy_wave_5 = data[12] ;
                txt_row.enemy_wave_6 = data[13] ;
                txt_row.enemy_wave_7 = data[14] ;
                txt_row.enemy_wave_8 = data[15] ;
                txt_row.enemy_wave_9 = data[16] ;
                txt_row.enemy_wave_10 = data[17] ;
                // The four drop icon columns follow at data[18] to data[21], and the stage picture
                // closes the row at data[22].
                txt_row.drop_icon1 = data[18] ;
                txt_row.drop_icon2 = data[19] ;
                txt_row.drop_icon3 = data[20] ;
                txt_row.drop_icon4 = data[21] ;
                txt_row.stage_pic = data[22] ;

			};

            // Hands everything to GTXTStorage.ReadTXT. The delegate above runs only as far as that
            // method invokes it.
            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads a level table in which every column after id, name and description is numeric.
        /// This includes cost, play_exp, money, four item/count pairs and ten waves, 29 columns in
        /// all (data[0] to data[28]).
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTlevelinfinity gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                // The row must be a TXTlevelinfinity, otherwise the cast throws
                // InvalidCastException before any field is written.
                TXTFactory.TXTlevelinfinity txt_row = (TXTFactory.TXTlevelinfinity)row;

                string fieldValue_0=data[0];
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                txt_row.id = int.Parse(fieldValue_0) ;
                txt_row.name = data[1] ;
                txt_row.description = data[2] ;

                string fieldValue_3=data[3];
                if(fieldValue_3 == null || fieldValue_3.Trim().Equals(string.Empty)){fieldValue_3="0";}
                // Here type is at data[3], after description. It is an sbyte, so values outside
                // -128 to 127 throw OverflowException.
                txt_row.type = sbyte.Parse(fieldValue_3) ;

                string fieldValue_4=data[4];
                if(fieldValue_4 == null || fieldValue_4.Trim().Equals(string.Empty)){fieldValue_4="0";}
                // sequence is a short, limited to -32768 to 32767. For example "40000" throws
                // OverflowException, and an empty cell becomes 0.
                txt_row.sequence = short.Parse(fieldValue_4) ;

                string fieldValue_5=data[5];
                if(fieldValue_5 == null || fieldValue_5.Trim().Equals(string.Empty)){fieldValue_5="0";}
                txt_row.difficulty = int.Parse(fieldValue_5) ;

                string fieldValue_6=data[6];
                if(fieldValue_6 == null || fieldValue_6.Trim().Equals(string.Empty)){fieldValue_6="0";}
                // Unlike the fiend table, cost here is parsed into a short, so an empty cell
                // yields 0 rather than an empty string.
                txt_row.cost = short.Parse(fieldValue_6) ;

                string fieldValue_7=data[7];
                if(fieldValue_7 == null || fieldValue_7.Trim().Equals(string.Empty)){fieldValue_7="0";}
                txt_row.exp = int.Parse(fieldValue_7) ;

                string fieldValue_8=data[8];
                if(fieldValue_8 == null || fieldValue_8.Trim().Equals(string.Empty)){fieldValue_8="0";}
                txt_row.play_exp = int.Parse(fieldValue_8) ;

                string fieldValue_9=data[9];
                if(fieldValue_9 == null || fieldValue_9.Trim().Equals(string.Empty)){fieldValue_9="0";}
                txt_row.money = int.Parse(fieldValue_9) ;

                string fieldValue_10=data[10];
                if(fieldValue_10 == null || fieldValue_10.Trim().Equals(string.Empty)){fieldValue_10="0";}
                // mithril is read from data[10], between money and the first item column, as an
                // int that defaults to 0.
                txt_row.mithril = int.Parse(fieldValue_10) ;

                string fieldValue_11=data[11];
                if(fieldValue_11 == null || fieldValue_11.Trim().Equals(string.Empty)){fieldValue_11="0";}
                // Items come as id/count pairs: ids at data[11], 13, 15 and 17 as ints, counts at
                // data[12], 14, 16 and 18 as shorts. A blank pair such as "" and "" reads as item
                // 0 with count 0.
                txt_row.item1 = int.Parse(fieldValue_11) ;

                string fieldValue_12=data[12];
                if(fieldValue_12 == null || fieldValue_12.Trim().Equals(string.Empty)){fieldValue_12="0";}
                txt_row.item_num1 = short.Parse(fieldValue_12) ;

                string fieldValue_13=data[13];
                if(fieldValue_13 == null || fieldValue_13.Trim().Equals(string.Empty)){fieldValue_13="0";}
                txt_row.item2 = int.Parse(fieldValue_13) ;

                string fieldValue_14=data[14];
                if(fieldValue_14 == null || fieldValue_14.Trim().Equals(string.Empty)){fieldValue_14="0";}
                txt_row.item_num2 = short.Parse(fieldValue_14) ;

                string fieldValue_15=data[15];
                if(fieldValue_15 == null || fieldValue_15.Trim().Equals(string.Empty)){fieldValue_15="0";}
                txt_row.item3 = int.Parse(fieldValue_15) ;

                string fieldValue_16=data[16];
                if(fieldValue_16 == null || fieldValue_16.Trim().Equals(string.Empty)){fieldValue_16="0";}
                txt_row.item_num3 = short.Parse(fieldValue_16) ;

                string fieldValue_17=data[17];
                if(fieldValue_17 == null || fieldValue_17.Trim().Equals(string.Empty)){fieldValue_17="0";}
                txt_row.item4 = int.Parse(fieldValue_17) ;

                string fieldValue_18=data[18];
                if(fieldValue_18 == null || fieldValue_18.Trim().Equals(string.Empty)){fieldValue_18="0";}
                txt_row.item_num4 = short.Parse(fieldValue_18) ;

                string fieldValue_19=data[19];
                if(fieldValue_19 == null || fieldValue_19.Trim().Equals(string.Empty)){fieldValue_19="0";}
                // The ten wave columns are parsed as ints from data[19] to data[28], so a blank
                // wave cell becomes 0 here instead of staying empty.
                txt_row.enemy_wave_1 = int.Parse(fieldValue_19) ;

                string fieldValue_20=data[20];
                if(fieldValue_20 == null || fieldValue_20.Trim().Equals(string.Empty)){fieldValue_20="0";}
                txt_row.enemy_wave_2 = int.Parse(fieldValue_20) ;

                string fieldValue_21=data[21];
                if(fieldValue_21 == null || fieldValue_21.Trim().Equals(string.Empty)){fieldValue_21="0";}
                txt_row.enemy_wave_3 = int.Parse(fieldValue_21) ;

                string fieldValue_22=data[22];
                if(fieldValue_22 == null || fieldValue_22.Trim().Equals(string.Empty)){fieldValue_22="0";}
                txt_row.enemy_wave_4 = int.Parse(fieldValue_22) ;

                string fieldValue_23=data[23];
                if(fieldValue_23 == null || fieldValue_23.Trim().Equals(string.Empty)){fieldValue_23="0";}
                txt_row.enemy_wave_5 = int.Parse(fieldValue_23) ;

                string fieldValue_24=data[24];
                if(fieldValue_24 == null || fieldValue_24.Trim().Equals(string.Empty)){fieldValue_24="0";}
                txt_row.enemy_wave_6 = int.Parse(fieldValue_24) ;

                string fieldValue_25=data[25];
                if(fieldValue_25 == null || fieldValue_25.Trim().Equals(string.Empty)){fieldValue_25="0";}
                txt_row.enemy_wave_7 = int.Parse(fieldValue_25) ;

                string fieldValue_26=data[26];
                if(fieldValue_26 == null || fieldValue_26.Trim().Equals(string.Empty)){fieldValue_26="0";}
                txt_row.enemy_wave_8 = int.Parse(fieldValue_26) ;

                string fieldValue_27=data[27];
                if(fieldValue_27 == null || fieldValue_27.Trim().Equals(string.Empty)){fieldValue_27="0";}
                txt_row.enemy_wave_9 = int.Parse(fieldValue_27) ;

                string fieldValue_28=data[28];
                if(fieldValue_28 == null || fieldValue_28.Trim().Equals(string.Empty)){fieldValue_28="0";}
                txt_row.enemy_wave_10 = int.Parse(fieldValue_28) ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads a level table whose columns run id, name, group, a condition item and its count,
        /// period, limit, description, difficulty, cost, the three rewards, then ten waves. That
        /// makes 23 columns, data[0] to data[22], and every column except name and description is
        /// numeric.
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTlevelprop gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTlevelprop txt_row = (TXTFactory.TXTlevelprop)row;

                string fieldValue_0=data[0];
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                txt_row.id = int.Parse(fieldValue_0) ;
                txt_row.name = data[1] ;

                string fieldValue_2=data[2];
                if(fieldValue_2 == null || fieldValue_2.Trim().Equals(string.Empty)){fieldValue_2="0";}
                txt_row.group = int.Parse(fieldValue_2) ;

                string fieldValue_3=data[3];
                if(fieldValue_3 == null || fieldValue_3.Trim().Equals(string.Empty)){fieldValue_3="0";}
                // cond_prop and cond_prop_num form an id/count pair at data[3] and data[4]. The
                // count is a short, so it overflows above 32767.
                txt_row.cond_prop = int.Parse(fieldValue_3) ;

                string fieldValue_4=data[4];
                if(fieldValue_4 == null || fieldValue_4.Trim().Equals(string.Empty)){fieldValue_4="0";}
                txt_row.cond_prop_num = short.Parse(fieldValue_4) ;

                string fieldValue_5=data[5];
                if(fieldValue_5 == null || fieldValue_5.Trim().Equals(string.Empty)){fieldValue_5="0";}
                txt_row.period = int.Parse(fieldValue_5) ;

                string fieldValue_6=data[6];
                if(fieldValue_6 == null || fieldValue_6.Trim().Equals(string.Empty)){fieldValue_6="0";}
                // limit is parsed as a short from data[6]. Empty becomes 0 and "-1" parses to -1,
                // since a leading sign is accepted.
                txt_row.limit = short.Parse(fieldValue_6) ;
                // description sits in the middle of the numeric columns at data[7] and is stored
                // as text. This shifts difficulty to data[8].
                txt_row.description = data[7] ;

                string fieldValue_8=data[8];
                if(fieldValue_8 == null || fieldValue_8.Trim().Equals(string.Empty)){fieldValue_8="0";}
                txt_row.difficulty = int.Parse(fieldValue_8) ;

                string fieldValue_9=data[9];
                if(fieldValue_9 == null || fieldValue_9.Trim().Equals(string.Empty)){fieldValue_9="0";}
                txt_row.cost = short.Parse(fieldValue_9) ;

                string fieldValue_10=data[10];
                if(fieldValue_10 == null || fieldValue_10.Trim().Equals(string.Empty)){fieldValue_10="0";}
                txt_row.exp = int.Parse(fieldValue_10) ;

                string fieldValue_11=data[11];
                if(fieldValue_11 == null || fieldValue_11.Trim().Equals(string.Empty)){fieldValue_11="0";}
                txt_row.play_exp = int.Parse(fieldValue_11) ;

                string fieldValue_12=data[12];
                if(fieldValue_12 == null || fieldValue_12.Trim().Equals(string.Empty)){fieldValue_12="0";}
                txt_row.money = int.Parse(fieldValue_12) ;

                string fieldValue_13=data[13];
                if(fieldValue_13 == null || fieldValue_13.Trim().Equals(string.Empty)){fieldValue_13="0";}
                // The waves start at data[13] and end at data[22], the last column this delegate
                // reads.
                txt_row.enemy_wave_1 = int.Parse(fieldValue_13) ;

                string fieldValue_14=data[14];
                if(fieldValue_14 == null || fieldValue_14.Trim().Equals(string.Empty)){fieldValue_14="0";}
                txt_row.enemy_wave_2 = int.Parse(fieldValue_14) ;

                string fieldValue_15=data[15];
                if(fieldValue_15 == null || fieldValue_15.Trim().Equals(string.Empty)){fieldValue_15="0";}
                txt_row.enemy_wave_3 = int.Parse(fieldValue_15) ;

                string fieldValue_16=data[16];
                if(fieldValue_16 == null || fieldValue_16.Trim().Equals(string.Empty)){fieldValue_16="0";}
                txt_row.enemy_wave_4 = int.Parse(fieldValue_16) ;

                string fieldValue_17=data[17];
                if(fieldValue_17 == null || fieldValue_17.Trim().Equals(string.Empty)){fieldValue_17="0";}
                txt_row.enemy_wave_5 = int.Parse(fieldValue_17) ;

                string fieldValue_18=data[18];
                if(fieldValue_18 == null || fieldValue_18.Trim().Equals(string.Empty)){fieldValue_18="0";}
                txt_row.enemy_wave_6 = int.Parse(fieldValue_18) ;

                string fieldValue_19=data[19];
                if(fieldValue_19 == null || fieldValue_19.Trim().Equals(string.Empty)){fieldValue_19="0";}
                txt_row.enemy_wave_7 = int.Parse(fieldValue_19) ;

                string fieldValue_20=data[20];
                if(fieldValue_20 == null || fieldValue_20.Trim().Equals(string.Empty)){fieldValue_20="0";}
                txt_row.enemy_wave_8 = int.Parse(fieldValue_20) ;

                string fieldValue_21=data[21];
                if(fieldValue_21 == null || fieldValue_21.Trim().Equals(string.Empty)){fieldValue_21="0";}
                txt_row.enemy_wave_9 = int.Parse(fieldValue_21) ;

                string fieldValue_22=data[22];
                if(fieldValue_22 == null || fieldValue_22.Trim().Equals(string.Empty)){fieldValue_22="0";}
                txt_row.enemy_wave_10 = int.Parse(fieldValue_22) ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads a level table with id, name, description, difficulty, type, type_config1, pre_id,
        /// cost and the three rewards. Ten numeric waves follow, then four text drop icons: 25
        /// columns, data[0] to data[24].
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTlevelsp gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTlevelsp txt_row = (TXTFactory.TXTlevelsp)row;

                string fieldValue_0=data[0];
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                txt_row.id = int.Parse(fieldValue_0) ;
                txt_row.name = data[1] ;
                txt_row.description = data[2] ;

                string fieldValue_3=data[3];
                if(fieldValue_3 == null || fieldValue_3.Trim().Equals(string.Empty)){fieldValue_3="0";}
                txt_row.difficulty = int.Parse(fieldValue_3) ;

                string fieldValue_4=data[4];
                if(fieldValue_4 == null || fieldValue_4.Trim().Equals(string.Empty)){fieldValue_4="0";}
                // In this table type comes after difficulty, at data[4], whereas the infinity
                // table reads it before sequence. Each loader follows its own column order.
                txt_row.type = sbyte.Parse(fieldValue_4) ;

                string fieldValue_5=data[5];
                if(fieldValue_5 == null || fieldValue_5.Trim().Equals(string.Empty)){fieldValue_5="0";}
                txt_row.type_config1 = int.Parse(fieldValue_5) ;

                string fieldValue_6=data[6];
                if(fieldValue_6 == null || fieldValue_6.Trim().Equals(string.Empty)){fieldValue_6="0";}
                // pre_id is an int at data[6]. An empty cell is stored as 0, the same value an
                // explicit "0" gives.
                txt_row.pre_id = int.Parse(fieldValue_6) ;

                string fieldValue_7=data[7];
                if(fieldValue_7 == null || fieldValue_7.Trim().Equals(string.Empty)){fieldValue_7="0";}
                txt_row.cost = short.Parse(fieldValue_7) ;

                string fieldValue_8=data[8];
                if(fieldValue_8 == null || fieldValue_8.Trim().Equals(string.Empty)){fieldValue_8="0";}
                txt_row.exp = int.Parse(fieldValue_8) ;

                string fieldValue_9=data[9];
                if(fieldValue_9 == null || fieldValue_9.Trim().Equals(string.Empty)){fieldValue_9="0";}
                txt_row.play_exp = int.Parse(fieldValue_9) ;

                string fieldValue_10=data[10];
                if(fieldValue_10 == null || fieldValue_10.Trim().Equals(string.Empty)){fieldValue_10="0";}
                txt_row.money = int.Parse(fieldValue_10) ;

                string fieldValue_11=data[11];
                if(fieldValue_11 == null || fieldValue_11.Trim().Equals(string.Empty)){fieldValue_11="0";}
                // The wave columns are numeric here (data[11] to data[20]), unlike the text waves
                // of the fiend table.
                txt_row.enemy_wave_1 = int.Parse(fieldValue_11) ;

                string fieldValue_12=data[12];
                if(fieldValue_12 == null || fieldValue_12.Trim().Equals(string.Empty)){fieldValue_12="0";}
                txt_row.enemy_wave_2 = int.Parse(fieldValue_12) ;

                string fieldValue_13=data[13];
                if(fieldValue_13 == null || fieldValue_13.Trim().Equals(string.Empty)){fieldValue_13="0";}
                txt_row.enemy_wave_3 = int.Parse(fieldValue_13) ;

                string fieldValue_14=data[14];
                if(fieldValue_14 == null || fieldValue_14.Trim().Equals(string.Empty)){fieldValue_14="0";}
                txt_row.enemy_wave_4 = int.Parse(fieldValue_14) ;

                string fieldValue_15=data[15];
                if(fieldValue_15 == null || fieldValue_15.Trim().Equals(string.Empty)){fieldValue_15="0";}
                txt_row.enemy_wave_5 = int.Parse(fieldValue_15) ;

                string fieldValue_16=data[16];
                if(fieldValue_16 == null || fieldValue_16.Trim().Equals(string.Empty)){fieldValue_16="0";}
                txt_row.enemy_wave_6 = int.Parse(fieldValue_16) ;

                string fieldValue_17=data[17];
                if(fieldValue_17 == null || fieldValue_17.Trim().Equals(string.Empty)){fieldValue_17="0";}
                txt_row.enemy_wave_7 = int.Parse(fieldValue_17) ;

                string fieldValue_18=data[18];
                if(fieldValue_18 == null || fieldValue_18.Trim().Equals(string.Empty)){fieldValue_18="0";}
                txt_row.enemy_wave_8 = int.Parse(fieldValue_18) ;

                string fieldValue_19=data[19];
                if(fieldValue_19 == null || fieldValue_19.Trim().Equals(string.Empty)){fieldValue_19="0";}
                txt_row.enemy_wave_9 = int.Parse(fieldValue_19) ;

                string fieldValue_20=data[20];
                if(fieldValue_20 == null || fieldValue_20.Trim().Equals(string.Empty)){fieldValue_20="0";}
                txt_row.enemy_wave_10 = int.Parse(fieldValue_20) ;
                // Drop icons follow the numeric waves at data[21] to data[24] and are copied as
                // raw strings, so the row needs 25 entries.
                txt_row.drop_icon1 = data[21] ;
                txt_row.drop_icon2 = data[22] ;
                txt_row.drop_icon3 = data[23] ;
                txt_row.drop_icon4 = data[24] ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTlocalization gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTlocalization txt_row = (TXTFactory.TXTlocalization)row;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTlocalization_login gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTlocalization_login txt_row = (TXTFactory.TXTlocalization_login)row;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTlogin_language_cn gtxt)
        {

            // Reads a two-column text table: data[0] into locid and data[1] into value. Neither is
            // parsed or defaulted, so empty cells stay empty.
            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTlogin_language_cn txt_row = (TXTFactory.TXTlogin_language_cn)row;
                // Rows shorter than two entries throw IndexOutOfRangeException on the following
                // line.
                txt_row.locid = data[0] ;
                txt_row.value = data[1] ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTlogin_language_en gtxt)
        {

            // Same two-column locid/value layout as the _cn loader, applied to the
            // TXTlogin_language_en row type.
            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTlogin_language_en txt_row = (TXTFactory.TXTlogin_language_en)row;
                txt_row.locid = data[0] ;
                txt_row.value = data[1] ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTlogin_language_jp gtxt)
        {

            // Same two-column locid/value layout again, for the TXTlogin_language_jp row type.
            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTlogin_language_jp txt_row = (TXTFactory.TXTlogin_language_jp)row;
                txt_row.locid = data[0] ;
                txt_row.value = data[1] ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads seven numeric columns: lv as a short at data[0], then exp_0 to exp_5 as ints at
        /// data[1] to data[6]. A row like "5,,100" gives lv 5, exp_0 0 and exp_1 100.
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTlvup gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTlvup txt_row = (TXTFactory.TXTlvup)row;

                string fieldValue_0=data[0];
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                // lv is a short, so level values above 32767 throw OverflowException.
                txt_row.lv = short.Parse(fieldValue_0) ;

                string fieldValue_1=data[1];
                if(fieldValue_1 == null || fieldValue_1.Trim().Equals(string.Empty)){fieldValue_1="0";}
                txt_row.exp_0 = int.Parse(fieldValue_1) ;

                string fieldValue_2=data[2];
                if(fieldValue_2 == null || fieldValue_2.Trim().Equals(string.Empty)){fieldValue_2="0";}
                txt_row.exp_1 = int.Parse(fieldValue_2) ;

                string fieldValue_3=data[3];
                if(fieldValue_3 == null || fieldValue_3.Trim().Equals(string.Empty)){fieldValue_3="0";}
                txt_row.exp_2 = int.Parse(fieldValue_3) ;

                string fieldValue_4=data[4];
                if(fieldValue_4 == null || fieldValue_4.Trim().Equals(string.Empty)){fieldValue_4="0";}
                txt_row.exp_3 = int.Parse(fieldValue_4) ;

                string fieldValue_5=data[5];
                if(fieldValue_5 == null || fieldValue_5.Trim().Equals(string.Empty)){fieldValue_5="0";}
                txt_row.exp_4 = int.Parse(fieldValue_5) ;

                string fieldValue_6=data[6];
                if(fieldValue_6 == null || fieldValue_6.Trim().Equals(string.Empty)){fieldValue_6="0";}
                txt_row.exp_5 = int.Parse(fieldValue_6) ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads 16 numeric columns: id, iron and need_gold, then six material/quantity pairs at
        /// data[3] to data[14], then player_lv at data[15].
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTmakeup gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTmakeup txt_row = (TXTFactory.TXTmakeup)row;

                string fieldValue_0=data[0];
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                txt_row.id = int.Parse(fieldValue_0) ;

                string fieldValue_1=data[1];
                if(fieldValue_1 == null || fieldValue_1.Trim().Equals(string.Empty)){fieldValue_1="0";}
                txt_row.iron = int.Parse(fieldValue_1) ;

                string fieldValue_2=data[2];
                if(fieldValue_2 == null || fieldValue_2.Trim().Equals(string.Empty)){fieldValue_2="0";}
                txt_row.need_gold = int.Parse(fieldValue_2) ;

                string fieldValue_3=data[3];
                if(fieldValue_3 == null || fieldValue_3.Trim().Equals(string.Empty)){fieldValue_3="0";}
                // Each material id is followed directly by its quantity, both ints. For example
                // data[3]="1001" and data[4]="" give material_1 1001 with quantity 0.
                txt_row.material_1 = int.Parse(fieldValue_3) ;

                string fieldValue_4=data[4];
                if(fieldValue_4 == null || fieldValue_4.Trim().Equals(string.Empty)){fieldValue_4="0";}
                txt_row.material_1_quantity = int.Parse(fieldValue_4) ;

                string fieldValue_5=data[5];
                if(fieldValue_5 == null || fieldValue_5.Trim().Equals(string.Empty)){fieldValue_5="0";}
                txt_row.material_2 = int.Parse(fieldValue_5) ;

                string fieldValue_6=data[6];
                if(fieldValue_6 == null || fieldValue_6.Trim().Equals(string.Empty)){fieldValue_6="0";}
                txt_row.material_2_quantity = int.Parse(fieldValue_6) ;

                string fieldValue_7=data[7];
                if(fieldValue_7 == null || fieldValue_7.Trim().Equals(string.Empty)){fieldValue_7="0";}
                txt_row.material_3 = int.Parse(fieldValue_7) ;

                string fieldValue_8=data[8];
                if(fieldValue_8 == null || fieldValue_8.Trim().Equals(string.Empty)){fieldValue_8="0";}
                txt_row.material_3_quantity = int.Parse(fieldValue_8) ;

                string fieldValue_9=data[9];
                if(fieldValue_9 == null || fieldValue_9.Trim().Equals(string.Empty)){fieldValue_9="0";}
                txt_row.material_4 = int.Parse(fieldValue_9) ;

                string fieldValue_10=data[10];
                if(fieldValue_10 == null || fieldValue_10.Trim().Equals(string.Empty)){fieldValue_10="0";}
                txt_row.material_4_quantity = int.Parse(fieldValue_10) ;

                string fieldValue_11=data[11];
                if(fieldValue_11 == null || fieldValue_11.Trim().Equals(string.Empty)){fieldValue_11="0";}
                txt_row.material_5 = int.Parse(fieldValue_11) ;

                string fieldValue_12=data[12];
                if(fieldValue_12 == null || fieldValue_12.Trim().Equals(string.Empty)){fieldValue_12="0";}
                txt_row.material_5_quantity = int.Parse(fieldValue_12) ;

                string fieldValue_13=data[13];
                if(fieldValue_13 == null || fieldValue_13.Trim().Equals(string.Empty)){fieldValue_13="0";}
                txt_row.material_6 = int.Parse(fieldValue_13) ;

                string fieldValue_14=data[14];
                if(fieldValue_14 == null || fieldValue_14.Trim().Equals(string.Empty)){fieldValue_14="0";}
                txt_row.material_6_quantity = int.Parse(fieldValue_14) ;

                string fieldValue_15=data[15];
                if(fieldValue_15 == null || fieldValue_15.Trim().Equals(string.Empty)){fieldValue_15="0";}
                // player_lv is the only short in this row. The ids and quantities before it accept
                // the full int range.
                txt_row.player_lv = short.Parse(fieldValue_15) ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads id, market_type (sbyte) and unlock_level (short), then four text columns: open and
        /// close times, market name and picture path. That is data[0] to data[6].
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTmarketmanager gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTmarketmanager txt_row = (TXTFactory.TXTmarketmanager)row;

                string fieldValue_0=data[0];
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                txt_row.id = int.Parse(fieldValue_0) ;

                string fieldValue_1=data[1];
                if(fieldValue_1 == null || fieldValue_1.Trim().Equals(string.Empty)){fieldValue_1="0";}
                txt_row.market_type = sbyte.Parse(fieldValue_1) ;

                string fieldValue_2=data[2];
                if(fieldValue_2 == null || fieldValue_2.Trim().Equals(string.Empty)){fieldValue_2="0";}
                txt_row.unlock_level = short.Parse(fieldValue_2) ;
                // open_time and close_time are stored as the raw cell text. No time parsing
                // happens in this loader, so their format is not checked here.
                txt_row.open_time = data[3] ;
                txt_row.close_time = data[4] ;
                txt_row.market_name = data[5] ;
                txt_row.pic_url = data[6] ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads four numeric columns: id and item_id as ints, item_num as a short, and
        /// currency_type as an sbyte. Blank cells become 0.
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTmysterymarket gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTmysterymarket txt_row = (TXTFactory.TXTmysterymarket)row;

                string fieldValue_0=data[0];
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                txt_row.id = int.Parse(fieldValue_0) ;

                string fieldValue_1=data[1];
                if(fieldValue_1 == null || fieldValue_1.Trim().Equals(string.Empty)){fieldValue_1="0";}
                txt_row.item_id = int.Parse(fieldValue_1) ;

                string fieldValue_2=data[2];
                if(fieldValue_2 == null || fieldValue_2.Trim().Equals(string.Empty)){fieldValue_2="0";}
                txt_row.item_num = short.Parse(fieldValue_2) ;

                string fieldValue_3=data[3];
                if(fieldValue_3 == null || fieldValue_3.Trim().Equals(string.Empty)){fieldValue_3="0";}
                txt_row.currency_type = sbyte.Parse(fieldValue_3) ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads a word from data[0] as text, followed by an sbyte type at data[1] that defaults to
        /// 0 when blank.
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTname_dictionary gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTname_dictionary txt_row = (TXTFactory.TXTname_dictionary)row;
                txt_row.word = data[0] ;

                string fieldValue_1=data[1];
                if(fieldValue_1 == null || fieldValue_1.Trim().Equals(string.Empty)){fieldValue_1="0";}
                txt_row.type = sbyte.Parse(fieldValue_1) ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads id, name and description, then eight int columns from data[3] to data[10]:
        /// buff_type, x, y, z, rate, rate_hero, turns and timing. Each blank cell becomes 0.
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTpassivity gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTpassivity txt_row = (TXTFactory.TXTpassivity)row;

                string fieldValue_0=data[0];
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                txt_row.id = int.Parse(fieldValue_0) ;
                txt_row.name = data[1] ;
                txt_row.description = data[2] ;

                string fieldValue_3=data[3];
                if(fieldValue_3 == null || fieldValue_3.Trim().Equals(string.Empty)){fieldValue_3="0";}
                txt_row.buff_type = int.Parse(fieldValue_3) ;

                string fieldValue_4=data[4];
                if(fieldValue_4 == null || fieldValue_4.Trim().Equals(string.Empty)){fieldValue_4="0";}
                // x, y and z are plain ints here; this loader gives them no further meaning.
                txt_row.x = int.Parse(fieldValue_4) ;

                string fieldValue_5=data[5];
                if(fieldValue_5 == null || fieldValue_5.Trim().Equals(string.Empty)){fieldValue_5="0";}
                txt_row.y = int.Parse(fieldValue_5) ;

                string fieldValue_6=data[6];
                if(fieldValue_6 == null || fieldValue_6.Trim().Equals(string.Empty)){fieldValue_6="0";}
                txt_row.z = int.Parse(fieldValue_6) ;

                string fieldValue_7=data[7];
                if(fieldValue_7 == null || fieldValue_7.Trim().Equals(string.Empty)){fieldValue_7="0";}
                txt_row.rate = int.Parse(fieldValue_7) ;

                string fieldValue_8=data[8];
                if(fieldValue_8 == null || fieldValue_8.Trim().Equals(string.Empty)){fieldValue_8="0";}
                txt_row.rate_hero = int.Parse(fieldValue_8) ;

                string fieldValue_9=data[9];
                if(fieldValue_9 == null || fieldValue_9.Trim().Equals(string.Empty)){fieldValue_9="0";}
                txt_row.turns = int.Parse(fieldValue_9) ;

                string fieldValue_10=data[10];
                if(fieldValue_10 == null || fieldValue_10.Trim().Equals(string.Empty)){fieldValue_10="0";}
                txt_row.timing = int.Parse(fieldValue_10) ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads lv as a short, exp as an int and energy_rev as a short, from data[0] to data[2].
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTplayerexp gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTplayerexp txt_row = (TXTFactory.TXTplayerexp)row;

                string fieldValue_0=data[0];
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                txt_row.lv = short.Parse(fieldValue_0) ;

                string fieldValue_1=data[1];
                if(fieldValue_1 == null || fieldValue_1.Trim().Equals(string.Empty)){fieldValue_1="0";}
                txt_row.exp = int.Parse(fieldValue_1) ;

                string fieldValue_2=data[2];
                if(fieldValue_2 == null || fieldValue_2.Trim().Equals(string.Empty)){fieldValue_2="0";}
                txt_row.energy_rev = short.Parse(fieldValue_2) ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTposition gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTposition txt_row = (TXTFactory.TXTposition)row;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads only data[0] into word, as text. Any further entries in the array are not read.
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTscreening gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTscreening txt_row = (TXTFactory.TXTscreening)row;
                txt_row.word = data[0] ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTscroll_lib gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTscroll_lib txt_row = (TXTFactory.TXTscroll_lib)row;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads eight columns: an sbyte id, a name, a short scale, an int buff_id, sbyte group and
        /// display_type, then formula and icon as text.
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTsecondary_attribute gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTsecondary_attribute txt_row = (TXTFactory.TXTsecondary_attribute)row;

                string fieldValue_0=data[0];
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                // The id column is an sbyte, so ids above 127 throw OverflowException.
                txt_row.secondary_attribute_id = sbyte.Parse(fieldValue_0) ;
                txt_row.secondary_attribute_name = data[1] ;

                string fieldValue_2=data[2];
                if(fieldValue_2 == null || fieldValue_2.Trim().Equals(string.Empty)){fieldValue_2="0";}
                txt_row.scale = short.Parse(fieldValue_2) ;

                string fieldValue_3=data[3];
                if(fieldValue_3 == null || fieldValue_3.Trim().Equals(string.Empty)){fieldValue_3="0";}
                txt_row.buff_id = int.Parse(fieldValue_3) ;

                string fieldValue_4=data[4];
                if(fieldValue_4 == null || fieldValue_4.Trim().Equals(string.Empty)){fieldValue_4="0";}
                txt_row.group = sbyte.Parse(fieldValue_4) ;

                string fieldValue_5=data[5];
                if(fieldValue_5 == null || fieldValue_5.Trim().Equals(string.Empty)){fieldValue_5="0";}
                txt_row.display_type = sbyte.Parse(fieldValue_5) ;
                // formula is stored as the raw string. No evaluation happens in this loader.
                txt_row.formula = data[6] ;
                txt_row.icon = data[7] ;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTsecondary_attribute_library gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTsecondary_attribute_library txt_row = (TXTFactory.TXTsecondary_attribute_library)row;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTsetup gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTsetup txt_row = (TXTFactory.TXTsetup)row;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTsetup2 gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTsetup2 txt_row = (TXTFactory.TXTsetup2)row;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTsheet1 gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTsheet1 txt_row = (TXTFactory.TXTsheet1)row;

			};

            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

        /// <summary>
        /// Reads three numeric columns: login as an sbyte, giftid as an int and giftnum as an
        /// sbyte.
        /// </summary>
        public static void Load(string path, GTXTStorage storage, TXTFactory.TXTsign gtxt)
        {

            ReadRowExecuter read = delegate (GTXT row, string[] fieldsName, string[] data)
			{
                TXTFactory.TXTsign txt_row = (TXTFactory.TXTsign)row;

                string fieldValue_0=data[0];
                if(fieldValue_0 == null || fieldValue_0.Trim().Equals(string.Empty)){fieldValue_0="0";}
                txt_row.login = sbyte.Parse(fieldValue_0) ;

                string fieldValue_1=data[1];
                if(fieldValue_1 == null || fieldValue_1.Trim().Equals(string.Empty)){fieldValue_1="0";}
                txt_row.giftid = int.Parse(fieldValue_1) ;

                string fieldValue_2=data[2];
                if(fieldValue_2 == null || fieldValue_2.Trim().Equals(string.Empty)){fieldValue_2="0";}
                // giftnum uses sbyte, so a count over 127 in data[2] throws OverflowException
                // rather than being clamped.
                txt_row.giftnum = sbyte.Parse(fieldValue_2) ;

			};

            // As with every overload here, rows are produced and passed to the delegate inside
            // GTXTStorage.ReadTXT.
            GTXTStorage.ReadTXT(path, storage, gtxt, read);
        }

    }
}
