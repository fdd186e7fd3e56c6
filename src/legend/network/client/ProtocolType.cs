namespace legend.network.client
{
	/// <summary>
	/// Reply ids the formation screen listens for; the values are those of ProtocolID.
	/// </summary>
	public static class ProtocolType
	{
		public const short SaveFormationRequest = ProtocolID.SAVE_FORMATION;
	}
}
