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

    /// <summary>What the full-screen ads share: load, show with pause and resume, events.</summary>
    public class FullScreenAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<EventArgs> OnAdRewarded;

        internal string kind, adUnitId;
        internal bool destroyed;
        bool loaded;

        internal void Load(AdRequest request)
        {
            Console.WriteLine("[AdMob] load " + kind + " " + adUnitId + request.Tags + (AdRequest.NoFill ? ": no fill" : ""));
            bool noFill = AdRequest.NoFill;
            Player.NextFrame(() =>
            {
                loaded = !noFill && !destroyed;
                if (loaded && OnAdLoaded != null)
                {
                    OnAdLoaded(this, EventArgs.Empty);
                }
                if (noFill && !destroyed && OnAdFailedToLoad != null)
                {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                }
            });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("[AdMob] show " + kind + " " + adUnitId);
            Raise(OnAdOpening);
            if ("rewarded video" == kind)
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

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId)
        {
            kind = "interstitial";
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) { Load(request); }
        public void Destroy() { destroyed = true; }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        static RewardBasedVideoAd instance;

        static RewardBasedVideoAd() { Player.OnReset += () => instance = null; }

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd { kind = "rewarded video" }); }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load(request);
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        readonly BannerOnScreen onScreen;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            GameObject view = new GameObject("AdMob banner " + adUnitId);
            UnityEngine.Object.DontDestroyOnLoad(view);
            onScreen = view.AddComponent<BannerOnScreen>();
            onScreen.text = "AdMob banner " + adUnitId + " at the " + position.ToString().ToLower();
            onScreen.top = AdPosition.Top == position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[AdMob] load " + onScreen.text + request.Tags + (AdRequest.NoFill ? ": no fill" : ""));
            bool noFill = AdRequest.NoFill;
            Player.NextFrame(() =>
            {
                if (!onScreen)
                {
                    return;
                }
                onScreen.loaded = !noFill;
                if (!noFill && OnAdLoaded != null)
                {
                    OnAdLoaded(this, EventArgs.Empty);
                }
                if (noFill && OnAdFailedToLoad != null)
                {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                }
            });
        }

        public void Show() { onScreen.shown = true; }
        public void Hide() { onScreen.shown = false; }
        public void Destroy() { UnityEngine.Object.Destroy(onScreen.gameObject); }
    }

    /// <summary>The native banner view, drawn over the game while it is shown and loaded.</summary>
    class BannerOnScreen : MonoBehaviour
    {
        internal string text;
        internal bool shown = true, loaded, top;

        void OnGUI()
        {
            if (shown && loaded)
            {
                GUI.Label(new Rect(0, top ? 0 : Screen.height - 50, Screen.width, 50), text);
            }
        }
    }
}
