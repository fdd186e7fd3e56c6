/*
 * Pairs an iap id with its price text, which the store copies onto its entries.
 */
namespace GaldaTia
{	
	public class FrProductPrice
	{
		private string mIapId;
        private string mPrice;

		public string IapId {
			set{ mIapId = value; }
			get{ return mIapId; }
		}

		public string Price {
			set{ mPrice = value; }
			get{ return mPrice; }
		}
	}
}
