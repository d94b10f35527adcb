/*
 * Show makes a helper GameObject when none is alive and runs a coroutine on it that checks
 * Advertisement.IsReady each frame. Once the ad is ready, the callback becomes its result
 * callback. If TimeLimit seconds of scaled time pass first, the callback gets Failed and no ad is
 * shown.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads の動画。TimeLimit 秒待っても用意できなければ Failed
/// </summary>
public class UnityAdsManager : MonoBehaviour
{
	public static float TimeLimit = 5f;
	static UnityAdsManager runner;

	public static void Show(Action<ShowResult> callback)
	{
		if (!runner) {
			runner = new GameObject("UnityAdsManager").AddComponent<UnityAdsManager>();
		}
		runner.StartCoroutine(WaitAndShow(callback));
	}

	static IEnumerator WaitAndShow(Action<ShowResult> callback)
	{
		float time = 0f;
		while (!Advertisement.IsReady()) {
			if (time >= TimeLimit) {
				callback(ShowResult.Failed);
				yield break;
			}
			time += Time.deltaTime;
			yield return null;
		}
		Advertisement.Show(new ShowOptions { resultCallback = callback });
	}
}
