/*
 * Product-info request carrying a game id and the current time.
 */
namespace GaldaTia
{
    public class FrGetProductInfoRequest
    {
		public int gameId;
	    public long curTime;
    }
}
