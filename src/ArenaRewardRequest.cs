/*
 * Builds a parameterless ARENA_REWARD socket request and stores it for sending.
 */
using g.net;
using com.tellaren.legend.net.protocol;
using Libra.Unity;

public class ArenaRewardRequest : GRequest
{
    public ArenaRewardRequest() {
        SocketRequest = GSocketRequest.Build(ProtocolID.ARENA_REWARD);
    }
}
