namespace legend.battle.logic {
	
	/// <summary>
	/// Buff Target.
	/// </summary>
	public enum BuffTarget
	{
		/// <summary>
		///	自己
		/// </summary>
		Self = 1,
		
		/// <summary>
		/// 选中的目标
		/// </summary>
		HitTarget = 2,
		
		/// <summary>
		/// 所有盟友
		/// </summary>
		AlliesAll = 7,
		
		/// <summary>
		/// 单体随机目标
		/// </summary>
		RandomSingle = 13,

		/// <summary>
		/// Numbering is sparse and explicit; a new member needs its own unused value, not simply
		/// the next one.
		/// </summary>
		CriticalHitTarget = 46,

		SelectedTarget = 48,

		NeighborOfSelectedTarget = 51,

		MinHpAllyAndNoStone = 52,

		RandomOtherWolf = 60,

		AllAlliesWolf = 61,

		EnemyRandomInBackRow = 63,

		MinHpAlly = 64
	}
}
