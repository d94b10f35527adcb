// Stand-in for the Unity Ads service (UnityEngine.Advertisements). The AD_VIDEO setting says how a
// video goes: finished (default), skipped, or failed, when no video is ever ready.
using System;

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
			var result = Video == "skipped" ? ShowResult.Skipped : ShowResult.Finished;
			Console.WriteLine("Unity Ads: video " + result);
			options.resultCallback(result);
		}
	}
}
