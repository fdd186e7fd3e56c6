namespace legend.battle.logic {
	/// <summary>
	/// Animation类型.
	/// </summary>
	
	public enum AnimationWrapMode{
		
		/// <summary>
		///	循环播放
		/// </summary>
		Loop,	//循环播放
		
		/// <summary>
		/// 播放一次
		/// </summary>
		Once,	//播放一次

	}
}
