// Stand-in for the AppLovin SDK: a rewarded video that is ready unless AD_VIDEO is failed, and whose
// events go by SendMessage("onAppLovinEventReceived", ...) to the object named as the listener.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public static class AppLovin
{
	static string listener;
	static bool loaded;

	public static void InitializeSdk()
	{
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
		listener = gameObjectName;
	}

	public static void LoadRewardedInterstitial()
	{
		loaded = Advertisement.IsReady();
	}

	public static bool IsIncentInterstitialReady()
	{
		return loaded;
	}

	public static void ShowRewardedInterstitial()
	{
		loaded = false;
		bool watched = Environment.GetEnvironmentVariable("AD_VIDEO") != "skipped";
		Console.WriteLine("AppLovin: rewarded video " + (watched ? "watched" : "skipped"));
		var target = GameObject.Find(listener);
		if (target == null) {
			return;
		}
		if (watched) {
			target.SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO", SendMessageOptions.DontRequireReceiver);
		}
		target.SendMessage("onAppLovinEventReceived", "HIDDENREWARDED", SendMessageOptions.DontRequireReceiver);
	}
}
