/*
 * Appends each parameter from index 1 onward to TournamentRankList as a PTournamentRank.
 */
using UnityEngine;
using System.Collections.Generic;
using g.net;
public class GetFriendTournamentRankResponse : GResponse
{
    public List<com.tellaren.legend.net.protocol.PTournamentRank> TournamentRankList = new List<com.tellaren.legend.net.protocol.PTournamentRank>();

    public GetFriendTournamentRankResponse()
        : base()
    {
    }

    protected override void OnGetData()
    {
        base.OnGetData();
        // With ParamsLength 3 the loop adds indices 1 and 2; a value of another type is added as
        // null.
        for (int i = 1; i < this.SocketResponse.ParamsLength(); i++)
        {
            com.tellaren.legend.net.protocol.PTournamentRank pr = this.SocketResponse.Get(i) as com.tellaren.legend.net.protocol.PTournamentRank;
            this.TournamentRankList.Add(pr);
        }
    }
}
