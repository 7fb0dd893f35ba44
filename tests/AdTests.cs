/*
 * Exercises the ad player and the banner through scene 0 and the menu, against an ad server
 * started on a local port for each test with the given network list and wait. Start resets the
 * player, replaces the server, points STUB_WEB_HOST at it, loads scene 0 with an optional setUp
 * hook, then loads the menu and returns what the menu load printed. Show sends an ad message to
 * the ad player with the Game object as its argument and runs for a while. Every answer to a
 * request lands in the Game component's answers list, so tests check printed log lines, the screen
 * text and Answers in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The ad player and the banner, from scene 0, with the ad server stand-in serving a list.</summary>
public class AdTests
{
    /// <summary>
    /// Shared by all tests; Start stops the previous server before starting the next, so only one
    /// listens at a time.
    /// </summary>
    static AdServer server;

    /// <summary>
    /// Looked up by name on every access, so after a level load these properties reach the current
    /// objects rather than ones held from before.
    /// </summary>
    static AdPlayer Ads { get { return GameObject.Find("QualatraVideoAds").GetComponent<AdPlayer>(); } }
    static GlobalVariables Global { get { return GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>(); } }
    /// <summary>
    /// One entry is added per answered request, in order: true after an ad played or an in-house
    /// screen was closed, false when the request was held back or nothing was shown.
    /// </summary>
    static List<bool> Answers { get { return GameObject.Find("Game").GetComponent<Scenes.Game>().answers; } }
    /// <summary>
    /// The screen lines are joined with newlines, so one Contains check can search the whole
    /// screen.
    /// </summary>
    static string Screen { get { return string.Join("\n", Player.Screen()); } }

    /// <summary>Scene 0, set up as given, then the menu, until the ads are set up; what was printed.</summary>
    static string Start(string list, string wait = "0", Action setUp = null)
    {
        Player.Reset();
        if (server != null)
        {
            server.Stop();
        }
        // The new server is started before the environment variable is set, because the variable
        // needs the port the server reports.
        server = AdServer.Start(0, list, wait);
        // Set before scene 0 loads, so every request the game makes in this test goes to the
        // server just started.
        Environment.SetEnvironmentVariable("STUB_WEB_HOST", "127.0.0.1:" + server.Port);
        // A player who gave a year of birth before; the family app's tests forget it.
        PlayerPrefs.SetInt("ageVerifYear", 1990);
        // Scene 0 must print nothing from the ad server: the ad list is asked for only once the
        // menu loads, which is the output this method returns.
        string inSceneZero = Printed.During(() =>
        {
            Player.LoadLevel(0, Scenes.Start);
            // setUp runs after scene 0 is loaded but before its first second runs, so inspector
            // fields, AdRequest.NoFill or the stored birth year it changes are in place when the
            // ads are set up.
            if (setUp != null)
            {
                setUp();
            }
            Player.Run(1);
        });
        Assert.DoesNotContain("[ad server]", inSceneZero);
        return Printed.During(() =>
        {
            Player.LoadLevel(1, Scenes.Menu);
            Player.Run(1);
        });
    }

    /// <summary>
    /// seconds is the time run after sending; with 0 the message is sent with no time passing,
    /// which checks what a request gets right after another.
    /// </summary>
    static string Show(string message = "QualatraShowVideoAd", float seconds = 1)
    {
        return Printed.During(() =>
        {
            Ads.gameObject.SendMessage(message, GameObject.Find("Game"));
            Player.Run(seconds);
        });
    }

    /// <summary>
    /// Two frames follow the press, so both the button's handler and what it sets off on the next
    /// frame are in the returned output.
    /// </summary>
    static string Press(string button)
    {
        return Printed.During(() =>
        {
            Player.PressButton(button);
            Player.Frame();
            Player.Frame();
        });
    }

    [Fact]
    public void AtStartTheListedNetworksTheInspectorAllowsAreSetUp()
    {
        string printed = Start("admobinterstitial,adcolony,flurry,admobincentive,qualatrainterstitial", "0", () => Ads.AdColonyActive = false);

        // The list request carries the year of birth 1990 stored by Start as y; adcolony is listed
        // but switched off by setUp, so no AdColony line may appear.
        Assert.Contains("videoad_unity_android.pl app_name=example.game build_id=example_android own_apps=example.other y=1990 getPrioList=y\n", printed);
        Assert.Contains("[AdMob] load interstitial YOUR_ADMOB_INTERSTITIAL_ID", printed);
        Assert.Contains("[AdMob] load rewarded video", printed);
        Assert.Contains("[Flurry] load Basic_Interstitial", printed);
        Assert.True(Ads.GetComponentInChildren<qualatraInterstitial>().interstitialActive);
        Assert.DoesNotContain("[AdColony]", printed);
        // This ad unit belongs to no listed network and must not be loaded.
        Assert.DoesNotContain("YOUR_ADX_INTERSTITIAL_ID", printed);
    }

    [Fact]
    public void AVideoAdPlaysIsLoggedAndItsWaitHoldsBackOnlyNormalRequests()
    {
        // The server answers with a 30-second wait along with the list.
        Start("admobinterstitial,adcolony,qualatrainterstitial", "30");
        string printed = Show();
        Assert.Equal(new[] { true }, Answers);
        Assert.Contains("[AdMob] show interstitial", printed);
        Assert.Contains("adnw_unity.pl ad_network=admob ad_id= app_name=example.game build_id=example_android\n", printed);
        // After the ad the audio is running again and the game shows its Resume button.
        Assert.False(AudioListener.pause);
        Assert.Contains("button \"Resume\"", Screen);

        // Sent with no time passing, the next normal request falls inside the 30-second wait: it
        // answers false and makes no call to the ad server.
        printed = Show("QualatraShowVideoAd", 0);
        Assert.Equal(new[] { true, false }, Answers);
        Assert.DoesNotContain("[ad server]", printed);

        // The instant request is not held back by the wait and answers true.
        Show("QualatraShowVideoAdInstant");
        Assert.Equal(new[] { true, false, true }, Answers);
    }

    [Fact]
    public void TheServerListCanHoldBackTheNextListOrStopListsForTheSession()
    {
        // The wait:20 entry gives no network, so the first request answers false.
        Start("wait:20", "0");
        Show();
        Assert.Equal(new[] { false }, Answers);
        // For the next 20 seconds no list is fetched; a request after them fetches the list again.
        Assert.DoesNotContain("[ad server]", Show("QualatraShowVideoAd", 20));
        Assert.Contains("videoad_unity_android.pl", Show());

        // DONTgetPrioList stops list requests for the rest of the session, while the networks
        // already listed still play.
        Start("DONTgetPrioList,admobinterstitial", "0");
        string printed = Show();
        Assert.DoesNotContain("videoad_unity_android.pl", printed);
        Assert.Contains("[AdMob] show interstitial", printed);
        Assert.Equal(new[] { true }, Answers);

        // The network that carries the wait is set up and played.
        Start("admobinterstitial:20", "0");
        Assert.Contains("[AdMob] show interstitial", Show());
        Assert.Equal(new[] { true }, Answers);
    }

    [Fact]
    public void TheInHouseInterstitialCoversTheGameUntilClosedAndIsLogged()
    {
        // The AdMob banner is shown before the in-house ad covers it.
        Start("qualatrainterstitial,admobinterstitial");
        Assert.Contains("AdMob banner", Screen);
        Show();
        // The house ad fills the whole 1280 by 720 screen, hides the banner and removes the quit
        // menu and its controller; no answer is given while it is open.
        Assert.Contains("texture house_ad_1 at (0, 0, 1280, 720)", Screen);
        Assert.DoesNotContain("AdMob banner", Screen);
        Assert.Null(GameObject.Find("Quit Menu"));
        Assert.Null(GameObject.Find("QuitController"));
        Assert.Empty(Answers);

        // Closing answers true and logs the network with the ad's id, without printing the
        // indicator.
        string printed = Press("Close");
        Assert.Equal(new[] { true }, Answers);
        Assert.Contains("ad_network=qualatrainterstitial ad_id=house_ad_1", printed);
        Assert.DoesNotContain("[indicator shown]", printed);
        // Half a second after the close the house ad is gone and the banner, quit menu and quit
        // controller are back.
        Player.Run(0.5f);
        Assert.DoesNotContain("house_ad_1", Screen);
        Assert.Contains("AdMob banner", Screen);
        Assert.NotNull(GameObject.Find("Quit Menu"));
        Assert.NotNull(GameObject.Find("QuitController"));

        // Left and taken up again, the app finishes the in-house ad on resume, answering once.
        Player.Run(1);
        Show();
        Player.Pause(true);
        Player.Pause(false);
        Player.Run(1);
        Assert.Equal(new[] { true, true }, Answers);
        Assert.DoesNotContain("house_ad_1", Screen);
    }

    [Fact]
    public void ANetworkWithoutFillIsPassedOverForTheNextOne()
    {
        // With AdRequest.NoFill set before the networks are set up, the AdMob and AdColony ads get
        // no fill and the request falls through to the in-house ad.
        Start("admobinterstitial,adcolony,qualatrainterstitial", "0", () => AdRequest.NoFill = true);
        string printed = Show();
        Assert.DoesNotContain("[AdMob] show", printed);
        Assert.DoesNotContain("[AdColony] show", printed);
        Assert.Contains("texture house_ad_1", Screen);
    }

    [Fact]
    public void TheSearchForANetworkGivesUpTwentySecondsAfterTheRequest()
    {
        // debugMessages is switched on so the VAD*BREAK line is printed.
        Start("qualatrainterstitial,admobinterstitial", "0", () => Ads.debugMessages = true);
        Show("QualatraShowVideoAd", 5);
        // Closed five seconds after the request, the house ad ends inside the twenty seconds and
        // no VAD*BREAK is printed.
        Assert.DoesNotContain("VAD*BREAK", Press("Close"));
        Player.Run(1);

        // Closed 25 seconds after the request, the limit has passed: VAD*BREAK is printed and
        // AdMob, next in the list, is not shown; both requests still answer true.
        Show("QualatraShowVideoAd", 25);
        string printed = Press("Close");
        Assert.Contains("VAD*BREAK", printed);
        Assert.DoesNotContain("[AdMob] show", printed);
        Assert.Equal(new[] { true, true }, Answers);
    }

    [Fact]
    public void TheRewardedAdAnswersWhetherItRewarded()
    {
        Start("admobincentive,admobinterstitial", "0", () => Ads.debugMessages = true);
        // Rewarded ads are available because admobincentive is in the list.
        Assert.True(Ads.areThereIncentiveAds());
        string printed = Show("QualatraShowVideoAdIncentive");
        Assert.Contains("[AdMob] show rewarded video", printed);
        Assert.DoesNotContain("show interstitial", printed);
        Assert.Equal(new[] { true }, Answers);

        // The reload after the next one fails once and is tried again. Then, on an iPhone, where
        // the close event finishes it, the one after answers once.
        Player.Run(1);
        AdRequest.NoFill = true;
        Ads.gameObject.SendMessage("QualatraShowVideoAdIncentive", GameObject.Find("Game"));
        // The empty body is deliberate: the condition runs one frame and searches its output for
        // ": no fill", and the cap of 60 frames ends the loop if that line never comes.
        for (int i = 0; i < 60 && !Printed.During(Player.Frame).Contains(": no fill"); i++)
        {
        }
        // With fill allowed again, the second second lets the reload be tried again.
        AdRequest.NoFill = false;
        Player.Run(1);
        Application.platform = RuntimePlatform.IPhonePlayer;
        printed = Show("QualatraShowVideoAdIncentive");
        // Splitting on the event text and skipping the first piece leaves one piece per
        // occurrence, so Single asserts the close event was received exactly once.
        Assert.Single(printed.Split("HandleIncentiveClosed event received").Skip(1));
        Assert.Equal(new[] { true, true, true }, Answers);
    }

    [Fact]
    public void ATimedAdWaitsForItsRandomInterval()
    {
        Start("admobinterstitial", "0", () =>
        {
            // The wait between timed ads is drawn between 5 and 6 seconds.
            Ads.videoTimedMinWait = 5;
            Ads.videoTimedMaxWait = 6;
        });
        Show("QualatraShowVideoAdTimed");
        // The first timed request comes before the interval is over and adds no answer at all.
        Assert.Empty(Answers);

        // Five more seconds carry the time past the interval, so the next timed request plays and
        // answers true.
        Player.Run(5);
        Show("QualatraShowVideoAdTimed");
        Assert.Equal(new[] { true }, Answers);
        Show("QualatraShowVideoAdTimed");
        // The request right after it adds no answer, as the interval holds again once an ad has
        // played.
        Assert.Equal(new[] { true }, Answers);
    }

    [Fact]
    public void OfflineTheNoConnectionScreenShowsOnlyWhenActive()
    {
        Start("admobinterstitial");
        // With no connection the request shows the in-house no-connection screen and answers only
        // when it is closed.
        Application.internetReachability = NetworkReachability.NotReachable;
        Show();
        Assert.Contains("texture no_connection", Screen);
        Assert.Contains("No internet connection", Screen);
        Assert.Empty(Answers);
        Press("Close");
        Assert.Equal(new[] { true }, Answers);

        // With that screen switched off, an offline request answers false at once.
        Ads.QualatraNoConnectionActive = false;
        Show("QualatraShowVideoAd", 0);
        Assert.Equal(new[] { true, false }, Answers);
    }

    [Fact]
    public void InterstitialsStopOnABadDeviceAndRestartForTheNextAd()
    {
        // Stopped before the networks are set up, they are set up, and restart with the next ad.
        Start("adcolony,qualatrainterstitial,admobinterstitial", "0", () => Ads.StopAllInterstitial());
        // The stop made in setUp is still in force after the networks were set up.
        Assert.True(Ads.adstopped);
        Ads.RestartAllInterstitial();
        Ads.StopOnBadDeviceInterstitial();
        Assert.False(Ads.adstopped);
        // With processorCount set to 2 the same check counts the device as bad and stops
        // interstitials; with the default count it left them running.
        SystemInfo.processorCount = 2;
        Ads.StopOnBadDeviceInterstitial();
        Assert.True(Ads.adstopped);

        // A restart loads the AdMob interstitial and requests AdColony again.
        string printed = Printed.During(Ads.RestartAllInterstitial);
        Assert.Contains("[AdMob] load interstitial", printed);
        Assert.Contains("[AdColony] request", printed);
        Assert.False(Ads.adstopped);

        // Stopped while the list is fetched, the loaded AdColony ad is dropped: the next one plays.
        Player.Frame();
        printed = Printed.During(() =>
        {
            Ads.gameObject.SendMessage("QualatraShowVideoAd", GameObject.Find("Game"));
            Ads.StopAllInterstitial();
            Player.Run(1);
        });
        Assert.DoesNotContain("[AdColony] show", printed);
        Press("Close");
        Player.Run(1);

        // The next request plays AdColony and clears the stop, giving the second true answer.
        Assert.Contains("[AdColony] show", Show());
        Assert.False(Ads.adstopped);
        Assert.Equal(new[] { true, true }, Answers);
    }

    [Fact]
    public void KillAllAdsTakesAdColonyOut()
    {
        Start("adcolony,qualatrainterstitial");
        // After KillAllAds AdColony is destroyed and the request falls to the in-house ad.
        Assert.Contains("[AdColony] destroy", Printed.During(() => Ads.gameObject.SendMessage("KillAllAds", GameObject.Find("Game"))));
        Assert.DoesNotContain("[AdColony] show", Show());
        Assert.Contains("texture house_ad_1", Screen);
    }

    static void Family()
    {
        // With the stored year at 0 the app asks for a year of birth at start, and sets up no
        // network until one is given.
        PlayerPrefs.SetInt("ageVerifYear", 0);
    }

    static string EnterYear(string year)
    {
        return Printed.During(() =>
        {
            // Types the year, lets a frame take it, presses OK and runs half a second, returning
            // what was printed.
            Player.Type(year);
            Player.Frame();
            Player.PressButton("OK");
            Player.Run(0.5f);
        });
    }

    [Fact]
    public void AFamilyAppSetsUpNoNetworkBeforeABirthYearAndAsksChildDirectedAdsUnderThirteen()
    {
        string printed = Start("admobinterstitial,qualatrainterstitial", "0", Family);
        Assert.DoesNotContain("[ad server]", printed);
        Assert.DoesNotContain("[AdMob] load interstitial", printed);
        Assert.Contains("Your year of birth", Screen);

        // A year that is not a number, one in the future or a negative one is refused and fetches
        // no list.
        EnterYear("abc");
        Assert.Contains("Please enter a valid year of birth", Screen);
        Assert.DoesNotContain("[ad server]", EnterYear((DateTime.Now.Year + 1).ToString()));
        Assert.DoesNotContain("[ad server]", EnterYear("-1990"));

        // A player born twelve years before the current year is under thirteen, so the
        // interstitial is loaded child-directed.
        int year = DateTime.Now.Year - 12;
        printed = EnterYear(year.ToString());
        Assert.DoesNotContain("year of birth", Screen);
        Assert.Contains("y=" + year + " getPrioList=y", printed);
        Assert.Contains("[AdMob] load interstitial YOUR_ADMOB_INTERSTITIAL_ID (child-directed)", printed);
    }

    [Fact]
    public void AtThirteenTheAdsAreNoLongerChildDirected()
    {
        Start("admobinterstitial", "0", Family);
        string printed = EnterYear((DateTime.Now.Year - 13).ToString());
        // The newline right after the ad unit shows that nothing, and no child-directed mark,
        // follows it.
        Assert.Contains("[AdMob] load interstitial YOUR_ADMOB_INTERSTITIAL_ID\n", printed);
    }

    [Fact]
    public void TheWindowsInterstitialBlocksTheRaycastersUntilItIsClosed()
    {
        int asked = 0;
        // The request event is counted, and must be raised exactly once while the ads are set up.
        Start("windowsinterstitial", "0", () => Ads.RequestWindowsInterstitialEvent = arg => asked++);
        Assert.Equal(1, asked);
        GraphicRaycaster open = new GameObject("Canvas").AddComponent<GraphicRaycaster>();
        GraphicRaycaster off = new GameObject("Canvas Off").AddComponent<GraphicRaycaster>();
        // One raycaster is already off, to check that the close restores only those the ad
        // switched off.
        off.enabled = false;
        bool shown = false;
        Ads.ShowWindowsInterstitialEvent = arg => shown = true;
        // The ready flag is set by hand so the request goes to the show event.
        Ads.InterstitialWindowsReady = true;

        Show();
        Assert.True(shown);
        Assert.False(open.enabled);
        Assert.Empty(Answers);

        // The test unpauses the player after the closed status before checking the answer and the
        // raycasters; the ready flag is cleared after the close.
        Ads.InterstitialStatusResult("closed");
        Player.Pause(false);
        Assert.Equal(new[] { true }, Answers);
        Assert.True(open.enabled);
        Assert.False(off.enabled);
        Assert.False(Ads.InterstitialWindowsReady);
    }

    [Fact]
    public void TheBannerMovesAndIsRebuiltAfterARotationOrALevelLoad()
    {
        Start("admobinterstitial");
        // The banner label starts at the bottom, its top at y 670 on the 720-pixel screen.
        Assert.Contains("label \"AdMob banner banner-android at the bottom\" at (0, 670", Screen);

        GameObject manager = GameObject.Find("QualatraAdsManager");
        manager.SendMessage("SetPosition", "top");
        Player.Frame();
        Assert.Contains("label \"AdMob banner banner-android at the top\" at (0, 0", Screen);

        // Swapping width and height turns the screen upright; within 1.1 seconds a new banner is
        // loaded, and the same follows a level load.
        UnityEngine.Screen.width = 720;
        UnityEngine.Screen.height = 1280;
        Assert.Contains("[AdMob] load AdMob banner", Printed.During(() => Player.Run(1.1f)));
        Assert.Contains("[AdMob] load AdMob banner", Printed.During(() =>
        {
            Player.LoadLevel(1, Scenes.Menu);
            Player.Run(1.1f);
        }));

        // With nobanner the banner is gone and no label reading mda is drawn.
        manager.SendMessage("SetPosition", "nobanner");
        Player.Run(0.1f);
        Assert.DoesNotContain("AdMob banner", Screen);
        Assert.DoesNotContain("\"mda\"", Screen);

        // Banners come back after a video ad: a new one, as the old view is gone.
        Show();
        Assert.Contains("label \"AdMob banner banner-android at the top\"", Screen);
    }

    [Fact]
    public void AFailedBannerIsTriedAgainAndAStoreBuildTakesItsAdUnit()
    {
        Start("admobinterstitial", "0", () =>
        {
            AdRequest.NoFill = true;
            // The amazon build id makes the banner load use banner-amazon; with no fill no banner
            // shows at first.
            Global.global_app_build_id = "example_amazon";
        });
        Assert.DoesNotContain("AdMob banner", Screen);
        // Within a second the failed banner is loaded again.
        Assert.Contains("[AdMob] load AdMob banner banner-amazon", Printed.During(() => Player.Run(1)));

        AdRequest.NoFill = false;
        Player.Run(1.1f);
        // Once fill is allowed, the next try shows the banner at the bottom.
        Assert.Contains("AdMob banner banner-amazon at the bottom", Screen);
    }
}
