namespace g.txt
{
    public abstract partial class TXTFactory
    {
        ///<summary>
        ///竞技场 排名说明 エクセル名：ARENA_RANK マスターデータ
        ///</summary>
        public class TXTarena_rank : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. Every bound here is a string, including min_1
            /// to max_4, so any numeric comparison has to parse them first, and an unset bound
            /// stays null rather than 0. The four min/max pairs are separate properties, one per
            /// area.
            /// </summary>
            public TXTarena_rank()
            {
            }

            ///<summary>
            ///排名
            ///</summary>
            public string rank { get; set; }
            ///<summary>
            ///区域(下限)
            ///</summary>
            public string min_1 { get; set; }
            ///<summary>
            ///区域(上限)
            ///</summary>
            public string max_1 { get; set; }
            ///<summary>
            ///区域(下限)2
            ///</summary>
            public string min_2 { get; set; }
            ///<summary>
            ///区域(上限)2
            ///</summary>
            public string max_2 { get; set; }
            ///<summary>
            ///区域(下限)3
            ///</summary>
            public string min_3 { get; set; }
            ///<summary>
            ///区域(上限)
            ///</summary>
            public string max_3 { get; set; }
            ///<summary>
            ///区域(下限)4
            ///</summary>
            public string min_4 { get; set; }
            ///<summary>
            ///区域(上限)4
            ///</summary>
            public string max_4 { get; set; }

        }
    }
}
