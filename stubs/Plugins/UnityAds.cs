// Stand-in for Unity Ads: prints what it is told.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Console.WriteLine("UnityAds: initialized " + gameId + (testMode ? " (test mode)" : ""));
		}
	}
}
