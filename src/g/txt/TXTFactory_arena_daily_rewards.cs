namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///排名奖励配置 エクセル名：ARENA_DAILY_REWARDS マスターデータ
		///</summary>
		public class TXTarena_daily_rewards : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. rank_min, rank_max, gem, gold and arena_score
            /// all start at 0, so a row with neither bound assigned covers only rank 0.
            /// </summary>
            public TXTarena_daily_rewards()
            {
            }
           
			///<summary>
			///排名最小值
			///</summary>
			public int rank_min { get; set; }
			///<summary>
			///排名最大值
			///</summary>
			public int rank_max { get; set; }
			///<summary>
			///gem
			///</summary>
			public int gem { get; set; }
			///<summary>
			///gold
			///</summary>
			public int gold { get; set; }
			///<summary>
			///ARENA_Score
			///</summary>
			public int arena_score { get; set; }

        }
    }
}
