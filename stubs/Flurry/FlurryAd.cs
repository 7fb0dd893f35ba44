// Stand-in for the Flurry ads SDK (FlurryAd, FlurryAdAgent), with the members the game scripts
// call. No ad network is reached. A load answers on the next frame: received, or failed while
// GoogleMobileAds.Api.AdRequest.NoFill is set. Showing the interstitial raises present, video
// finished and dismiss; the app is paused at once and resumed on the next frame, as a phone does
// when a native ad covers the game. Loads and shows are printed.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public static class FlurryAdAgent
{
    public static event Action OnReceiveAdInterstitial;
    public static event Action<string> OnFailedToReceiveAdInterstitial;
    public static event Action OnPresentScreenInterstitial;
    public static event Action OnDismissScreenInterstitial;
    public static event Action OnLeaveApplicationInterstitial;
    public static event Action OnVideoAdFinished;

    static FlurryAdAgent()
    {
        Player.OnReset += () =>
        {
            OnReceiveAdInterstitial = OnPresentScreenInterstitial = OnDismissScreenInterstitial = null;
            OnLeaveApplicationInterstitial = OnVideoAdFinished = null;
            OnFailedToReceiveAdInterstitial = null;
        };
    }

    /// <summary>The agent keeps one game object for its callbacks.</summary>
    public static void RetainGameObject(ref bool found, GameObject go) { found = true; }

    internal static void Raise(Action handler)
    {
        if (handler != null)
        {
            handler();
        }
    }

    internal static void Received(bool noFill)
    {
        if (noFill && OnFailedToReceiveAdInterstitial != null)
        {
            OnFailedToReceiveAdInterstitial("No fill");
        }
        if (!noFill)
        {
            Raise(OnReceiveAdInterstitial);
        }
    }

    internal static void Shown()
    {
        Raise(OnPresentScreenInterstitial);
        Raise(OnVideoAdFinished);
        Raise(OnDismissScreenInterstitial);
    }
}

public class FlurryAd
{
    static FlurryAd instance;
    string interstitialSpace;
    bool loaded;

    static FlurryAd() { Player.OnReset += () => instance = null; }

    public static FlurryAd Instance() { return instance ?? (instance = new FlurryAd()); }

    public void Init(string apiKey, string bannerTop, string bannerBottom, string interstitial) { interstitialSpace = interstitial; }
    public void SetTestMode(bool testMode) { }

    public void LoadInterstitialAd(bool show)
    {
        Console.WriteLine("[Flurry] load " + interstitialSpace + (AdRequest.NoFill ? ": no fill" : ""));
        bool noFill = AdRequest.NoFill;
        Player.NextFrame(() =>
        {
            loaded = !noFill;
            FlurryAdAgent.Received(noFill);
        });
    }

    public void ShowInterstitialAd()
    {
        if (!loaded)
        {
            return;
        }
        loaded = false;
        Console.WriteLine("[Flurry] show " + interstitialSpace);
        FlurryAdAgent.Shown();
        Player.Pause(true);
        Player.NextFrame(() => Player.Pause(false));
    }
}
