/*
 * Runs a rewarded-video button. Each frame it shows or hides the button, animates a "Loading"
 * window with cycling dots until a timeout, and moves a heart gauge toward the saved count of
 * watched videos divided by the maximum. A click picks one of three ad networks by a random roll
 * against the shop's percentage shares, and falls back to Unity Ads when the chosen network is not
 * ready. Each completed view, reported by a network callback, adds one to the saved count, posts a
 * history record and forwards the configured messages. When the gauge fills, Update grants the
 * configured item and resets the count.
 */
using UnityEngine;


public class UnityAdsButton : MonoBehaviour
{
	/// <summary>
	/// The gauge moves 1/120 per frame, so a full sweep takes 120 frames.
	/// </summary>
	private const float HeartSpeed = 1.0f / 120.0f;
	/// <summary>
	/// Up to three dots, each step held for 20 frames, giving a 60-frame cycle.
	/// </summary>
	private const int LoadPointMax = 3;
	private const int LoadPointFrame = 20;

	[SerializeField]
	private GameObject buttonObject;
	[SerializeField]
	private MessageWindow loadWindow;
	[SerializeField]
	private MessageWindow getItemWindow;
	[SerializeField]
	private UISprite getItemSprite;

	[SerializeField]
	private MessageWindow infoWindow;
	[SerializeField]
	private UISprite heartSprite;
	[SerializeField]
	private UILabel infoLabel;

	[SerializeField]
	private UILabel restNumLabel;

	private float heartPercent = 0.0f;
	/// <summary>
	/// The displayed fill lags behind heartPercent and closes the gap in HeartSpeed steps.
	/// </summary>
	private float heartDispPercent = 0.0f;
	/// <summary>
	/// Static, so every instance shares it. It is true only during the final fill animation, when
	/// the saved count has reached the maximum.
	/// </summary>
	public static bool AnimationFlag = false;

	[SerializeField]
	private GameObject animationFilter;

	private int loadCount = 0;
	/// <summary>
	/// Seconds left before the loading window closes itself. UnityAdsPlay sets it.
	/// </summary>
	private float loadWindowTime = 0.0f;

	[SerializeField]
	private BuyDiamondWindow.Category category = BuyDiamondWindow.Category.LifeUp;
	[SerializeField]
	private int itemNum = 1;

	[SerializeField]
	private bool resultTouchMessageOnly = false;
	[SerializeField]
	private TouchMessage resultTouchMessage;

	[SerializeField]
	private bool rouletteFlag = false;

	private void Start ()
	{
		AnimationFlag = false;

		// AdColony
		AdColony.OnVideoFinished = OnVideoFinished;

		// AppLovin
		AppLovin.InitializeSdk();
		// Preloads a rewarded ad so one may be ready by the first click.
		AppLovin.LoadRewardedInterstitial();
		AppLovin.SetUnityAdListener("Unity Ads Button");
	}

