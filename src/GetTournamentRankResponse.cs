/*
 * Reads SelfRank from parameter 1, then every later parameter as a PTournamentRank entry.
 */
using UnityEngine;
using System.Collections.Generic;
using g.net;
public class GetTournamentRankResponse : GResponse
{
    public List<com.tellaren.legend.net.protocol.PTournamentRank> TournamentRankList = new List<com.tellaren.legend.net.protocol.PTournamentRank>();
    public int SelfRank;
    public GetTournamentRankResponse()
        : base()
    {
    }

    protected override void OnGetData()
    {
        base.OnGetData();
        this.SelfRank = this.SocketResponse.GetInt(1);
        // Rank entries start at index 2: with ParamsLength 5, indices 2 to 4 give three entries.
        for (int i = 2; i < this.SocketResponse.ParamsLength(); i++)
        {
            com.tellaren.legend.net.protocol.PTournamentRank pr = this.SocketResponse.Get(i) as com.tellaren.legend.net.protocol.PTournamentRank;
            this.TournamentRankList.Add(pr);
        }
    }
}
