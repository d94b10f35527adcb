// Stand-ins for the Android side of the maker's bridge: whether the LINE app is installed (the
// LINE_INSTALLED setting, 0 for no), the store, which always answers unpaid, and the interstitial ad
// service.
using System;
using UnityEngine;

namespace Cross.Android
{
	public static class LineManager
	{
		public static bool IsExistApplication {
			get { return Environment.GetEnvironmentVariable("LINE_INSTALLED") != "0"; }
		}
	}

	public class BillingControllerCustom : MonoBehaviour
	{
		// Opens the store's purchase; the stand-in's store answers unpaid and grants nothing.
		public void OnClickExecuteOnCode()
		{
			Debug.Log("Store: purchase not paid");
		}
	}
}

namespace Cross.Android.Ad
{
	public static class AdManager
	{
		public static bool IsLoaded { get { return true; } }
	}

	public class AdController : MonoBehaviour
	{
		public void Play()
		{
			Debug.Log("Interstitial ad plays");
		}
	}
}
