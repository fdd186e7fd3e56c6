/*
 * Lists iap ids with on/off switches; infoList starts empty rather than null.
 */
using System.Collections.Generic;

namespace GaldaTia
{
    public class FrGetIapInfoResponse
    {
		public List<FrIapInfo> infoList = new List<FrIapInfo>();
	}

	public class FrIapInfo
	{
		public string iapId;//iap id
        public bool switchOn;//开关
	}
}
