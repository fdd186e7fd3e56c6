namespace legend.battle.logic
{
	/// <summary>
	/// A logic position on the ground plane, in whole units (Util3D turns it into a Vector3).
	/// </summary>
	public struct WVec
	{
		public int X;
		public int Y;
		public int Z;

		public WVec(int x, int y, int z)
		{
			X = x;
			Y = y;
			Z = z;
		}
	}
}
