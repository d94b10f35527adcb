// Stand-in for the Unity Ads service (UnityEngine.Advertisements). The AD_VIDEO setting says how a
// video goes: finished (default), skipped, or failed, when no video is ever ready. A shown video
// plays for a second of frames, then reports its result.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static string Video { get { return Environment.GetEnvironmentVariable("AD_VIDEO") ?? "finished"; } }

		public static bool IsReady()
		{
			return Video != "failed";
		}

		public static void Show(ShowOptions options)
		{
			var player = new GameObject("Unity Ads video").AddComponent<Player>();
			player.StartCoroutine(player.Play(options));
		}

		class Player : MonoBehaviour
		{
			internal IEnumerator Play(ShowOptions options)
			{
				for (float time = 0f; time < 1f; time += Engine.FrameTime) {
					yield return null;
				}
				var result = Video == "skipped" ? ShowResult.Skipped : ShowResult.Finished;
				Console.WriteLine("Unity Ads: video " + result);
				Destroy(gameObject);
				options.resultCallback(result);
			}
		}
	}
}
