/*
 * Parses an arena battle result: after the base parsing, slot 1 is read into PDP as
 * PDownloadParams, or null if the slot holds another type.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// Arena BattleResult response Time 2014-11-13  14:36
/// </summary>
public class ArenaBattleResultResponse:GResponse
{
    public PDownloadParams PDP;
	public ArenaBattleResultResponse ()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		PDP=SocketResponse.Get(1) as PDownloadParams;
	}
}
