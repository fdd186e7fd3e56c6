/*
 * Network hooks: connect, send requests, close, pop responses, and report the server timestamp and
 * millisecond offset.
 */
namespace Libra.Unity
{
    public interface INetworkProcess
    {
        void OnStartToConnect();
        void OnSendRequest(LRequest request);
        void OnCloseConnection();
        LResponse PopResponse();
        long OnGetServerTimeStamp();
        int OnGetOffsetMillisecond();
    }
}
