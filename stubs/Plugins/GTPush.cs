// Stand-in for the Getui push SDK's Unity binding: binding an alias only returns.
namespace GTPush
{
	public static class GTPushBinding
	{
		public static void bindAlias(string alias)
		{
		}
	}
}
