// Stand-in for the Appodeal ads package (AppodealAds.Unity.Api, AppodealAds.Unity.Common): a plain
// stand-in of the ad service written for this game. No ad is fetched or drawn: an ad type counts as
// loaded once it has been initialised, and showing it tells its listener that it was shown and
// then that it closed, straight away.

namespace AppodealAds.Unity.Common
{
	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded();
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
		void onInterstitialClicked();
	}

	public interface ISkippableVideoAdListener
	{
		void onSkippableVideoLoaded();
		void onSkippableVideoFailedToLoad();
		void onSkippableVideoShown();
		void onSkippableVideoFinished();
		void onSkippableVideoClosed();
	}

	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded();
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		void onRewardedVideoClosed();
		void onRewardedVideoFinished(int amount, string name);
	}

	public interface INonSkippableVideoAdListener
	{
		void onNonSkippableVideoLoaded();
		void onNonSkippableVideoFailedToLoad();
		void onNonSkippableVideoShown();
		void onNonSkippableVideoClosed();
		void onNonSkippableVideoFinished();
	}
}

namespace AppodealAds.Unity.Api
{
	using AppodealAds.Unity.Common;

	public static class Appodeal
	{
		public const int INTERSTITIAL = 1;
		public const int SKIPPABLE_VIDEO = 2;
		public const int REWARDED_VIDEO = 4;
		public const int NON_SKIPPABLE_VIDEO = 8;

		static int initialisedTypes;
		static IInterstitialAdListener interstitial;
		static ISkippableVideoAdListener skippable;
		static IRewardedVideoAdListener rewarded;
		static INonSkippableVideoAdListener nonSkippable;

		public static void disableLocationPermissionCheck() { }

		/// <summary>Remembers the ad types (bit flags) until the next initialize.</summary>
		public static void initialize(string appKey, int adTypes) => initialisedTypes = adTypes;

		public static void setInterstitialCallbacks(IInterstitialAdListener listener) => interstitial = listener;
		public static void setSkippableVideoCallbacks(ISkippableVideoAdListener listener) => skippable = listener;
		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => rewarded = listener;
		public static void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener listener) => nonSkippable = listener;

		public static bool isLoaded(int adTypes) => (initialisedTypes & adTypes) != 0;

		/// <summary>Shows the first initialised type among adTypes: its listener hears Shown, then
		/// (non-skippable video) Finished, then Closed. False when no such type was initialised.</summary>
		public static bool show(int adTypes)
		{
			int type = initialisedTypes & adTypes;
			if ((type & INTERSTITIAL) != 0)
			{
				interstitial?.onInterstitialShown();
				interstitial?.onInterstitialClosed();
			}
			else if ((type & SKIPPABLE_VIDEO) != 0)
			{
				skippable?.onSkippableVideoShown();
				skippable?.onSkippableVideoClosed();
			}
			else if ((type & REWARDED_VIDEO) != 0)
			{
				rewarded?.onRewardedVideoShown();
				rewarded?.onRewardedVideoClosed();
			}
			else if ((type & NON_SKIPPABLE_VIDEO) != 0)
			{
				nonSkippable?.onNonSkippableVideoShown();
				nonSkippable?.onNonSkippableVideoFinished();
				nonSkippable?.onNonSkippableVideoClosed();
			}
			return type != 0;
		}
	}
}
