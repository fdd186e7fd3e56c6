/*
 * Integer device codes: 0 Apple, 1 Android, 2 Windows Phone.
 */
namespace GaldaTia
{	
	public class FrDeviceType
	{	
		public static int APPLE = 0; //苹果设备
		public static int GOOGLE = 1; //安卓设备
		public static int WIN=2; //wp设备
	}
}
