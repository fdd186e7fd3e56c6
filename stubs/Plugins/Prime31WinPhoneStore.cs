// Stand-in for the Prime31 Windows Phone Store plug-in: the listing types the purchase code reads and the fulfilment
// report. No store is reached: reporting a fulfilment does nothing.
using System.Collections.Generic;

namespace Prime31.WinPhoneStore
{
	public static class Store
	{
		public static void reportProductFulfillment(string productId)
		{
		}
	}

	public class ListingInformation
	{
		public Dictionary<string, ProductListing> productListings { get; set; }
	}

	public class ProductListing
	{
		public string productId { get; set; }
		public string formattedPrice { get; set; }
	}
}
