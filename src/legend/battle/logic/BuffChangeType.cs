namespace legend.battle.logic {
	
	/// <summary>
	/// 状态Buff变化类型.
	/// </summary>
	
	public enum BuffChangeType
	{
		/// <summary>
		///	新增Buff
		/// </summary>
		Add = 0,

		/// <summary>
		///	删除Buff
		/// </summary>
		Remove = 1,
		
		/// <summary>
		/// 改变Buff持续时间
		/// </summary>
		ChangeDuration = 2,
	}
}
