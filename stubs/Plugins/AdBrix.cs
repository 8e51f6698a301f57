// Stand-in for the AdBrix Remastered Android plugin: prints what it is told.
using System;

namespace AdBrixRmAOS
{
	public static class AdBrixRm
	{
		public delegate void DeeplinkDelegate(string deepLink);

		public enum AdBrixEventUploadTimeInterval { INTERVAL_1MIN, INTERVAL_5MIN }

		public static event DeeplinkDelegate didReceiveDeeplink;

		public static void InitPlugin() { Console.WriteLine("AdBrix: plugin initialized"); }
		public static void initializeSdk(string appKey, string secretKey) { Console.WriteLine("AdBrix: sdk initialized for " + appKey + ", session started"); }
		public static void setEventUploadTimeInterval(AdBrixEventUploadTimeInterval interval) { Console.WriteLine("AdBrix: upload interval " + interval); }
		public static void SetCallbackHandler(string objectName) { Console.WriteLine("AdBrix: callbacks to " + objectName); }
		public static void startSession() { Console.WriteLine("AdBrix: session started"); }
		public static void endSession() { Console.WriteLine("AdBrix: session ended"); }

		// host control: the platform hands a deep link to the app
		public static void ReceiveDeeplink(string deepLink)
		{
			if (didReceiveDeeplink != null)
			{
				didReceiveDeeplink(deepLink);
			}
		}
	}
}
