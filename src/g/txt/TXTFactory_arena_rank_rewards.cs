namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///赛季段位奖励配置 エクセル名：ARENA_RANK_REWARDS マスターデータ
		///</summary>
		public class TXTarena_rank_rewards : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. min_reward_count is a float while the rank
            /// bounds and gem are int, so it starts at 0.0f and may carry a fraction.
            /// </summary>
            public TXTarena_rank_rewards()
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
			///奖励数量
			///</summary>
			public float min_reward_count { get; set; }
			///<summary>
			///gemID
			///</summary>
			public int gem { get; set; }

        }
    }
}
