/*
 * Purchase outcome given to PurchaseCallback handlers: a status plus an error message that
 * defaults to empty, not null.
 */
namespace GaldaTia
{	
	public class FrPurchaseResult
	{
		private FrIapStatus mStatus;
        private string mErrorMessage = string.Empty;

		public FrPurchaseResult()
        {
        }

        // 0:success, 1:failed, 2:paused 3:device not support
		public FrIapStatus Status{
			set{ mStatus = value; }
			get{ return mStatus; }
		}

		public string ErrorMessage{
			set{ mErrorMessage = value; }
			get{ return mErrorMessage; }
		}
	}
}
