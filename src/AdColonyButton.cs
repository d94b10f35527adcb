/// <summary>
/// Shows an AdColony video ad in the zone that AdColonyManager.ZoneId names.
/// </summary>
public static class AdColonyButton
{
	public static void PlayAVideo()
	{
		AdColony.ShowVideoAd(AdColonyManager.ZoneId);
	}
}
