namespace g.utils
{
    /// <summary>
    /// Ids of the server pushes the battle scene listens for; the same numbers as in ProtocolID.
    /// </summary>
    public class SocketRequest
    {
        public const short REQUEST_BATTLE_RESULT = ProtocolID.BATTLE_RESULT;
        public const short REQUEST_TO_UPDATE_PLAYER_DATA = ProtocolID.PLAYER_DATA_UPDATED;
        public const short REQUEST_TO_RECOMMEND_FRIEND = ProtocolID.RECOMMEND_FRIEND;
        public const short REQUEST_TO_GET_TOURNAMENT_DATA = ProtocolID.GET_TOURNAMENT_DATA;
    }
}
