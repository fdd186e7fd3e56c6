/*
 * Holds fetched single-player orders as JSON text plus a verification sign.
 */
namespace GaldaTia
{
    public class FrSingleGetResponse
    {
        public string sign;//用于校验
        public string orders;//json
    }
}
