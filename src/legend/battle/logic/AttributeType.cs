namespace legend.battle.logic {
	/// <summary>
	/// Each base kind 1 to 4 has an Add form at its value plus four, e.g. Physical 1 and
	/// PhysicalAdd 5.
	/// </summary>
	public enum AttributeType
	{
		Physical = 1,
		Magic = 2,
		Health = 3,
		Buff = 4,//不分物理魔法了.
		PhysicalAdd = 5,
		MagicAdd = 6,
		HealthAdd = 7,
		BuffAdd = 8,	//buff规则修改.
		PhysicalAndMagic = 9,//物魔复合.
		/// <summary>
		/// Names the passives use: Physics and StrengthAndPhysics are the physical kinds, Light and
		/// Dark the magic kinds; DoublePhysical is a kind of its own.
		/// </summary>
		Physics = Physical,
		StrengthAndPhysics = PhysicalAdd,
		Light = Magic,
		Dark = MagicAdd,
		DoublePhysical = 10,
	}
}
