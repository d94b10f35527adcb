/// <summary>
/// Holds the ad zone id that AdColonyButton passes to AdColony.
/// </summary>
public static class AdColonyManager
{
	public static string ZoneId = "vz_hamster_reward";
}
