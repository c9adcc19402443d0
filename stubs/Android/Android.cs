// Stand-in for the game's Android bridge (Android) to the ad network and the device account: ad
// actions show nothing (ads are not rebuilt); GET_Account reads the environment variable
// DEVICE_ACCOUNT. Not the bridge's code.
using System;

public static class Android
{
	public enum Action
	{
		AD_Create,
		AD_InterstitalCreate,
		AD_InterstitalLoad,
		AD_InterstitalShow,
		AD_Show,
		AD_Hide,
		GET_Account,
	}

	public static string BannerID = "BANNER_AD_UNIT_ID";
	public static string InterstitalID = "INTERSTITIAL_AD_UNIT_ID";

	/// <summary>The device account; empty until GET_Account is asked.</summary>
	public static string Account = string.Empty;

	public static void action(Action action, string arg = null)
	{
		switch (action)
		{
			case Action.GET_Account:
				Account = Environment.GetEnvironmentVariable("DEVICE_ACCOUNT") ?? string.Empty;
				break;
			default:
				// Ads are not rebuilt: creating, loading, showing or hiding one does nothing.
				break;
		}
	}
}
