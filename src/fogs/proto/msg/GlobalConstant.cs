namespace fogs.proto.msg
{
	/// <summary>
	/// Constants shared with the server's battle messages.
	/// </summary>
	public static class GlobalConstant
	{
		/// <summary>Positions per side: team 0 holds 0-5, team 1 holds 6-11 (PosID / NUMBER_OF_CAMP is the team).</summary>
		public const int NUMBER_OF_CAMP = 6;
	}
}
