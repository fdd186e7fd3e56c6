/*
 * Reads the new character's id as an integer from parameter 1.
 */
using com.tellaren.legend.net.protocol;

public class NewAlbumResponse : GResponse
{
	public int NewCharacterId;

	protected override void OnGetData()
	{
		base.OnGetData();
		NewCharacterId = SocketResponse.GetInt(1);
	}
}
