/*
 * Takes the characters list from the PDownloadParams at parameter 1 as SixManList.
 */
using UnityEngine;
using System.Collections.Generic;
using g.net;
public class GetSixManResponse : GResponse
{
    public List<com.tellaren.legend.net.protocol.PCharacter> SixManList = new List<com.tellaren.legend.net.protocol.PCharacter>();
    public GetSixManResponse()
        : base()
    {
    }

    protected override void OnGetData()
    {
        base.OnGetData();

        com.tellaren.legend.net.protocol.PDownloadParams Response_CharactersParam_Result = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PDownloadParams;
        // If parameter 1 is not a PDownloadParams, SixManList keeps the empty list created with
        // the instance.
        if (Response_CharactersParam_Result != null)
        {
            this.SixManList = Response_CharactersParam_Result.characters;
        }
    }
}