	// Update is called once per frame
	private void Update ()
	{
		if (buttonObject != null)
		{
			buttonObject.SetActive(DiamondShop.UnityAdsActive);

			// Runs after the shop-flag assignment, so this scene always hides the button.
			if (Application.loadedLevelName == "Cage")
			{
				buttonObject.SetActive(false);
			}
		}

		// Loading
		if (loadWindow != null
			&& loadWindow.gameObject.activeSelf)
		{
			loadWindow.text = "Loading";
			// Here n is loadCount/20+1. Counts 0–19 show one dot, 20–39 two and 40–59 three, then
			// the counter wraps to 0.
			for (int i = 0, n = loadCount / LoadPointFrame + 1 ; i < n ; ++i)
			{
				loadWindow.text += ".";
			}
			++loadCount;
			if (loadCount >= (LoadPointFrame*LoadPointMax))
			{
				loadCount = 0;
			}

			// This timeout closes the window even if no ad callback ever arrives.
			loadWindowTime -= Time.deltaTime;
			if (loadWindowTime <= 0.0f)
			{
				loadWindowTime = 0.0f;
				loadWindow.gameObject.SetActive(false);
			}

		}

		// ハート
		if (heartSprite != null && heartSprite.gameObject.activeInHierarchy == true)
		{
			// The cast avoids integer division. For example, 2 of 5 videos gives 0.4.
			heartPercent = (float)SaveData.instance.data.unityAdsHeartNum / DiamondShop.UnityAdsHeartMaxNum;

			bool anime = false;
			if (heartDispPercent < heartPercent)
			{
				anime = true;
				heartDispPercent += HeartSpeed;
				// Clamping stops the step from overshooting the target and oscillating around it.
				if (heartDispPercent >= heartPercent)
				{
					heartDispPercent = heartPercent;
				}
			}
			else if (heartDispPercent > heartPercent)
			{
				anime = true;
				heartDispPercent -= HeartSpeed;
				if (heartDispPercent <= heartPercent)
				{
					heartDispPercent = heartPercent;
				}
			}
			// Both values are zeroed so the next frame cannot grant again. GetItem also zeroes the
			// saved count, which keeps the target at 0.
			if (heartDispPercent >= 1.0f)
			{
				anime = false;
				heartDispPercent = 0.0f;
				heartPercent = 0.0f;

				GetItem();
			}
			heartSprite.fillAmount = heartDispPercent;

			// 文章
			if (infoLabel != null)
			{
				infoLabel.text = (MainManager.Japanese() == false) ? "Watch videos to recover hearts!" : "動画を見てライフをゲットしちゃおう！";
			}

			// 残り
			if (restNumLabel != null)
			{
				int restNum = DiamondShop.UnityAdsHeartMaxNum - SaveData.instance.data.unityAdsHeartNum;
				if (restNum > 0)
				{
					restNumLabel.text = (MainManager.Japanese() == false) ? "" + restNum + " more videos." : "あと" + restNum + "回でライフ1つゲット！";
				}
				else 
				{
					restNumLabel.text = (MainManager.Japanese() == false) ? "Complete!" : "満タン！";
				}
			}

			// The filter is shown only while the gauge is still moving with the count at the
			// maximum.
			AnimationFlag = anime && !(SaveData.instance.data.unityAdsHeartNum < DiamondShop.UnityAdsHeartMaxNum);
			if (animationFilter != null)
			{
				animationFilter.SetActive(AnimationFlag);
			}

		}


	}

	private void OnClick ()
	{
		Show();
	}

	private void Show ()
	{
		// The roll is 0–99. With shares of 30/30/40, 0–29 goes to AdColony, 30–59 to AppLovin and
		// 60–99 to Unity Ads. When rouletteFlag is set, the AppLovin range falls through to Unity
		// Ads. If the shares sum to less than 100, high rolls play nothing.
		int rand = Random.Range(0, 100);

		// AdsColony
		if (rand < DiamondShop.AdColonyParcent)
		{
			if (AdColony.StatusForZone(AdColonyManager.ZoneId) == "active")
			{
				AdColonyButton.PlayAVideo();
			}
			else 
			{
				UnityAdsPlay();
			}
		}
		// AppLovin
		else if (rand < (DiamondShop.AdColonyParcent + DiamondShop.AppLovinParcent)
			&& rouletteFlag == false)
		{
			if (AppLovin.IsIncentInterstitialReady())
			{
				AppLovin.ShowRewardedInterstitial();
			}
			else 
			{
				// UnityAdsを再生
				UnityAdsPlay();
			}
		}
		// UnityAds
		else if (rand < (DiamondShop.AdColonyParcent + DiamondShop.AppLovinParcent + DiamondShop.UnityAdsParcent))
		{
			UnityAdsPlay();
		}


	}

	private void UnityAdsPlay ()
	{
		// When the ad ends, the callback hides the loading window. Every result except Failed
		// counts as a view.
		UnityAdsManager.Show((UnityEngine.Advertisements.ShowResult r) => {
			Debug.Log("Show : " + r);
			
			if (loadWindow != null)
			{
				loadWindow.gameObject.SetActive(false);
			}
			
			if (r != UnityEngine.Advertisements.ShowResult.Failed)
			{
				SendActionCategoryHistory("106");
			}
		}
		);

		if (loadWindow != null)
		{
			loadWindow.gameObject.SetActive(true);
			// Half a second beyond the manager's limit, so the callback normally closes the window
			// first.
			loadWindowTime = (UnityAdsManager.TimeLimit + 0.5f);
		}
	}

