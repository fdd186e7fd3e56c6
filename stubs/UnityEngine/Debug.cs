// Stand-in for the Unity engine: UnityEngine.Debug, the console log (the members g.txt and the Readers call).
// Interim piece for the data branch; the full engine stand-in's Debug replaces it.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			System.Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			System.Console.Error.WriteLine(message);
		}
	}
}
