/*
 * Reads arena data and the player from parameters 1 and 2; these as-casts replace the initial
 * empty objects, even with null.
 */
using com.tellaren.legend.net.protocol;

public class RefreshArenaEnemyResponse : GResponse
{
	public PArena PArena = new PArena();
	public PPlayer PPlayer = new PPlayer();

	protected override void OnGetData()
	{
		base.OnGetData();
		PArena = (SocketResponse.Get(1) as PArena);
		PPlayer = (SocketResponse.Get(2) as PPlayer);
	}
}
