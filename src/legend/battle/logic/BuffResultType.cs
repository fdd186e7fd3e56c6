namespace legend.battle.logic {
	
	/// <summary>
	/// 生成Buff行动结果类型.
	/// </summary>
	public enum BuffResultType
	{
		/// <summary>
		///	普通行动
		/// </summary>
		Normal = 0,

		/// <summary>
		///	召唤兽行动
		/// </summary>
		Summon = 1,
	}
}
