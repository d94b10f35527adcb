// Stand-in for the phone's share sheet: prints what it would share.
using System;

public static class SocialConnector
{
	public static void Share(string text, string url)
	{
		Console.WriteLine("Share: " + text + (string.IsNullOrEmpty(url) ? string.Empty : " " + url));
	}
}
