/*
 * Stand-in for the Google Mobile Ads plugin's rewarded video (no ad service here): LoadAd makes an
 * ad ready at once, and showing a ready ad rewards and closes it; no ad is really shown.
 */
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

    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        bool ready;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            ready = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return ready;
        }

        /// <summary>
        /// A ready ad is watched to its end: it rewards, closes and is used up; with none ready
        /// nothing happens.
        /// </summary>
        public void Show()
        {
            if (!ready)
                return;
            ready = false;
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
