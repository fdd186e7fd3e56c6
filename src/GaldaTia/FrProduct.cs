/*
 * Holds one iap id, exposed both as a public field and through get/set methods.
 */
namespace GaldaTia
{	
	public class FrProduct
	{	
		public string iapId;
		
        public FrProduct()
        {
        }
		
        public string getIapId()
        {
            return iapId;
        }

        public void setIapId(string iapId)
        {
            this.iapId = iapId;
        }
	}
}
