// Stand-in for the AdColony SDK (namespace AdColony), with the members the game scripts call. No ad
// network is reached. Configure and each interstitial request answer on the next frame: the request
// gives an ad, or fails while GoogleMobileAds.Api.AdRequest.NoFill is set. Showing an ad raises
// opened, then closed; the app is paused at once and resumed on the next frame, as a phone does
// when a native ad covers the game. Requests and shows are printed.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

namespace AdColony
{
    public enum AdOrientationType { AdColonyOrientationAll }
    public enum AdsIAPEngagementType { AdColonyIAPEngagementEndCard }

    public class AppOptions
    {
        public string UserId;
        public AdOrientationType AdOrientation;
    }

    public class AdOptions
    {
        public bool ShowPrePopup;
        public bool ShowPostPopup;
    }

    public class Zone
    {
        public string Identifier;
    }

    public class InterstitialAd
    {
        public string ZoneId;
        public bool Expired;
    }

    public static class Ads
    {
        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action OnRequestInterstitialFailed;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;
        public static event Action<string, string> OnCustomMessageReceived;

        static Ads()
        {
            Player.OnReset += () =>
            {
                OnConfigurationCompleted = null;
                OnRequestInterstitial = null;
                OnRequestInterstitialFailed = null;
                OnOpened = OnClosed = OnExpiring = null;
                OnIAPOpportunity = null;
                OnCustomMessageReceived = null;
            };
        }

        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
            List<Zone> zones = new List<Zone>();
            foreach (string id in zoneIds)
            {
                zones.Add(new Zone { Identifier = id });
            }
            Player.NextFrame(() =>
            {
                if (OnConfigurationCompleted != null)
                {
                    OnConfigurationCompleted(zones);
                }
            });
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            Console.WriteLine("[AdColony] request " + zoneId + (AdRequest.NoFill ? ": no fill" : ""));
            bool noFill = AdRequest.NoFill;
            Player.NextFrame(() =>
            {
                if (noFill && OnRequestInterstitialFailed != null)
                {
                    OnRequestInterstitialFailed();
                }
                if (!noFill && OnRequestInterstitial != null)
                {
                    OnRequestInterstitial(new InterstitialAd { ZoneId = zoneId });
                }
            });
        }

        public static void ShowAd(InterstitialAd ad)
        {
            Console.WriteLine("[AdColony] show " + ad.ZoneId);
            if (OnOpened != null)
            {
                OnOpened(ad);
            }
            if (OnClosed != null)
            {
                OnClosed(ad);
            }
            Player.Pause(true);
            Player.NextFrame(() => Player.Pause(false));
        }

        public static void DestroyAd(string id) { Console.WriteLine("[AdColony] destroy " + id); }
    }
}
