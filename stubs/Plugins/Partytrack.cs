// Stand-in for the Adways Partytrack SDK (install and payment analytics): every call only returns.
public static class Partytrack
{
	public static void start(int appId, string appKey)
	{
	}

	public static void sendEvent(int eventId)
	{
	}

	public static void sendPayment(string itemName, int itemNum, string itemPriceCurrency, int itemPrice)
	{
	}
}
