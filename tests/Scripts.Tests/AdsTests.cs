using System;
using System.Linq;
using Xunit;

// video reward
public class AdsTests : Game
{
	public AdsTests()
	{
		DiamondShop.UnityAdsActive = true;
		Networks(0, 0, 100);
	}

	static void Networks(int adColony, int appLovin, int unityAds)
	{
		DiamondShop.AdColonyParcent = adColony;
		DiamondShop.AppLovinParcent = appLovin;
		DiamondShop.UnityAdsParcent = unityAds;
	}

	[Fact]
	public void FiveViewsFillTheHeartAndGrantOneLife()
	{
		SavedData("{\"chancePoint\":2}");
		Play("Ads", "wait 0.1", "click Unity Ads Button", "wait 1.2");
		// One view is done, so the label counts down from five to 4.
		Assert.Equal("4 more videos.", Text("Unity Ads Button Rest"));
		for (int i = 0; i < 4; i++) {
			Play(null, "click Unity Ads Button", "wait 1.2");
		}
		Assert.Equal(2, Save.chancePoint);
		// Right after the fifth view, no life has been granted yet. Only these extra two seconds
		// of frames raise chancePoint from 2 to 3 and empty the heart.
		Play(null, "wait 2");
		Assert.Equal(3, Save.chancePoint);
		Assert.Equal(0, Save.unityAdsHeartNum);
		Assert.True(Find<MessageWindow>("Unity Ads Button GetItemWindow").openFlag);
		var views = server.Received("insertUserAction");
		Assert.Equal(5, views.Count);
		Assert.All(views, view => Assert.Equal("106", view["action_category"]));
	}

	[Fact]
	public void EachNetworkReportsItsViewAndTheRouletteButtonAlso107()
	{
		Play("Ads", "wait 0.1");
		Networks(100, 0, 0);
		Assert.Contains("AdColony: video in zone", Play(null, "click Unity Ads Button", "wait 0.2"));
		Networks(0, 100, 0);
		Assert.Contains("AppLovin: rewarded video watched", Play(null, "click Unity Ads Button", "wait 0.2"));
		Networks(0, 0, 100);
		Play(null, "click Roulette Ads Button", "wait 1.2");
		var categories = server.Received("insertUserAction").ConvertAll(view => view["action_category"]);
		// Distinct and sorted, so the check needs each of the four categories at least once,
		// whatever the order of the reports.
		Assert.Equal(new[] { "106", "107", "108", "109" }, categories.Distinct().OrderBy(category => category).ToArray());
		// The two button views and the roulette view each add one to the heart, giving 3.
		Assert.Equal(3, Save.unityAdsHeartNum);
	}

	[Fact]
	public void AFailedVideoCountsNothing()
	{
		Environment.SetEnvironmentVariable("AD_VIDEO", "failed");
		var output = Play("Ads", "wait 0.1", "click Unity Ads Button", "wait 6");
		Assert.Contains("Show : Failed", output);
		Assert.Equal(0, Save.unityAdsHeartNum);
		Assert.Empty(server.Received("insertUserAction"));
	}
}
