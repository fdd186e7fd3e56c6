/*
 * Charge-mode integer codes: receipt confirmation, client polling, or active query.
 */
namespace GaldaTia
{	
	public class FrChargeMode
	{	
		public static int RECEIPT=0; //客户端小票确认
        public static int CALLBACK=1; //客户端轮询
        public static int QUERY=2; //主动请求
	}
}
