namespace legend.battle.logic {
	
	/// <summary>
	/// Buff Time Type.
	/// </summary>
	public enum BuffTimeType
	{
		/// <summary>
		/// NoPresent is the permanent case and also the enum's zero default.
		/// </summary>
		NoPresent = 0,//永久
		WhenFirstTurnStart = 1,//第一次开始时
		WhenTurnStart = 2,//每回合开始时(命令)
		BeforeAction = 3,//行动前
		AfterAction = 4,//行动完成后
		WhenTurnEnds = 5,//回合结束时
		WhenHit = 6,		//受击时
		AfterHit = 7,        //受击后
		InAction = 8,		//行动中(没有回合时)
	}
}
