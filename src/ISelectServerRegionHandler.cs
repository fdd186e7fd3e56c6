/*
 * Handles a decided server region, a selected server under maintenance, and going back to login.
 */
using System.Collections.Generic;

public interface ISelectServerRegionHandler
{
	void OnDecideServerRegion(Dictionary<string, object> dic);

	void OnSelectedServerMaintenance(string maintenanceDuration);

	void OnBackToLogin();
}
