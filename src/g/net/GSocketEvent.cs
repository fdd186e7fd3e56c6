/*
 * Control message placed on the receive queue alongside responses. It carries an event type and an
 * optional close code, which defaults to 0.
 */
namespace g.net
{
	public class GSocketEvent : GSocketMessage
	{
		private GSocketEventType stype;
		private sbyte code;
		public GSocketEvent(GSocketEventType stype)
		{
			this.stype = stype;
		}

		public GSocketEvent(GSocketEventType stype, sbyte code)
		{
			this.stype = stype;
			this.code = code;
		}

		public GSocketEventType GetStype()
		{
			return this.stype;
		}

		public sbyte GetCode()
		{
			return code;
		}
	}
}
