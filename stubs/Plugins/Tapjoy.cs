// Stand-in for the Tapjoy Unity SDK (ads): the runtime callbacks base and the Android binding, which only return.
namespace TapjoyUnity
{
	public abstract class TapjoyRuntimeCallbacks
	{
		public virtual string GetFyberUserId()
		{
			return null;
		}
	}
}

namespace TapjoyUnity.Internal
{
	public static class ApiBindingAndroid
	{
		public static void Install()
		{
		}
	}
}
