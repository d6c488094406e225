// Stand-in for the ad services: the AdMob plug-in (namespace admob) and LanteVexADS (interstitials).
// They can't be had here; they answer as if ads are on and print each banner or ad instead of showing it.
using System;

namespace admob
{
	public enum AdSize { Banner, MediumRectangle, SmartBanner }

	public enum AdPosition { TOP_CENTER, TOP_LEFT }

	public class Admob
	{
		static readonly Admob instance = new Admob();

		public static Admob Instance() => instance;

		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName) =>
			Console.WriteLine($"banner {instanceName} shown: {size} at {position}");

		public void removeBanner(string instanceName) => Console.WriteLine($"banner {instanceName} removed");
	}
}

public static class LanteVexADS
{
	public static void LevelFailedAD() => Console.WriteLine("ad: level failed");
	public static void LevelCompletedAD() => Console.WriteLine("ad: level completed");
	public static void PauseGameAD() => Console.WriteLine("ad: game paused");
}
