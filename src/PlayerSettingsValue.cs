/// <summary>
/// Holds compile-time constant strings for the product name and bundle version.
/// </summary>
public static class PlayerSettingsValue
{
	public const string PRODUCT_NAME = "Hamster Life";
	public const string BUNDLE_VERSION = "3.3.3";
}
