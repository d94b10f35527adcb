// Stand-in for the AdColony video ad SDK. The AD_VIDEO setting says how a video goes: finished
// (default), skipped, or failed, when the zone is not active.
using System;
using UnityEngine.Advertisements;

public static class AdColony
{
	public static Action<bool> OnVideoFinished;

	public static string StatusForZone(string zoneId)
	{
		return Advertisement.IsReady() ? "active" : "off";
	}

	// Plays a video in the zone and reports whether it was watched.
	public static void ShowVideoAd(string zoneId)
	{
		bool shown = Environment.GetEnvironmentVariable("AD_VIDEO") != "skipped";
		Console.WriteLine("AdColony: video in zone " + zoneId + (shown ? " watched" : " skipped"));
		if (OnVideoFinished != null) {
			OnVideoFinished(shown);
		}
	}
}
