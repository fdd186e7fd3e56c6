using System;
using Xunit;

namespace Legend.Tests
{
	// The developer tools and test scenes (issue 23), each loaded by the host as its scene with its game script:
	// Tools.txt after the host's boot.
	public class ToolsTests
	{
		static readonly Lazy<string> s_Scenes = new Lazy<string>(() => HostRun.Run("Tools.txt"));

		// The SDK samples: both login samples get the sign-in stand-in's account, the complete one and the server-list
		// sample the server-list stand-in's server; the IAP demo logs in, lists the products and both purchases are refused.
		[Fact]
		public void SdkSamplesSignInListServersAndTheStoreRefusesPurchases()
		{
			HostRun.InOrder(s_Scenes.Value, "============== signature ", "============== id 10001", "============== json {\"id\":\"10001\"",
				"StartServerList", "gameAddress 127.0.0.1:", "gameAddress 127.0.0.1:",
				"[gui button] \"Login iap-test 8089\"", "iapServerAddress: 203.0.113.10:8089", "[gui button] \"Store\"",
				"[gui button] \"30 IAP\\nD30.00\"", "FrCreateOrder", "Purchase Fail! Error: 5", "FrCreateOrder", "Purchase Fail! Error: 5",
				"[gui button] \"Store\"");
		}
	}
}
