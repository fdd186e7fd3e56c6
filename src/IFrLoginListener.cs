/*
 * Login listener that supplies device and game details and receives success data as a dictionary.
 */
using System.Collections.Generic;

public interface IFrLoginListener
{
	void OnLoginSuccessfully(Dictionary<string, object> dic);

	string GetModel();

	string GetOSVer();

	string GetGameId();

	string GetDeviceId();

	string GetOSP();

	void OnLaunchOtherPlatform(string platformName);
}
