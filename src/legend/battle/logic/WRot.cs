namespace legend.battle.logic
{
	/// <summary>
	/// A logic rotation kept as the four whole-number quaternion components x, y, z, w.
	/// </summary>
	public struct WRot
	{
		public int X;
		public int Y;
		public int Z;
		public int W;

		public WRot(int x, int y, int z, int w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public int[] AsQuarternion()
		{
			return new int[] { X, Y, Z, W };
		}
	}
}
