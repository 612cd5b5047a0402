// Stand-in for an ad network: a banner that shows and hides, and a rewarded video that is always watched to the end.
using System;

public static class AdNetwork
{
	public static bool bannerShown;

	public static void ShowBanner() { bannerShown = true; }
	public static void HideBanner() { bannerShown = false; }
	public static bool IsVideoReady() { return true; }
	public static void ShowRewardedVideo(Action<bool> onFinished) { if (onFinished != null) onFinished(true); }
}
