namespace legend.battle.logic
{
	/// <summary>
	/// Settings of the battle test bench: with localTest on, BattleManager and Character build
	/// both sides from testChars (12 slots, charType -1 = empty) and seed the battle with random.
	/// </summary>
	public class LocalTestApp
	{
		private static LocalTestApp instance = new LocalTestApp();

		public static LocalTestApp GetInstance()
		{
			return instance;
		}

		public bool localTest = false;
		/// <summary>When true the enemies come from the level tables instead of testChars 6-11.</summary>
		public bool isLoadLevelTxt = false;
		public int random = 0;
		public TestCharacter[] testChars = new TestCharacter[12];
		/// <summary>Levels kept per slot (both sides) while a saved setting is read.</summary>
		public int[] tempLv = new int[12];
		/// <summary>The battle scenes the bench can load, and their names in its list.</summary>
		public string[] levelName = ConstantData.levelName;
		public string[] levelNameDisp = ConstantData.levelName;

		private LocalTestApp()
		{
			Init();
			localTest = false;
		}

		/// <summary>
		/// Called by the benches when they start: turns local test on and empties all twelve slots.
		/// </summary>
		public void Init()
		{
			localTest = true;
			for (int i = 0; i < testChars.Length; i++)
			{
				testChars[i] = new TestCharacter();
				testChars[i].charType = -1;
			}
		}

		/// <summary>
		/// Whether the bench offers secondary attribute id for equipment slot itemPos; the tables
		/// hold no limit by slot, so every attribute the table holds is offered.
		/// </summary>
		public bool SecondAttrInThisItemPos(int itemPos, int id)
		{
			return SecondaryAttributeReader.GetInstance().GetTable(id) != null;
		}
	}
}
