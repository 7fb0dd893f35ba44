// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): interstitials, the rewarded video
// and banners, with the members the game scripts call. No ad network is reached. A load answers on
// the next frame, as the SDK's callbacks come later: it succeeds and raises its loaded event, unless
// AdRequest.NoFill = true, which makes every load of every ad SDK stand-in fail with its failed
// event. Showing a full-screen ad raises opening (and rewarded for the rewarded video), then closed;
// the app is paused at once and resumed on the next frame, as a phone does when a native ad covers
// the game. A shown banner is drawn on the screen with its position. Loads and shows are printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum Gender { Male }
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; internal set; }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        /// <summary>Set by a test or the host: every ad load fails as with no fill.</summary>
        public static bool NoFill;

        internal bool childDirected;

        static AdRequest() { Player.OnReset += () => NoFill = false; }

        internal string Tags { get { return childDirected ? " (child-directed)" : ""; } }

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder AddExtra(string key, string value) { return this; }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                request.childDirected = tagForChildDirectedTreatment;
                return this;
            }

            public AdRequest Build() { return request; }
        }
    }

    /// <summary>What the ad views share: their events, and a load answered on the next frame.</summary>
    public class AdView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<EventArgs> OnAdRewarded;

        internal string label;
        internal bool loaded, destroyed;

        internal void Load(AdRequest request)
        {
            Console.WriteLine("[AdMob] load " + label + request.Tags + (AdRequest.NoFill ? ": no fill" : ""));
            bool noFill = AdRequest.NoFill;
            Player.NextFrame(() =>
            {
                if (destroyed)
                {
                    return;
                }
                loaded = !noFill;
                if (loaded && OnAdLoaded != null)
                {
                    OnAdLoaded(this, EventArgs.Empty);
                }
                if (noFill && OnAdFailedToLoad != null)
                {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                }
            });
        }

        /// <summary>A full-screen ad covers the game: the app is paused, and resumed on the next frame.</summary>
        internal void Cover(bool rewarded)
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("[AdMob] show " + label);
            Raise(OnAdOpening);
            if (rewarded)
            {
                Raise(OnAdRewarded);
            }
            Raise(OnAdClosed);
            Player.Pause(true);
            Player.NextFrame(() => Player.Pause(false));
        }

        void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public class InterstitialAd : AdView
    {
        public InterstitialAd(string adUnitId) { label = "interstitial " + adUnitId; }

        public void LoadAd(AdRequest request) { Load(request); }
        public bool IsLoaded() { return loaded; }
        public void Show() { Cover(false); }
        public void Destroy() { destroyed = true; }
    }

    public class RewardBasedVideoAd : AdView
    {
        static RewardBasedVideoAd instance;

        static RewardBasedVideoAd() { Player.OnReset += () => instance = null; }

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            label = "rewarded video " + adUnitId;
            Load(request);
        }

        public bool IsLoaded() { return loaded; }
        public void Show() { Cover(true); }
    }

    public class BannerView : AdView
    {
        internal bool shown = true, top;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            label = "AdMob banner " + adUnitId + " at the " + position.ToString().ToLower();
            top = AdPosition.Top == position;
            GameObject view = new GameObject(label);
            UnityEngine.Object.DontDestroyOnLoad(view);
            view.AddComponent<BannerOnScreen>().banner = this;
        }

        public void LoadAd(AdRequest request) { Load(request); }
        public void Show() { shown = true; }
        public void Hide() { shown = false; }
        public void Destroy() { destroyed = true; }
    }

    /// <summary>The native banner view, drawn over the game while it is shown and loaded.</summary>
    class BannerOnScreen : MonoBehaviour
    {
        internal BannerView banner;

        void Update()
        {
            if (banner.destroyed)
            {
                Destroy(gameObject);
            }
        }

        void OnGUI()
        {
            if (banner.shown && banner.loaded)
            {
                GUI.Label(new Rect(0, banner.top ? 0 : Screen.height - 50, Screen.width, 50), banner.label);
            }
        }
    }
}
