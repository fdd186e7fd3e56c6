// Stands in for the project's LuaEventSystem in ulua's SimpleFramework: the Lua framework's start-up
// (GlobalGenerator) reports its hot-update steps to one listener.
namespace SimpleFramework
{
	public class LuaEventSystem
	{
		public enum EventType
		{
			LoadResVerFinish,
			UpdateSingleFile,
			UpdateLuaResource,
			ExtractLuaResource,
			UpdateLuaResourceFailed,
		}

		public class LuaEvent
		{
			public EventType eventType;
			public object[] args;

			public LuaEvent(EventType eventType, object[] args)
			{
				this.eventType = eventType;
				this.args = args;
			}
		}

		public interface IListener
		{
			void OnRecieveEvent(LuaEvent luaEvent);
		}

		private static IListener s_Listener;

		public static void SetEventListener(IListener listener)
		{
			s_Listener = listener;
		}

		public static void SendEvent(EventType eventType, params object[] args)
		{
			if (s_Listener != null)
				s_Listener.OnRecieveEvent(new LuaEvent(eventType, args));
		}
	}
}
