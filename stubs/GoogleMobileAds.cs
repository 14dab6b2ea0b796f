// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): ad requests, a full-screen ad that "shows" and reports itself closed,
// a banner that is loaded or destroyed, and the event arguments the ad loader raises.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class CustomNativeEventArgs : EventArgs { }

	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	/// <summary>Loads at once; Show counts the showing and raises OnAdClosed as the player closing it would. One load shows once.</summary>
	public class InterstitialAd
	{
		/// <summary>How many full-screen ads were shown since the engine was last reset.</summary>
		public static int ShowCount { get; private set; }

		public event EventHandler<EventArgs> OnAdClosed;
		bool m_Loaded;

		static InterstitialAd()
		{
			UnityEngine.EngineHost.Resetting += () => ShowCount = 0;
		}

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			m_Loaded = true;
		}

		public bool IsLoaded()
		{
			return m_Loaded;
		}

		public void Show()
		{
			if (!m_Loaded) return;
			m_Loaded = false;
			ShowCount++;
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			m_Loaded = false;
		}
	}

	public class BannerView
	{
		public bool IsLoaded { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			IsLoaded = true;
		}

		public void Destroy()
		{
			IsLoaded = false;
		}
	}
}