	private void GetItem ()
	{
		// The count is reset before the item is granted, and ads are disabled so the button hides
		// on the next Update.
		SaveData.instance.data.unityAdsHeartNum = 0;
		DiamondShop.UnityAdsActive = false;
		BuyDiamondWindow.GetItem(category, 0, itemNum, 0, true);

		if (getItemWindow != null && getItemSprite != null)
		{
			BuyDiamondWindow.SetSpriteName(getItemSprite, category, 0, false);
			getItemWindow.openFlag = true;
		}
		AnimationFlag = false;
		infoWindow.openFlag = false;
	}

	// チャンスポイントと有料アイテムポイントと履歴を取る
	private void SendActionCategoryHistory (string actionCategory)
	{
		// When set, the view is not counted or posted, but messages are still forwarded and the
		// roulette record is still sent.
		if (resultTouchMessageOnly == false)
		{
			// 動画再生回数+1
			SaveData.instance.data.unityAdsHeartNum++;
		
			ObveZa.MonoBehaviour.WWW.Json.JsonOperation jsonOperation = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create(
				"http://app.example:8080/HamsterLife2Web/rest/history/insertUserAction",	// url
				"device_id", Global.deviceId	// デバイスID ハッシュ化済み
				, "action_state01", DiamondShop.UnityAdsHeartMaxNum.ToString()	// ハートの最高まで
				, "action_state02", SaveData.instance.data.unityAdsHeartNum.ToString()	// 動画を何回見たか
				, "action_state03", SaveData.instance.data.chancePoint.ToString()	// チャンスポイント
				, "user_state01", DiamondShop.UnityAdsDailyDispNum.ToString()	// 1日に見れる回数
				, "user_state02", (SaveData.instance.data.unityAdsDaily + 1).ToString()	// 1日に見た回数
				, "user_state03", SaveData.instance.data.diamondPoint.ToString()	// 有料ポイント
				, "action_category", actionCategory
				, "app_ver", "1"
				);
			jsonOperation.Start();
		}

		if (resultTouchMessage != null)
		{
			// Each entry calls its method with its string parameter. Because of
			// DontRequireReceiver, targets that lack the method are skipped silently.
			for (int i = 0 ; i < resultTouchMessage.sendObjects.Count ; ++i)
			{
				if (resultTouchMessage.sendObjects[i].sendObject != null)
				{
					resultTouchMessage.sendObjects[i].sendObject.SendMessage(
						resultTouchMessage.sendObjects[i].methodName
						, resultTouchMessage.sendObjects[i].stringParam
						, SendMessageOptions.DontRequireReceiver
						);
				}
			}
		}
		ResultTouchMessage();
	}

	private void ResultTouchMessage ()
	{
		// Roulette mode posts a second, shorter record after the view record.
		if (rouletteFlag)
		{
			ObveZa.MonoBehaviour.WWW.Json.JsonOperation jsonOperation = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create(
				"http://app.example:8080/HamsterLife2Web/rest/history/insertUserAction",	// url
				"device_id", Global.deviceId	// デバイスID ハッシュ化済み
				, "action_state01", SaveData.instance.data.chancePoint.ToString()	// チャンスポイント
				, "action_state02", SaveData.instance.data.diamondPoint.ToString()	// 有料ポイント
				, "action_category", "107"
				, "app_ver", "1"
				);
			jsonOperation.Start();
		}
	}

	public void onAppLovinEventReceived(string ev)
	{
		// A reward approval counts as a view. After a rewarded ad is hidden, the next one is
		// preloaded. Other events are ignored.
		if (ev.Contains("REWARDAPPROVEDINFO")) {
			SendActionCategoryHistory("108");
			return;
		}
		else if (ev.Contains("HIDDENREWARDED")) {
			AppLovin.LoadRewardedInterstitial();
			return;
		}
	}

	// AdColony用
	// ビデオ閉じたタイミングで再生数アップ
	// false…広告をスキップ、true…広告を再生
	void OnVideoFinished (bool ad_was_shown)
	{
		// A skipped AdColony video does not count.
		if (ad_was_shown)
		{
			SendActionCategoryHistory("109");
		}
	}		
};
