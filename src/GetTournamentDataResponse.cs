/*
 * Reads the PTournament at parameter 1 with GetObject and an int rank at parameter 2, storing both
 * on the response.
 */
using UnityEngine;
using g.net;

public class GetTournamentDataResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PTournament pTournament;
    public int rank;

    public GetTournamentDataResponse()
        : base()
    {
    }

    protected override void OnGetData()
    {
        base.OnGetData();
        this.pTournament = this.SocketResponse.GetObject(1) as com.tellaren.legend.net.protocol.PTournament;
        this.rank = this.SocketResponse.GetInt(2);
    }
}
