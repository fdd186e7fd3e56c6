/*
 * Pairs an iap id with an enabled flag that the store copies onto its entries.
 */
namespace GaldaTia
{	
	public class FrProductEnable
	{
		private string mIapId;
        private bool mEnabled;

		public string IapId {
			set{ mIapId = value; }
			get{ return mIapId; }
		}

		public bool Enabled {
			set{ mEnabled = value; }
			get{ return mEnabled; }
		}
	}
}
