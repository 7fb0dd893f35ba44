/*
 * Picks and plays one interstitial or rewarded video per request by walking adOrder, a ranked list
 * of network keys, and starting the first network whose ad is loaded. QualatraShowVideoAdForReal
 * resets the cycle state, GetMyAdsPriorityList may refresh the list from a server, and
 * internalShowAd does the walk. Each network's play method is entered twice: first to show the ad
 * and set adStarted, then again after OnApplicationPause, Update's frame countdown or a close
 * event, to mark adSeen, advance actualAd and reload. Fields such as actualAd, adStarted, adSeen,
 * delayFrames and backFromPause carry one cycle across these calls. StartLater has to finish
 * before requests make sense: it waits for the global settings object, fetches the first list,
 * enables only the networks named there and preloads them.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using AdColony;
using QualatraWeb;



/// <summary>
/// Kept alive across scenes as a single instance; it plays ads from a ranked list of network keys,
/// hides menus, banners and UI input while an ad runs, and reports back through
/// "QualatraVideoAdFinished".
/// </summary>
public class AdPlayer : MonoBehaviour
{
	#region
	/// <summary>
	/// A separate key list with two defaults; Awake refills it the same way when the inspector
	/// leaves it empty.
	/// </summary>
	public string[] adOrderWSA =
		new string[] {
"windowsinterstitial",
"qualatrainterstitial"
	};
	#endregion
	/// <summary>
	/// Set while the qualatra or no-connection interstitial is up, so OnGUI skips the black cover
	/// for those two.
	/// </summary>
	private bool interstitialNoBackground = false;

	#region ads
	[Space(20)]
	public int videoTimedMinWait = 200;
	public int videoTimedMaxWait = 500;
	/// <summary>
	/// Network keys in priority order, read by internalShowAd from index actualAd; a server list
	/// replaces it with 30 slots, and empty slots are skipped.
	/// </summary>
	public string[] adOrder;
	public string[] adOrderIOS;
	
	/// <summary>
	/// Per-network switches read by internalShowAd, the init code and Stop/Restart. StartLater
	/// clears several of them and restores only those named in the fetched list, and the bad-device
	/// rules can turn them off.
	/// </summary>
	[Space(20)]
	public bool QualatraInterstitialActive = true;
	[HideInInspector]
	public bool VungleActive = false;
	[HideInInspector]
	public bool VungleActiveIOS = false;
	public bool AdmobIncentiveActive = false;
	public bool AdmobIncentiveActiveIOS = false;
	public bool AdColonyActive = true;
	public bool AdColonyActiveIOS = true;
	public bool UnityAdsActive = true;
	public bool UnityAdsActiveIOS = true;
	public bool VungleActiveWindows = true;
	public bool AdmobActive = true;
	public bool AdmobActiveIOS = true;
	public bool AdxActive = true;
	public bool AdxActive1 = true;
	public bool AdxActive2 = true;
	public bool AdxActive3 = true;
	public bool WindowsInterstitalActive = true;
	public bool flurryActiveAndroid = true;
	public bool flurryActiveIOS = true;

	/// <summary>
	/// flurryReady is set when Flurry delivers an interstitial. flurryPlayNow asks the receive
	/// handler to show the next one it gets, and playingFlurryAd marks that it did.
	/// </summary>
	private bool flurryReady = false;
	private bool flurryPlayNow = false;
	private bool playingFlurryAd = false;	
	/// <summary>
	/// Cleared by a DONTgetPrioList token in the first list; after that GetMyAdsPriorityList keeps
	/// the current adOrder and fetches nothing.
	/// </summary>
	private bool getPrioList = true;
	/// <summary>
	/// Screen orientation at the time of flurryInit; internalShowAd passes Flurry over while the
	/// screen is turned another way.
	/// </summary>
	private ScreenOrientation SaveOrientation;

	/// <summary>
	/// incentive marks a rewarded request, and for it the caller receives isRewarded instead of
	/// adSeen; isRewarded is set by the reward event.
	/// </summary>
	private bool incentive = false;
    private bool isRewarded = false;

    /// <summary>
    /// Copied from the global settings in StartLater; together with adultUser false it makes every
    /// ad request child-directed.
    /// </summary>
    [HideInInspector]
	public bool familyApp = false;

	/// <summary>
	/// Lets internalShowAd show the offline interstitial when there is no connection, and lets
	/// QualatraShowVideoAdForReal start a cycle while offline.
	/// </summary>
	[Space(20)]
	public bool QualatraNoConnectionActive = false;

	private AndroidJavaClass yume;
	private string YuMeDomainId = "YOUR_YUME_DOMAIN_ID";

	/// <summary>
	/// Awake puts placeholders into empty AdColony ids; AdColonyZoneIdAnyNumber is passed as the
	/// user id in AdColonyInit.
	/// </summary>
	[Space(8)]
	public string AdColonyAppId;
	public string AdColonyZoneId;
	public string AdColonyZoneIdAnyNumber;
	public string AdColonyAppIdIOS;
	public string AdColonyZoneIdIOS;
	public string AdColonyZoneIdAnyNumberIOS;

	[Space(8)]
	public string VungleId;
	public string VungleIdIOS;
	public string VungleIdWindows;
	
	/// <summary>
	/// The store variants fall back to adMobPublisherId in Awake. StartLater swaps one in when the
	/// build id contains its store marker, and a bad-device code set later wins over all of them.
	/// </summary>
	[Space(8)]
	public string adMobPublisherId;
	public string adMobPublisherIdAmazon;
	public string adMobPublisherIdSamsung;
	public string adMobPublisherIdHuawei;
	public string adMobPublisherIdIOSiPhone;
	public string adMobPublisherIdIOSiPad;
	public string adMobPublisherIdWindowsPhone;
	
	/// <summary>
	/// Awake only warns when these are empty and sets no placeholder; CreateAndLoadIncentive loads
	/// with adMobIncentivePublisherId as it stands.
	/// </summary>
	[Space(8)]
	public string adMobIncentivePublisherId;
	public string adMobIncentivePublisherIdIOS;

	/// <summary>
	/// Slots 1 to 3 are optional: while their id is empty they are never created, stopped,
	/// restarted or played.
	/// </summary>
	[Space(8)]
	public string adxPublisherId;
	public string adxPublisherIdIOS;
	public string adxPublisherId1;
	public string adxPublisherIdIOS1;
	public string adxPublisherId2;
	public string adxPublisherIdIOS2;
	public string adxPublisherId3;
	public string adxPublisherIdIOS3;

	[Space(20)]
	public string WindowsStoreApplicationId;
	public string WindowsStoreVideoUnitId;
	public string WindowsPhoneApplicationId;
	public string WindowsPhoneVideoUnitId;
	
	
	//------------------------------
	[Space(20)]
	public string FlurryApiKeyAndroid = "";
	/// <summary>
	/// Ad space names; Awake may replace FlurryAdCode with one of the others by system language, or
	/// set all of them to the static one on a weak device.
	/// </summary>
	string FlurryAdCode = "Basic_Interstitial";
	string FlurryAdCode1 = "Basic_Interstitial1";
	string FlurryAdCode2 = "Basic_Interstitial2";
	string FlurryAdCodeStatic = "Basic_Interstitial_Static";
	/// <summary>
	/// The AdColony ad that is ready to show; null means none is ready, and the request, close and
	/// expiry events keep it current.
	/// </summary>
	private AdColony.InterstitialAd adColonyAd;

	/// <summary>
	/// One loaded interstitial per Google network slot; each is destroyed and rebuilt after it has
	/// been shown or has failed to load.
	/// </summary>
	private GoogleMobileAds.Api.InterstitialAd adMobInterstitial;
	private GoogleMobileAds.Api.InterstitialAd adxInterstitial;
	private GoogleMobileAds.Api.InterstitialAd adxInterstitial1;
	private GoogleMobileAds.Api.InterstitialAd adxInterstitial2;
	private GoogleMobileAds.Api.InterstitialAd adxInterstitial3;
	/// <summary>
	/// Holds the shared rewarded-video instance from the SDK rather than a new object, see
	/// CreateAndLoadIncentive.
	/// </summary>
	private RewardBasedVideoAd adMobIncentive;

	
	#endregion 
	/// <summary>
	/// Per-network opt-outs for weak devices; each one is checked in that network's init or load
	/// method, not here.
	/// </summary>
	public bool YuMeExcludeWithBadDevice = false;
	public bool FlurryExcludeWithBadDevice = false;
	public bool FlurryBadDeviceSetStaticAd = false;
	/// <summary>
	/// A device is treated as weak when its core count is at most StopProcessorLimit or its memory
	/// in MB is at most StopMemoryLimit; with the defaults, a 2-core phone or one with 1024 MB
	/// qualifies.
	/// </summary>
	[Space(20)]
	public int StopProcessorLimit = 2;
	public int StopMemoryLimit = 1024;
	public bool AdcolonyExcludeWithBadDevice = false;
	public bool UnityAdsExcludeWithBadDevice = false;
	/// <summary>
	/// StartLater puts this into adMobPublisherId on any weak device when it is set; the iOS field
	/// is not read by this class.
	/// </summary>
	public string AdmobCodeForBadDeviceAndroid = "";
	public string AdmobCodeForBadDeviceIOS = "";
	public bool QualatraInterstitialExcludeWithBadDevice = false;
	public bool AdxExcludeWithBadDevice = false;
	public bool AdmobIncentiveExcludeWithBadDevices = false;
	
	/// <summary>
	/// True between StopAllInterstitial and RestartAllInterstitial; Update does nothing while it is
	/// set, and a new request restarts first.
	/// </summary>
	[HideInInspector]
	public bool adstopped;
	
	[Space(20)]
	public bool debugMessages = false;
	public bool testMode = false;
	public bool testAdx = false;
	public bool testFlurry = false;

	/// <summary>
	/// Minimum number of frames StartLater waits, counted only outside scene 0, before it looks for
	/// the settings object.
	/// </summary>
	private int waitFramesBeforeActivating = 10;

	/// <summary>
	/// Drawn full screen by OnGUI while adStarted is set, behind any network view drawn above
	/// Unity's GUI.
	/// </summary>
	public Texture2D blackTexture;
	/// <summary>
	/// Cycle state. adSeen means a network finished and counted, actualAd is the adOrder index
	/// being tried, showTheAd is true from the request until internalShowAd runs, showingAd blocks
	/// a second cycle, and adViewed is set by the AdColony open and close events.
	/// </summary>
	private bool adSeen;
	private int actualAd;
	private bool showTheAd;
	private bool showingAd;
	private float myTime = 0.0f;
	/// <summary>
	/// True while a network's ad has been started and not yet finalized; internalShowAd uses it to
	/// let the finalizing call reach the same network again.
	/// </summary>
	[HideInInspector]
	public bool adStarted;
	private bool adViewed;
	/// <summary>
	/// Frames to wait after the app resumes before finalizing; play methods set it to 3, and close
	/// and status events clear it.
	/// </summary>
	[HideInInspector]
	public int delayFrames;
	/// <summary>
	/// Set by OnApplicationPause when the app resumes; Update only counts down delayFrames while it
	/// is set.
	/// </summary>
	[HideInInspector]
	public bool backFromPause;
	
	/// <summary>
	/// When set, StartLater loads no network and every request is answered at once.
	/// </summary>
	private bool premiumApp;
	
	/// <summary>
	/// Set when deactivateQuitMenu hid an active quit menu, so activateQuitMenu shows only what it
	/// hid.
	/// </summary>
	private bool setQuitMenu;
	private GameObject quitMenuObject;
	private bool setQuitButtonController;
	private GameObject quitControllerObject;

	//query
	private string postQuery = "";
	private string myAppName;
	private string myAppBuildID;
	private string googleAdId = "";
	private bool googleLimit;

	/// <summary>
	/// StartLater and GetMyAdsPriorityList post to AdPriorityURL and adPlayedLog posts to
	/// adPlayedLogURL on every platform; the log hosts carry no scheme because adPlayedLog adds it.
	/// </summary>
	private string AdPriorityURL = "https://android.adserver.example/android/ad/videoad/videoad_unity_android.pl";
	private string AdPriorityURLIOS = "https://iphone.adserver.example/games/ad/videoad/videoad_unity_iphone.pl";
	private string AdPriorityURLWSA = "https://wp.adserver.example/games/wp/ad/videoad/videoad_unity_wp.pl";
	private string adPlayedLogURL = "android.adserver.example/android/ad/videoad/adnw_unity.pl";
	private string adPlayedLogURLWSA = "wp.adserver.example/games/wp/ad/videoad/adnw_unity.pl";
	private string adPlayedLogURLIOS = "iphone.adserver.example/games/ad/videoad/adnw_unity.pl";



	private bool UnityAdsCampaignsAvailable = false;

	/// <summary>
	/// Receiver of QualatraVideoAdFinished(bool) for the current request; a later request replaces
	/// it even while an ad runs.
	/// </summary>
	private GameObject MessageBackObject;
	private GameObject myBanner;
	/// <summary>
	/// Start of the gap QualatraShowVideoAdTimed measures; set on every request, on OnLoadingLevel
	/// and when a timed request fires.
	/// </summary>
	private float waitStartTimeSave;
	private AndroidJavaObject progressIntent;
	private AndroidJavaClass brightRollIntent;
	/// <summary>
	/// Realtime moment before which a non-instant request is refused without a fetch; set from a
	/// list suffix or from the play-log reply.
	/// </summary>
	private float timeToWaitTillNewList;
	/// <summary>
	/// Start time of the current request; internalShowAd stops searching 20 seconds after it while
	/// nothing has started.
	/// </summary>
	private float playStartTime;
	/// <summary>
	/// The quit menu's doNotShowResume value from before it was hidden, put back when the menu is
	/// shown again.
	/// </summary>
	private bool resumeQuitMenuStatus;
	/// <summary>
	/// Guards loadingStatus so the indicator, menu and banners are handled once per cycle; it is
	/// cleared when the cycle ends.
	/// </summary>
	private bool loadingActivated;
	private float listPreCachedTime;
	private string vungleorientation;
	/// <summary>
	/// Cleared in StartLater when a family app's user is under 13; it picks child-directed ad
	/// requests.
	/// </summary>
	private bool adultUser = true;
	

	/// <summary>
	/// Runs before Start on every copy. It keeps a single instance, fills in missing ids, and picks
	/// the Flurry ad space before Flurry is touched.
	/// </summary>
	void Awake(){
		

		// Gives the host object a fixed name before the duplicate check.
		this.name = "QualatraVideoAds";

		// The count includes this copy, so a second player destroys itself before any setup and
		// the first one keeps its state.
		UnityEngine.Object[] objects = FindObjectsOfType(GetType());
		
		if (objects.Length >= 2) {
			Destroy(gameObject);
			return;
		}
		
		DontDestroyOnLoad(gameObject);
		
		
		// A 30-slot array keeps the layout of server lists; the slots after the two defaults stay
		// null.
		if (adOrderWSA.Length == 0) {
			adOrderWSA = new string[30];
			adOrderWSA[0] = "windowsinterstitial";
			adOrderWSA[1] = "qualatrainterstitial";
		}


		// Only editor runs print the missing-id warnings below.
		bool showDebug = false;
		if (Application.platform == RuntimePlatform.OSXEditor)
			showDebug = true;
		if (Application.platform == RuntimePlatform.WindowsEditor)
			showDebug = true;


		if (adMobPublisherId == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO adMobPublisherId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adMobPublisherId = "YOUR_ADMOB_INTERSTITIAL_ID";
		}

		// Store-specific ids fall back to the main Android id, so StartLater's store swap never
		// leaves the id empty.
		if (adMobPublisherIdAmazon == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO adMobPublisherIdAmazon in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdAmazon = adMobPublisherId;
		}

		if (adMobPublisherIdSamsung == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO adMobPublisherIdSamsung in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdSamsung = adMobPublisherId;
		}

		if (adMobPublisherIdHuawei == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO adMobPublisherIdHuawei in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdHuawei = adMobPublisherId;
		}

		if (adMobPublisherIdIOSiPhone == string.Empty) {
			if (showDebug)
			Debug.LogWarning("NO adMobPublisherIdIOSiPhone in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdIOSiPhone = "YOUR_ADMOB_INTERSTITIAL_ID_IOS";
		}
		
		if (adMobPublisherIdIOSiPad == string.Empty) {
			if (showDebug)
			Debug.LogWarning("NO adMobPublisherIdIOSiPad in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdIOSiPad = "YOUR_ADMOB_INTERSTITIAL_ID_IOS";
		}

		if (adMobPublisherIdWindowsPhone == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO adMobPublisherIdWindowsPhone in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdWindowsPhone = "YOUR_ADMOB_INTERSTITIAL_ID_WINDOWS_PHONE";
		}


		// The rewarded ids only produce a warning; no placeholder is set for them.
		if (adMobIncentivePublisherId == string.Empty)
			if (showDebug)
				Debug.LogWarning("NO adMobPublisherId INCENTIVE in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");

		if (adMobIncentivePublisherIdIOS == string.Empty)
			if (showDebug)
				Debug.LogWarning("NO adMobPublisherId INCENTIVE in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");


		if (adxPublisherId == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO adxPublisherId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adxPublisherId = "YOUR_ADX_INTERSTITIAL_ID";
		}
		
		
		if (adxPublisherIdIOS == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO adxPublisherId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adxPublisherIdIOS = "YOUR_ADX_INTERSTITIAL_ID_IOS";
		}
		
		// Only the Android slot-0 id is replaced; the iOS and other slots keep their ids.
		if (testAdx)
			adxPublisherId = "YOUR_ADX_TEST_INTERSTITIAL_ID";


		if (AdColonyAppId == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO AdColonyAppId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			AdColonyAppId = "YOUR_ADCOLONY_APP_ID";
		}
		if (AdColonyAppIdIOS == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO AdColonyAppIdIOS in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			AdColonyAppIdIOS = "YOUR_ADCOLONY_APP_ID_IOS";
		}
		
		if (AdColonyZoneId == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO AdColonyZoneId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			AdColonyZoneId = "YOUR_ADCOLONY_ZONE_ID";
		}
		
		if (AdColonyZoneIdIOS == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO AdColonyZoneIdIOS in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			AdColonyZoneIdIOS = "YOUR_ADCOLONY_ZONE_ID_IOS";
		}
		
		if (AdColonyZoneIdAnyNumber == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO AdColonyZoneIdAnyNumber in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			AdColonyZoneIdAnyNumber = "YOUR_ADCOLONY_ZONE_ID";
		}
		
		if (AdColonyZoneIdAnyNumberIOS == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO AdColonyZoneIdAnyNumberIOS in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			AdColonyZoneIdAnyNumberIOS = "YOUR_ADCOLONY_ZONE_ID_IOS";
		}


		// This warning prints on every platform, not only in the editor.
		if (VungleIdWindows == string.Empty) {
			Debug.LogWarning("NO VungleIdWindows in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			VungleIdWindows = "YOUR_VUNGLE_APP_ID_WINDOWS";
		}


		if (WindowsStoreApplicationId == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO WindowsStoreApplicationId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			WindowsStoreApplicationId = "YOUR_WINDOWS_APPLICATION_ID";
		}

		if (WindowsStoreVideoUnitId == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO WindowsStoreVideoUnitId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			WindowsStoreVideoUnitId = "YOUR_WINDOWS_VIDEO_UNIT_ID";
		}

		if (WindowsPhoneApplicationId == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO WindowsPhoneApplicationId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			WindowsPhoneApplicationId = "YOUR_WINDOWS_APPLICATION_ID";
		}
		

		if (WindowsPhoneVideoUnitId == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO WindowsPhoneVideoUnitId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			WindowsPhoneVideoUnitId = "YOUR_WINDOWS_VIDEO_UNIT_ID";
		}


		if (FlurryApiKeyAndroid == string.Empty) {
			if (showDebug)
				Debug.LogWarning("NO FlurryApiKeyAndroid in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			FlurryApiKeyAndroid = "YOUR_FLURRY_API_KEY";
		}

		// On a weak device with the static option set, all three ad space names become the static
		// one, so the language choice below makes no difference.
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			if (FlurryBadDeviceSetStaticAd) {
				FlurryAdCode = FlurryAdCodeStatic;
				FlurryAdCode1 = FlurryAdCodeStatic;
				FlurryAdCode2 = FlurryAdCodeStatic;
			}
		}
		
		// Stops here unless Flurry is on for the platform in use: iPhone with flurryActiveIOS or
		// Android with flurryActiveAndroid.
		if (((!flurryActiveIOS || Application.platform != RuntimePlatform.IPhonePlayer) && (!flurryActiveAndroid || Application.platform != RuntimePlatform.Android))) {
			return;
		}
		
				
		// The first language group keeps FlurryAdCode, the second group uses FlurryAdCode1, and
		// any other language, for example Russian, uses FlurryAdCode2.
		if (Application.systemLanguage == SystemLanguage.Unknown || Application.systemLanguage == SystemLanguage.Japanese || Application.systemLanguage == SystemLanguage.English || Application.systemLanguage == SystemLanguage.German || Application.systemLanguage == SystemLanguage.Finnish || Application.systemLanguage == SystemLanguage.Danish || Application.systemLanguage == SystemLanguage.Norwegian || Application.systemLanguage == SystemLanguage.Swedish || Application.systemLanguage == SystemLanguage.Icelandic || Application.systemLanguage == SystemLanguage.Dutch || Application.systemLanguage == SystemLanguage.French || Application.systemLanguage == SystemLanguage.Korean) {
			
		} else if (Application.systemLanguage == SystemLanguage.Italian || Application.systemLanguage == SystemLanguage.Portuguese || Application.systemLanguage == SystemLanguage.Spanish || Application.systemLanguage == SystemLanguage.Turkish || Application.systemLanguage == SystemLanguage.Hebrew || Application.systemLanguage == SystemLanguage.Catalan || Application.systemLanguage == SystemLanguage.Basque || Application.systemLanguage == SystemLanguage.Afrikaans) {
			FlurryAdCode = FlurryAdCode1;
		} else {
			FlurryAdCode = FlurryAdCode2;
		}
		
		// The static flag is passed by reference, so the agent can record whether it has already
		// met an instance.
		FlurryAdAgent.RetainGameObject(ref _instanceFound, gameObject);
		FlurryAd.Instance(); // Singleton call to reference first
		
	}
	
	// Use this for initialization
	void Start () {
		
		
		
		// Sets the small spinner style and stops any spinner that is still running, so
		// loadingStatus starts from a stopped spinner.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StopActivityIndicator();
		

		
		// The setup waits for scene changes and the settings object, so it runs as a coroutine
		// rather than inside Start.
		StartCoroutine(StartLater());

	}

	/// <summary>
	/// Static, so it is shared by every copy of the player; Awake passes it by reference to the
	/// Flurry agent.
	/// </summary>
	private static bool _instanceFound = false;
	/// <summary>
	/// True for instant and rewarded requests; it skips the list wait, and a list fetch made with
	/// it adds s=y to the form.
	/// </summary>
	private bool playNow = false;
	int deactivateYumePause = 0;
	/// <summary>
	/// True while the offline interstitial is up; internalShowAd and OnApplicationPause treat the
	/// app as offline until it closes.
	/// </summary>
	bool QualatraNoConnectionStarted = false;
	/// <summary>
	/// Birth year from the settings object, 0 until it is set; when above 0 it is sent as the y
	/// field of list requests.
	/// </summary>
	private int age;
	private bool ageVerification;

	#region StartLater
	/// <summary>
	/// Deferred setup. It waits until the game is past scene 0 and the settings object is filled,
	/// reads the settings, limits the networks to the fetched list, and preloads the enabled ones.
	/// </summary>
	IEnumerator StartLater()
	{
		if (debugMessages)
			Debug.Log("VAD-----Start Later");


		// Each of the 10 passes first spins while scene 0 is active, so at least 10 frames pass
		// outside scene 0.
		for (int j=waitFramesBeforeActivating; j>0; j--)
		{
			while (SceneManager.GetActiveScene().buildIndex == 0)
			{
				
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForEndOfFrame();
		}
		
		// The loop body runs once: it waits frame by frame until the settings object exists, then
		// one more frame.
		for (int j=0; j == 0; j--)
		{
			while (GameObject.Find("_KC Global Variable - do not destroy") == false)
			{
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForEndOfFrame();
		}
		
		// The app name is the last field to be filled in, so waiting for it means the other
		// settings can be read below.
		for (int j=0; j==0; j--)
		{
			while (GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_name == string.Empty)
			{
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForEndOfFrame();
		}
				
		
		// Copies the settings once; later changes to the settings object are not seen by this
		// player.
		if (GameObject.Find("_KC Global Variable - do not destroy")) {
			premiumApp = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().premiumApp;
			postQuery = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_query;
			
			myAppName = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_name;
			
			myAppBuildID = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_build_id;
			
			ageVerification = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().ageVerification;
			familyApp = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().familyApp;

			// Checked in this order, so a build id with more than one store marker ends up with
			// the last match.
			if (adMobPublisherIdAmazon != string.Empty && GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_build_id.Contains("amazon")) {
				adMobPublisherId = adMobPublisherIdAmazon;
			}

			if (adMobPublisherIdSamsung != string.Empty && GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_build_id.Contains("samsung")) {
				adMobPublisherId = adMobPublisherIdSamsung;
			}

			if (adMobPublisherIdHuawei != string.Empty && GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_build_id.Contains("huawei")) {
				adMobPublisherId = adMobPublisherIdHuawei;
			}


		}
		
		
		if (debugMessages)
			Debug.Log("VAD----age-verification----------------------------- familyapp:" + familyApp + " age:"+GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().ageVerification);
		
		// A family app without age verification skips all of this and keeps the inspector flags
		// and adOrder, without fetching a list.
		if (!GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().ageVerification && familyApp) {
			
		} else {
			
			if(debugMessages)
				Debug.Log("VAD----age-1----------------------------- " + age);
			
			// Family apps wait until a birth year has been entered before the age is known.
			if (familyApp) {
				for (int j=0; j==0; j--)
				{
					while (GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().ageVerifYear == 0)
					{
						yield return new WaitForEndOfFrame();
					}
					yield return new WaitForEndOfFrame();
				}
				
				age = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().ageVerifYear;
				
				int current_year = System.DateTime.Now.Year;
				
				if (debugMessages)
					Debug.Log("VAD----age is "+current_year+" - "+age+" = "+(current_year - age));

				// A birth year 10 below the current year gives 10, so adultUser becomes false and
				// requests become child-directed; a difference of 13 keeps it true.
				if ((current_year - age) < 13)
					adultUser = false;
			}
			
			
			if(debugMessages)
				Debug.Log("VAD----age-2----------------------------- " + age);
			
			// Each flag is saved and then cleared; the loop further down restores only the
			// networks whose key is in adOrder, so an offline start leaves all of these off.
			bool adcolonyWas = AdColonyActive;
			bool flurryWas = flurryActiveAndroid;
			bool unityWas = UnityAdsActive;
			bool vungleWas = VungleActive;
			bool adxWas = AdxActive;
			bool adx1Was = AdxActive1;
			bool adx2Was = AdxActive2;
			bool adx3Was = AdxActive3;
			bool admobWas = AdmobActive;
			bool admobIncentiveWas = AdmobIncentiveActive;
			
			AdColonyActive = false;
			flurryActiveAndroid = false;
			UnityAdsActive = false;
			VungleActive = false;
			AdxActive = false;
			AdxActive1 = false;
			AdxActive2 = false;
			AdxActive3 = false;
			AdmobActive = false;
			AdmobIncentiveActive = false;
			
			if (debugMessages)
				Debug.Log("VAD=deactivation all");
			
			
			// Offline, nothing is fetched and nothing is restored.
			if (KCNetwork.KCOnline()) {
				
				
				if (debugMessages)
					Debug.Log("VAD----1-------------------------------");
				
				
				// Age-verified apps start from a list holding only the qualatra interstitial; a
				// successful fetch below replaces it.
				if (ageVerification) {
					adOrder = new string[30];
					
					for (int i=0; adOrder.Length-1 >= i; i++) {
						adOrder[i] = "";
					}
					
					adOrder[0] = "qualatrainterstitial";
					
				}
				
				if (debugMessages)
					Debug.Log("VAD---initPrioList---->>>>> 2");
				
				
				// Since listPreCachedTime starts at 0, this check passes on the first run.
				if (listPreCachedTime <= Time.realtimeSinceStartup || playNow) {
					
					if (debugMessages)
						Debug.Log("VAD---initPrioList---->>>>> 2.5");
					
					WWWForm form = new WWWForm();
					// A query of "a=1&b=2" adds fields a=1 and b=2; an empty query splits into one
					// empty pair, which is skipped.
					string[] pairs = postQuery.Split("&"[0]);
					foreach (var pair in pairs)
					{
						string[] values = pair.Split("="[0]);
						if (values[0] != "")
							form.AddField(values[0], values[1]);
						
					}
					
					if (playNow)
						form.AddField("s", "y");
					
					if (debugMessages)
						Debug.Log("VAD---initPrioList---->>>>> age: "+age);
					
					if (age > 0)
						form.AddField("y", age);
					
					// Marks the request as the startup list fetch; request-time fetches send no
					// such field.
					form.AddField("getPrioList", "y");
					
					if (AdmobIncentiveActive || AdmobIncentiveActiveIOS) {
						form.AddField("incentive", "true");
					}
					
					bool retVal = false;
					
					
					// retrieveText runs in the background; the loop yields one frame at a time
					// until status turns true, and the instance is destroyed once it has been
					// read.
					KCWeb kcWeb = KCWeb.Instance;
					string retStr = "";
					kcWeb.retrieveText (AdPriorityURL, form);
					while (kcWeb.status == false) {
						yield return null;
					}
					
					if (kcWeb.error == null) {
						retVal = true;
						retStr = kcWeb.textResult;
					} else {
						retVal = false;
					}
					
					kcWeb.destroyInstance();
					
					// Test mode throws away any reply, so the inspector or age-verification list
					// stays in use.
					if (testMode)
						retVal = false;
					
					if (debugMessages)
						Debug.Log("VAD---list received: "+retVal+"  "+retStr);
					
					
					if (retVal) {
						if (debugMessages)
							Debug.Log("VAD---initPrioList---->>>>> 7");
						adOrder = new string[30];
						
						for (int i=0; adOrder.Length-1 >= i; i++) {
							adOrder[i] = "";
						}
						
						if (debugMessages)
							Debug.Log("VAD---initPrioList---->>>>> 8");
						string[] parts = retStr.Split(","[0]);
						int partInt = 0;
						foreach (string part in parts) {
							
							// The token stops further fetches; its slot stays empty but the index
							// still moves on, so later keys keep their positions.
							if (part.Contains("DONTgetPrioList")) {
								getPrioList = false;
								if (debugMessages)
									Debug.Log("VAD---initPrioList-----DONTgetPrioList---- " + part);
							} else {
								if (debugMessages)
									Debug.Log("VAD---initPrioList---->>>>> " + part);
								adOrder [partInt] = part;
							}
							
							partInt++;
						}
						// A wait after ":" on the first entry is for the next fetch; the key is set up.
						adOrder[0] = adOrder[0].Split(":"[0])[0];
					}
				}
				
				if (debugMessages)
					Debug.Log("VAD----2-------------------------------");
				
				// Clears any wait, so the first request after startup fetches a fresh list.
				timeToWaitTillNewList = 0;
				
				// Starts at actualAd, which is 0 at startup; keys for the qualatra and windows
				// interstitials aren't listed because those flags were never cleared.
				for (int i=actualAd; adOrder.Length-1 >= i; i++) {
					switch(adOrder[i]) {
						case "adxinterstitial":
							AdxActive = adxWas;
							break;
						case "adxinterstitial1":
							AdxActive1 = adx1Was;
							break;
						case "adxinterstitial2":
							AdxActive2 = adx2Was;
							break;
						case "adxinterstitial3":
							AdxActive3 = adx3Was;
							break;
						case "admobinterstitial":
							AdmobActive = admobWas;
							break;
						case "admobincentive":
							AdmobIncentiveActive = admobIncentiveWas;
							break;
						case "flurry":
							flurryActiveAndroid = flurryWas;
							break;
						case "adcolony":
							AdColonyActive = adcolonyWas;
							break;
						case "vungle":
							VungleActive = vungleWas;
							break;
						case "applifier":
							UnityAdsActive = unityWas;
							break;
						default:
							break;
					}
				}
			}
			
			
			
		}
		
		if(debugMessages)
			Debug.Log("VAD---age verification: "+GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().ageVerifYear);
		
		
		// This runs after the store swap, so the weak-device code wins over a store id.
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			if (AdmobCodeForBadDeviceAndroid != string.Empty) {
				adMobPublisherId = AdmobCodeForBadDeviceAndroid;
			}
			
		}

		// Premium apps initialise no network. QualatraShowVideoAdForReal also reports back to
		// premium apps without showing anything.
		if (premiumApp) {
				
		} else {
			
			// Each enabled network starts loading now so that an ad is ready by the first request;
			// Unity Ads and the "vungle" branch have empty bodies.
			if (UnityAdsActive) {
				UnityAdsInit();
			}
			
			if (AdColonyActive) {
				AdColonyInit();
			}
			
			if (VungleActive) {
			}
			
			if (AdmobActive) {
				if (debugMessages)
					Debug.Log("VAD--- init admob 1");
				
				CreateAndLoadInterstitial();
			}
			
			if (AdmobIncentiveActive) {
				if (debugMessages)
					Debug.Log("VAD--- init admob incentive");
				
				CreateAndLoadIncentive();
			}
			
			if (AdxActive) {
				AdxCreateAndLoadInterstitial();
			}
			
			if (AdxActive1) {
				AdxCreateAndLoadInterstitial1();
			}
			
			if (AdxActive2) {
				AdxCreateAndLoadInterstitial2();
			}
			
			if (AdxActive3) {
				AdxCreateAndLoadInterstitial3();
			}
			
			if(flurryActiveAndroid)
				flurryInit();
			
			if(QualatraInterstitialActive)
				qualatraInterstitialInit();
			
			if(WindowsInterstitalActive)
				WindowsCreateAndLoadInterstitial();
                
		}
		
	}
	
	#endregion
	
	/// <summary>
	/// Shows the spinner and hides the quit menu and banners once per cycle, whichever caller comes
	/// first; later calls do nothing until the flag is cleared.
	/// </summary>
	void loadingStatus() {
		if (!loadingActivated) {
			if (debugMessages)
				Debug.Log("VAD---loadingStatus---->>>>> 1");
			activateIndicator();
			if (debugMessages)
				Debug.Log("VAD---loadingStatus---->>>>> 2");
			deactivateQuitMenu();
			if (debugMessages)
				Debug.Log("VAD---loadingStatus---->>>>> 3");
			deactivateBanners();
			if (debugMessages)
				Debug.Log("VAD---loadingStatus---->>>>> 4");
			loadingActivated = true;
		}
	}
	
	/// <summary>
	/// Finalizes a running ad after a resume. For example, a play method sets delayFrames to 3 and
	/// the app resumes: the first frame drops it to 2, the next to 1, which is at most 1, so
	/// internalShowAd runs two frames after the resume, or sooner once adViewed is set.
	/// </summary>
	void Update() {
		if (!adstopped) {
			if (!showTheAd && adStarted && delayFrames > 0 && backFromPause) {
				delayFrames--;
				if (delayFrames <= 1 || adViewed) {
					backFromPause = false;
					delayFrames = 0;
					
					internalShowAd();
				}
			}
			// Handles a resume when a close or status event has already cleared delayFrames to 0,
			// so the first block didn't run.
			if (!showTheAd && adStarted && delayFrames == 0 && backFromPause) {
				backFromPause = false;
				delayFrames = 0;
				
				internalShowAd();
			}
		}
	}
		
	/// <summary>
	/// Stops loading on weak devices only, using the same core and memory limits as everywhere
	/// else.
	/// </summary>
	public void StopOnBadDeviceInterstitial() {
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			
			StopAllInterstitial();
			
		}
	}
	
	/// <summary>
	/// Drops or destroys the loaded ads of the enabled networks and sets adstopped; a second call
	/// does nothing until RestartAllInterstitial runs.
	/// </summary>
	public void StopAllInterstitial() {
		
		if (debugMessages)
			Debug.Log("VAD*stop all interstitials");
		
		if (!adstopped) {
			if (AdColonyActive) {
				AdColonyStop();
			}
			
			if (UnityAdsActive) {
				UnityAdsStop();
			}
			
			if (AdmobActive) {
				AdmobStop();
			}
			
			if (AdxActive) {
				AdxStop();
			}
			
			// Optional slots are handled only when they have an id, in the same way as in their
			// load methods.
			if (AdxActive1 && adxPublisherId1 != string.Empty) {
				AdxStop1();
			}
			
			if (AdxActive2 && adxPublisherId2 != string.Empty) {
				AdxStop2();
			}
			
			if (AdxActive3 && adxPublisherId3 != string.Empty) {
				AdxStop3();
			}
			
			adstopped = true;
			
			if (debugMessages)
				Debug.Log("VAD--- AD stopped");
		}
	}
	
	/// <summary>
	/// Undoes StopAllInterstitial by requesting fresh ads from the same networks; it does nothing
	/// unless the player is stopped.
	/// </summary>
	public void RestartAllInterstitial() {
		if (adstopped) {
			if (AdColonyActive) {
				AdColonyRestart();
			}
			
			if (UnityAdsActive) {
					UnityAdsRestart();
			}
			
			if (AdmobActive) {
				AdmobRestart();
			}
			
			if (AdxActive) {
				AdxRestart();
			}
			
			if (AdxActive1 && adxPublisherId1 != string.Empty) {
				AdxRestart1();
			}
			
			if (AdxActive2 && adxPublisherId2 != string.Empty) {
				AdxRestart2();
			}
			
			if (AdxActive3 && adxPublisherId3 != string.Empty) {
				AdxRestart3();
			}
			
			adstopped = false;
			
			if (debugMessages)
				Debug.Log("VAD--- AD restartet");
		}
	}
	
	/// <summary>
	/// Instant request: playNow skips the list wait and makes a list fetch happen now.
	/// </summary>
	public void QualatraShowVideoAdInstant (GameObject messageObj)
	{
		
		playNow = true;
		incentive = false;
        isRewarded = false;
        QualatraShowVideoAdForReal (messageObj);
	}
	
	/// <summary>
	/// Normal request: it is answered false without showing anything while timeToWaitTillNewList is
	/// still ahead.
	/// </summary>
	public void QualatraShowVideoAd (GameObject messageObj)
	{
		
		playNow = false;
		incentive = false;
        isRewarded = false;
        QualatraShowVideoAdForReal (messageObj);
	}
	
	/// <summary>
	/// Rewarded request: only the "admobincentive" key is tried, and the caller receives
	/// isRewarded.
	/// </summary>
	public void QualatraShowVideoAdIncentive (GameObject messageObj)
	{
		
		if (debugMessages)
			Debug.Log("VAD--- Incentive start");
		
		playNow = true;
		incentive = true;
        isRewarded = false;
        QualatraShowVideoAdForReal (messageObj);
	}
	
	/// <summary>
	/// Common entry for every request. It restarts stopped networks, resets the cycle state and
	/// hands over to GetMyAdsPriorityList, or answers at once when premium or offline.
	/// </summary>
	public void QualatraShowVideoAdForReal (GameObject messageObj)
	{
		if (adstopped) {
			RestartAllInterstitial();
		}
		
		// Stored before the busy check, so a request during a running ad only redirects the
		// pending answer to the new object.
		MessageBackObject = messageObj;
		
		if (showingAd)
			return;
		
		// A new cycle starts at the top of adOrder with no ad started or seen.
		showingAd = true;
		showTheAd = true;
		adViewed = false;
		adSeen = false;
		actualAd = 0;
		delayFrames = 0;
		adStarted = false;
		backFromPause = false;
		
		// Both times are set: waitStartTimeSave for timed requests and playStartTime for
		// internalShowAd's 20-second limit.
		waitStartTimeSave = Time.realtimeSinceStartup;
		playStartTime = Time.realtimeSinceStartup;
		
		// The no-connection option lets a cycle start offline, and internalShowAd then shows the
		// offline interstitial.
		if (KCNetwork.KCOnline() || QualatraNoConnectionActive) {
			if (!premiumApp) {
				StartCoroutine(GetMyAdsPriorityList());
			} else {
				// Premium apps end the cycle here; adSeen was just cleared and the public entry
				// points clear isRewarded, so the answer is false.
				showingAd = false;

				AudioListener.pause = false;

                bool retVal = adSeen;
                if (incentive)
                {
                    retVal = isRewarded;
                }

                if (MessageBackObject) {
                    MessageBackObject.SendMessage("QualatraVideoAdFinished", retVal, SendMessageOptions.DontRequireReceiver);
                }
            }
		} else {
			// Offline without the no-connection option the cycle ends at once, and again the
			// answer is false.
			showingAd = false;

			AudioListener.pause = false;

            bool retVal = adSeen;
            if (incentive)
            {
                retVal = isRewarded;
            }

            if (MessageBackObject) {
                MessageBackObject.SendMessage("QualatraVideoAdFinished", retVal, SendMessageOptions.DontRequireReceiver);
            }
        }
	}
	
	/// <summary>
	/// With the defaults 200 and 500, each call draws a whole number from 200 to 499; if 300 is
	/// drawn and only 250 seconds have passed since waitStartTimeSave, nothing happens and the next
	/// call draws again.
	/// </summary>
	public void QualatraShowVideoAdTimed (GameObject messageObj)
	{
		
		float randomNumber = UnityEngine.Random.Range (videoTimedMinWait, videoTimedMaxWait);
		

		if (waitStartTimeSave + randomNumber <= Time.realtimeSinceStartup) {
			
			waitStartTimeSave = Time.realtimeSinceStartup;
			
			QualatraShowVideoAd (messageObj);
			
		} 
	}
	
	/// <summary>
	/// Restarts the timed-request gap, for callers that send this message when a level loads.
	/// </summary>
	void OnLoadingLevel() {
		waitStartTimeSave = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Looks the banner manager up by object name and does nothing when it isn't in the scene.
	/// </summary>
	void deactivateBanners() {
		if (GameObject.Find("QualatraAdsManager") != null) {
			if(debugMessages)
				Debug.Log("VAD---deactivateAds 1");
			GameObject.Find("QualatraAdsManager").GetComponent<QualatraAdsManager>().deactivateAds();
			if(debugMessages)
				Debug.Log("VAD---deactivateAds 2");
		}
	}
	
	void activateBanners() {
		
		if(debugMessages)
			Debug.Log("VAD---activate Banner 1");
		
		if (GameObject.Find("QualatraAdsManager") != null) {
			if(debugMessages)
				Debug.Log("VAD---activate Banner 2");
			
			GameObject.Find("QualatraAdsManager").GetComponent<QualatraAdsManager>().activateAds();
		}
		
	}
	
	/// <summary>
	/// Hides the quit menu only when it is active, first saving its doNotShowResume value and
	/// setting it to true.
	/// </summary>
	void deactivateQuitMenu() {
		if(debugMessages)
			Debug.Log("VAD---DEactivateQuitMenu---->>>>> 1");
		setQuitMenu = false;
		quitMenuObject = GameObject.Find("Quit Menu");
		if (quitMenuObject) {
			if(debugMessages)
				Debug.Log("VAD---DEactivateQuitMenu---->>>>>  Found 2");
			if (quitMenuObject.activeSelf == true) {
				resumeQuitMenuStatus = quitMenuObject.GetComponent<quitMenu>().doNotShowResume;
				quitMenuObject.GetComponent<quitMenu>().doNotShowResume = true;
				quitMenuObject.SetActive(false);
				setQuitMenu = true;
				if(debugMessages)
					Debug.Log("VAD---DEactivateQuitMenu---->>>>>  is active 3");
			}
			
		}
		
	}
	
	/// <summary>
	/// Shows the menu only when deactivateQuitMenu hid it, and forgets it either way, so a second
	/// call does nothing.
	/// </summary>
	void activateQuitMenu() {
		
		if(debugMessages)
			Debug.Log("VAD---activateQuitMenu---->>>>> 1");
		
		if (quitMenuObject) {
			
			if(debugMessages)
				Debug.Log("VAD---activateQuitMenu---->>>>> 2");
			
			if( setQuitMenu ) {
				
				if(debugMessages)
					Debug.Log("VAD---activateQuitMenu---->>>>> 3");
				
				myQuitMenu = quitMenuObject;
				StartCoroutine( setquitMenuActive() );
				
			}
			
			quitMenuObject = null;
		}
		
		setQuitMenu = false;
		
	}
	
	/// <summary>
	/// The menu reappears 0.3 seconds of real time later, with its saved doNotShowResume value; the
	/// delay is realtime, so it also passes while the time scale is 0.
	/// </summary>
	GameObject myQuitMenu;
	IEnumerator setquitMenuActive()
	{
		yield return new WaitForSecondsRealtime(0.3f);
		if (myQuitMenu != null) {
			myQuitMenu.SetActive( true );
			myQuitMenu.GetComponent<quitMenu>().doNotShowResume = resumeQuitMenuStatus;
			myQuitMenu = null;
		}
	}
	
	void activateIndicator() {
		Handheld.StartActivityIndicator();
	}
	
	void stopIndicator() {
		Handheld.StopActivityIndicator();
	}
	
	/// <summary>
	/// Reports a played ad to the server and lets the reply set how long the next non-instant
	/// request must wait before a new list is fetched.
	/// </summary>
	IEnumerator adPlayedLog (string adnetwork, string ad_id) {
		if (KCNetwork.KCOnline()) {
			// Set to 7 seconds ahead before the post, so requests in that window are refused; the
			// 7 seconds stay when the reply is empty or the post fails.
			timeToWaitTillNewList = Time.realtimeSinceStartup + 7;
			string URL = "https://"+adPlayedLogURL;
			
			WWWForm form = new WWWForm();
			
			form.AddField("ad_network", adnetwork);
			form.AddField("ad_id", ad_id);
			string[] pairs = postQuery.Split("&"[0]);
			foreach (var pair in pairs)
			{
				string[] values = pair.Split("="[0]);
				// The own_apps field is left out of the play log, although the list requests send
				// it.
				if (values[0] != "" && values[0] != "own_apps")
					form.AddField(values[0], values[1]);
				
			}
			
			
			KCWeb kcWeb = KCWeb.Instance;
			kcWeb.retrieveText (URL, form);
			while (kcWeb.status == false) {
				yield return null;
			}
			
			
			if (kcWeb.error == null) {
				string retStr = kcWeb.textResult;
				
				if (retStr != "") {
					int retInt = 0;

					if(debugMessages)
						Debug.Log("VAD ++++++++++++++ Wait time/text received: "+retStr);

					// A reply of "120" sets the wait to 120 seconds from now; "0" or any
					// non-numeric text parses to 0 and clears the wait.
					int.TryParse (retStr, out retInt);
						
					if (retInt > 0) {
						//display wait
						timeToWaitTillNewList = Time.realtimeSinceStartup + retInt;
						if(debugMessages)
							Debug.Log("VAD ++++++++++++++ 1. time to wait "+timeToWaitTillNewList);
						
					} else {
						//change interstitial
						timeToWaitTillNewList = 0;
						if(debugMessages)
							Debug.Log("VAD ++++++++++++++ 2. time to wait "+timeToWaitTillNewList);
						
					}
				}
			}
			
			kcWeb.destroyInstance();
			
			if(debugMessages)
				Debug.Log ("VAD ++++++++++++++ just logged the ad for "+ adnetwork);
			
			// Counts each logged play as an analytics event, even when the server post failed.
			Analytics.CustomEvent ("interstitial", new Dictionary<string, object>
			                       {
				{ "ad_network", adnetwork}
			}
			                       );
		}
	}
	
	/// <summary>
	/// Walks adOrder from actualAd and calls the first network with a ready ad, or the network
	/// already running, which finalizes it. If nothing is started, it restores the UI and answers
	/// the caller. It is re-entered from play methods, close events, Update and OnApplicationPause.
	/// </summary>
	public void internalShowAd () {
		deactivateYumePause = 0;
		showTheAd = false;
		
		// While the offline interstitial is up, this is treated as offline even if a connection
		// has returned.
		if (KCNetwork.KCOnline() && !QualatraNoConnectionStarted) {
			if(debugMessages)
				Debug.Log("VAD+INTERNEAL_SHOWAD++++++++++++++++++++++++++ start ads");
			
			bool adfound = false;

			// Game audio is muted during the search and the ad; each path that ends the cycle
			// unpauses it.
			AudioListener.pause = true;
			
			if(debugMessages)
				Debug.Log("VAD*actualAd="+actualAd+" -- adOrder.Length="+adOrder.Length);
			
			// If actualAd is already past the end, the loop doesn't run and the cycle ends with
			// adSeen false.
			for (int i=actualAd; adOrder.Length-1 >= i && !adfound; i++) {
				
				
				
				// Once 20 seconds have passed since the request and no ad has started, the search
				// gives up and the cycle ends unseen.
				if(playStartTime + 20 < Time.realtimeSinceStartup && adStarted == false ) {
					
					if(debugMessages)
						Debug.Log("VAD*BREAK-----------------------------------");
					
					i = 10000000;
					break;
				}
				
				// The key comes from adOrder[actualAd], not from i; every skip adds one to
				// actualAd while the loop adds one to i, so the two stay in step and i only bounds
				// the loop.
				switch(adOrder[actualAd]) {
					// This key is always skipped.
					case "vungle":
						actualAd ++;
						
						break;
						
					case "adcolony":
						
						if(debugMessages)
							Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]);
						
						
						// Rewarded requests skip every key except "admobincentive", and plain
						// requests skip that one.
						if (incentive) {
							actualAd ++;
							break;
						}
						
						if (AdColonyActive == true) {
							if(debugMessages)
								Debug.Log("VAD*adcolony true ");
							
							// adStarted lets the finalizing call through after OnClosed has
							// already cleared adColonyAd.
							if (adColonyAd != null || adStarted) {
								
								if(debugMessages)
									Debug.Log("VAD*adcolony play now ");
								
								adfound = true;
								loadingStatus();
								
								AdColonyPlayVideo();
								
								if(debugMessages)
									Debug.Log("VAD*adcolony play now 2");
								
								break;
								
							} else {
								actualAd ++;
								break;
							}
						} else {
							actualAd ++;
							break;		
						}
						
					case "flurry":
						
						if(debugMessages)
							Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]);
						
						// The plain key is skipped whenever the static option is set, regardless
						// of the device; "flurrystatic" is the reverse.
						if (incentive || FlurryBadDeviceSetStaticAd) {
							actualAd ++;
							break;
						}						
						
						// Tried on an iPhone with flurryActiveIOS, or on Android or the Windows
						// editor with flurryActiveAndroid, and only while the orientation matches
						// the one saved in flurryInit.
						if (((flurryActiveIOS && Application.platform == RuntimePlatform.IPhonePlayer) || (flurryActiveAndroid && (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor))) && SaveOrientation == Screen.orientation) {
							
							
							if(debugMessages)
								Debug.Log("VAD*flurry: "+flurryReady);
							
							if (flurryReady || adStarted) {
								
								if(debugMessages)
									Debug.Log("VAD*flurry play now ");
								
								adfound = true;
								loadingStatus();
								
								FlurryPlayVideo();
								
								if(debugMessages)
									Debug.Log("VAD*flurry play now 2");
								
								break;
								
							} else {
								actualAd ++;
								break;
							}
							
						} else {
							actualAd ++;
							break;		
						}
						
					case "flurrystatic":
						
						if(debugMessages)
							Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]);
						
						// Used only when the static option is set, the counterpart of the plain
						// key above.
						if (incentive || !FlurryBadDeviceSetStaticAd) {
							actualAd ++;
							break;
						}
						
						if (((flurryActiveIOS && Application.platform == RuntimePlatform.IPhonePlayer) || (flurryActiveAndroid && (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor))) && SaveOrientation == Screen.orientation) {
							
							
							if(debugMessages)
								Debug.Log("VAD*flurry: "+flurryReady);
							
							if (flurryReady || adStarted) {
								
								if(debugMessages)
									Debug.Log("VAD*flurry play now ");
								
								adfound = true;
								loadingStatus();
								
								FlurryPlayVideo();
								
								if(debugMessages)
									Debug.Log("VAD*flurry play now 2");
								
								break;
								
							} else {
								actualAd ++;
								break;
							}
							
						} else {
							actualAd ++;
							break;		
						}
						
					case "admobincentive":
						
						if(debugMessages)
							Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" AdmobIncentiveActive: "+AdmobIncentiveActive+" incentive:"+incentive);
						
						// Plain requests skip the rewarded network.
						if (incentive == false) {
							actualAd ++;
							break;
						}
						
						if (AdmobIncentiveActive) {
							// If the rewarded instance was never created, the check throws; the
							// handler starts loading it and moves on to the next key.
							try
							{
								Debug.Log("VAD**** 1");
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" is the interstitial loaded: "+adMobIncentive.IsLoaded());
								if (adMobIncentive.IsLoaded() || adStarted) {
									
									adfound = true;
									loadingStatus();
									
									AdmobIncentive();
									
									break;
								} else {
									
									actualAd ++;
									break;
								}
							}
							catch(System.NullReferenceException ex)
							{
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" NULL REFERENCE EXCEPTION catched! "+ex.ToString());
								
								CreateAndLoadIncentive();
								
								actualAd ++;
								break;
							}
						} else {
							actualAd ++;
							break;
						}
						
					case "admobinterstitial":
						
						// Rewarded requests skip plain interstitials.
						if (incentive) {
							actualAd ++;
							break;
						}
						
						if(debugMessages)
							Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" AdmobActive: "+AdmobActive);
						
						if (AdmobActive) {
							
							try
							{
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" is the interstitial loaded: "+adMobInterstitial.IsLoaded());
								// An ad that is still loading is skipped for this request; the
								// next request finds it ready.
								if (adMobInterstitial.IsLoaded() || adStarted) {
									adfound = true;
									loadingStatus();
									
									AdmobInterstitial();
									break;
								} else {
									
									actualAd ++;
									break;
								}
							}
							catch(System.NullReferenceException ex)
							{
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" NULL REFERENCE EXCEPTION catched! "+ex.ToString());
								
								// A null interstitial ends up here; it is built and loaded for the
								// next request, and this one moves on.
								CreateAndLoadInterstitial( );
								
								actualAd ++;
								break;
							}
						} else {
							actualAd ++;
							break;
						}
						
					case "adxinterstitial":
						
						if (incentive) {
							actualAd ++;
							break;
						}
						
						if(debugMessages)
							Debug.Log("VAD*case adxinterstitial");
						
						if (AdxActive) {
							
							if(debugMessages)
								Debug.Log("VAD*case adxinterstitial inside");
							
							try
							{
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" is the interstitial loaded: "+adxInterstitial.IsLoaded());
								// As with the other interstitials, adStarted lets the finalizing
								// call reach a network that has already shown its ad.
								if (adxInterstitial.IsLoaded() || adStarted) {
									
									adfound = true;
									loadingStatus();
									
									AdxInterstitial();
									break;
								} else {
									
									actualAd ++;
									break;
								}
							}
							catch(System.NullReferenceException ex)
							{		
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" NULL REFERENCE EXCEPTION catched! "+ex.ToString());
								
								
								AdxCreateAndLoadInterstitial();
								
								actualAd ++;
								break;
							}
							
						} else {
							
							
							if(debugMessages)
								Debug.Log("VAD*case adxinterstitial END");
							
							
							actualAd ++;
							break;
						}
						
					case "adxinterstitial1":
						
						if (incentive) {
							actualAd ++;
							break;
						}
						
						if(debugMessages)
							Debug.Log("VAD*case adxinterstitial1");
						
						// An optional slot without an id is passed over like a disabled one.
						if (AdxActive1 && adxPublisherId1 != string.Empty) {
							try
							{
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" is the interstitial loaded: "+adxInterstitial1.IsLoaded());
								if (adxInterstitial1.IsLoaded() || adStarted) {
									
									adfound = true;
									loadingStatus();
									
									AdxInterstitial1();
									break;
								} else {
									
									actualAd ++;
									break;
								}
							}
							catch(System.NullReferenceException ex)
							{
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" NULL REFERENCE EXCEPTION catched! "+ex.ToString());
								
								AdxCreateAndLoadInterstitial1();
								actualAd ++;
								break;
							}
							
						} else {
							actualAd ++;
							break;
						}
						
					case "adxinterstitial2":
						
						if (incentive) {
							actualAd ++;
							break;
						}
						
						if(debugMessages)
							Debug.Log("VAD*case adxinterstitial2");
						
						if (AdxActive2 && adxPublisherId2 != string.Empty) {
							try
							{
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" is the interstitial loaded: "+adxInterstitial2.IsLoaded());
								if (adxInterstitial2.IsLoaded() || adStarted) {
									
									adfound = true;
									loadingStatus();
									
									AdxInterstitial2();
									break;
								} else {
									
									actualAd ++;
									break;
								}
							}
							catch(System.NullReferenceException ex)
							{
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" NULL REFERENCE EXCEPTION catched! "+ex.ToString());
								
								AdxCreateAndLoadInterstitial2();
								actualAd ++;
								break;
							}
							
						} else {
							actualAd ++;
							break;
						}
						
					case "adxinterstitial3":
						
						if (incentive) {
							actualAd ++;
							break;
						}
						
						if(debugMessages)
							Debug.Log("VAD*case adxinterstitial3");
						
						if (AdxActive3 && adxPublisherId3 != string.Empty) {
							try
							{
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" is the interstitial loaded: "+adxInterstitial3.IsLoaded());
								if (adxInterstitial3.IsLoaded() || adStarted) {
									
									adfound = true;
									loadingStatus();
									
									AdxInterstitial3();
									break;
								} else {
									
									actualAd ++;
									break;
								}
							}
							catch(System.NullReferenceException ex)
							{
								if(debugMessages)
									Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" NULL REFERENCE EXCEPTION catched! "+ex.ToString());
								
								AdxCreateAndLoadInterstitial3();
								actualAd ++;
								break;
							}
							
						} else {
							actualAd ++;
							break;
						}
						
					case "windowsinterstitial":
						
						if (incentive) {
							actualAd ++;
							break;
						}
						
						if(debugMessages)
							Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" is ready with file: "+InterstitialWindowsReady);
						
						// Readiness comes from InterstitialWindowsReady, which the native side
						// sets; there's no object to check here.
						if (WindowsInterstitalActive && InterstitialWindowsReady) {
							
							adfound = true;
							
							if(debugMessages)
								Debug.Log("VAD*adOrder[actualAd]: adfound 1");
							
							loadingStatus();
							
							if(debugMessages)
								Debug.Log("VAD*adOrder[actualAd]: adfound 2");
							
							WindowsInterstitial();
							
							if(debugMessages)
								Debug.Log("VAD*adOrder[actualAd]: adfound 3");

                        }
                        else
                        {
                            if (debugMessages)
                                Debug.Log("VAD*adOrder[actualAd]: NOT FOUND");

                            actualAd++;
							
							break;
						}

                        // The found path breaks here; the not-found path has already advanced
                        // actualAd and broken out.
                        break;


                    case "qualatrainterstitial":

                        if (incentive)
                        {
                            actualAd ++;
							break;
						}
						
						if(debugMessages)
							Debug.Log("VAD*adOrder[actualAd]: "+adOrder[actualAd]+" is ready with file: "+GetComponentInChildren<qualatraInterstitial>().isReady+" is QualatraInterstitialActive:"+QualatraInterstitialActive);

						// isReady holds text, and any non-empty value counts as ready.
						if (QualatraInterstitialActive && GetComponentInChildren<qualatraInterstitial>().isReady != string.Empty) {

							adfound = true;
							loadingStatus();

							QualatraInterstitial();

						} else {

							actualAd ++;
							
							break;
						}
						
						break;
						
					// Unknown keys, empty slots and null entries are skipped.
					default:
						
						actualAd ++;
						
						break;
						
				}
			}
		} else {
			
			if(debugMessages)
				Debug.Log("VAD*QualatraNoConnection -------------------------");
			
			// Offline, only the no-connection interstitial can run; without it the cycle ends
			// unseen.
			if (QualatraNoConnectionActive) {
				loadingStatus();
				QualatraNoConnection();
			}
		}
		
		// No network started, or the one that played has just been finalised. Restore the UI and
		// send the result to the caller, unless a nested call from the finishing player has already
		// ended the cycle and answered.
		if (adStarted == false) {
			// showingAd is read before it is cleared below, so only the first call to arrive here
			// with it set sends the answer.
			bool answerCaller = showingAd;

			
			if(debugMessages)
				Debug.Log("VAD*adend************************************************ 1");
			
			// Turns off the spinner and brings back the banners and the quit menu;
			// loadingActivated is cleared so the next cycle handles them again.
			loadingActivated = false;
			stopIndicator();
			activateBanners();
			activateQuitMenu();
			
			showingAd = false;
			
			
			deactivateYumePause = 0;
			
			
			AudioListener.pause = false;

			// For rewarded requests the reward event decides, so an ad closed early answers false
			// even though adSeen is true.
			bool retVal = adSeen;

            if (incentive)
            {
                retVal = isRewarded;
            }

            if (MessageBackObject && answerCaller) {
                MessageBackObject.SendMessage("QualatraVideoAdFinished", retVal, SendMessageOptions.DontRequireReceiver);
            }
		}
		
		// Clears every cycle field once an ad was seen, or when offline without the offline
		// interstitial. While a network is still playing, nothing is reset and the cycle waits for
		// its finalizing call.
		if ((adSeen == true) || (!KCNetwork.KCOnline() && !QualatraNoConnectionStarted)) {

			
			if(debugMessages)
				Debug.Log("VAD*adend************************************************ 2");
			
			showingAd = false;
			adViewed = false;
			adSeen = false;
			actualAd = 0;
			delayFrames = 0;
			showTheAd = false;
			adStarted = false;
			backFromPause = false;
			loadingActivated = false;
			deactivateYumePause = 0;
			stopIndicator();
			activateQuitMenu();
			
			
		}
	}
	
	/// <summary>
	/// True only when the rewarded network is on and its ad has loaded; a missing instance is
	/// caught and reported as false.
	/// </summary>
	public bool  areThereIncentiveAds () {
		if (AdmobIncentiveActive) {
			try
			{
				if (adMobIncentive.IsLoaded()) {
					return true;
				}
			}
			catch(System.NullReferenceException ex)
			{
				if(debugMessages)
					Debug.Log("VAD*are there incentive ads? admob ***********************************************"+ex.ToString());
			}
		}
		return false;
	}
	
	/// <summary>
	/// Handles only AdColony: it destroys the ad by app id and turns the network off on both
	/// platforms, so internalShowAd passes it over from then on.
	/// </summary>
	public void KillAllAds (GameObject  messageObj) {
		if (AdColonyActive == true) {
			AdColony.Ads.DestroyAd(AdColonyAppId);
			adColonyAd = null;
			AdColonyActive = false;
			AdColonyActiveIOS = false;
		}
		

	}
	
	/// <summary>
	/// Releases the Google interstitials of the enabled slots and drops the AdColony and rewarded
	/// references when the app quits.
	/// </summary>
	void OnApplicationQuit() {
		if(debugMessages) {
			Debug.Log("VAD*on application quit!");
		}
		
		if (UnityAdsActive) {
		}
		
		if (AdxActive && adxInterstitial != null) {
			adxInterstitial.Destroy();
		}
		
		if (AdxActive1 && adxInterstitial1 != null && adxPublisherId1 != string.Empty) {
			adxInterstitial1.Destroy();
		}
		
		if (AdxActive2 && adxInterstitial2 != null && adxPublisherId2 != string.Empty) {
			adxInterstitial2.Destroy();
		}
		
		if (AdxActive3 && adxInterstitial3 != null && adxPublisherId3 != string.Empty) {
			adxInterstitial3.Destroy();
		}
		
		if (AdmobActive && adMobInterstitial != null){
			adMobInterstitial.Destroy();
		}
		
		if (AdmobIncentiveActive){
			adMobIncentive = null;
		}
		
		if (AdColonyActive == true) {
			AdColonyStop();
		}
		
		if (flurryActiveAndroid == false && flurryActiveIOS){
		}

	}
	
	
	
	
	/// <summary>
	/// Request-time list refresh. Inside the wait, a non-instant request is answered false with no
	/// ad. Otherwise the list may be fetched again, and internalShowAd then walks it.
	/// </summary>
	IEnumerator GetMyAdsPriorityList()
	{
		
		if (debugMessages)
			Debug.Log("VAD---GetMyAdsPriorityList---->>>>> "+ timeToWaitTillNewList + " < " +Time.realtimeSinceStartup + "  playNow: "+playNow);
		
		
		// playNow ignores the wait, so instant and rewarded requests are never refused here.
		if (timeToWaitTillNewList < Time.realtimeSinceStartup || playNow) {
			
			// After a DONTgetPrioList token the current adOrder is reused as it stands.
			if (getPrioList) {
				
				// As at startup, age-verified apps fall back to only the qualatra interstitial
				// unless the fetch replaces the list.
				if (ageVerification) {
					adOrder = new string[30];
					
					for (int i=0; adOrder.Length-1 >= i; i++) {
						adOrder[i] = "";
					}
					
					adOrder[0] = "qualatrainterstitial";
					
				}
				
				
				if(debugMessages)
					Debug.Log("VAD---GetMyAdsPriorityList---->>>>> 2");
				
				if (listPreCachedTime <= Time.realtimeSinceStartup || playNow) {
					
					if (debugMessages)
						Debug.Log("VAD---GetMyAdsPriorityList---->>>>> 2.5");
					
					// The spinner appears and the menus are hidden before the request, because the
					// fetch can take several frames.
					loadingStatus();
					
					if (debugMessages)
						Debug.Log("VAD---GetMyAdsPriorityList---->>>>> 3");
					
					WWWForm form = new WWWForm();
					string[] pairs = postQuery.Split("&"[0]);
					foreach (var pair in pairs)
					{
						string[] values = pair.Split("="[0]);
						if (values[0] != "")
							form.AddField(values[0], values[1]);
						
					}
					
					if (playNow)
						form.AddField("s", "y");
						
					// Sent when either rewarded flag is set, whether or not this request is
					// rewarded.
					if (AdmobIncentiveActive || AdmobIncentiveActiveIOS) {
							form.AddField("incentive", "true");
						}	
					
					
					
					if (debugMessages)
						Debug.Log("VAD---GetMyAdsPriorityList---->>>>> age: "+age);
					
					if (age > 0)
						form.AddField("y", age);
					
					bool retVal = false;
					
					
					KCWeb kcWeb = KCWeb.Instance;
					string retStr = "";
					kcWeb.retrieveText (AdPriorityURL, form);
					while (kcWeb.status == false) {
						yield return null;
					}
					
					if (kcWeb.error == null) {
						retVal = true;
						retStr = kcWeb.textResult;
					} else {
						retVal = false;
					}
					
					kcWeb.destroyInstance();
					
					if (testMode)
						retVal = false;
					
					if(debugMessages)
						Debug.Log("VAD---list received: "+retVal+"  "+retStr);
					
					
					if (retVal) {
						if(debugMessages)
							Debug.Log("VAD---GetMyAdsPriorityList---->>>>> 7");
						// Each successful fetch rebuilds the list from scratch; with more tokens
						// than its 30 slots there is no room to store them.
						adOrder = new string[30];
						
						for (int i=0; adOrder.Length-1 >= i; i++) {
							adOrder[i] = "";
						}
						if(debugMessages)
							Debug.Log("VAD---GetMyAdsPriorityList---->>>>> 8");
						// For "adcolony:60,flurry", slot 0 holds "adcolony" and the next list
						// fetch is held back 60 seconds.
						string[] parts = retStr.Split(","[0]);
						int partInt = 0;
						foreach (string part in parts) {
							
							if(debugMessages)
								Debug.Log("VAD---priority---->>>>> "+ part);
							// Every token is stored as a key, DONTgetPrioList included; keys that
							// internalShowAd doesn't know fall into its default case and are
							// skipped.
							adOrder[partInt] = part;
							partInt++;
						}
						
						if(debugMessages)
							Debug.Log("VAD---GetMyAdsPriorityList---->>>>> 9");
						
						// A suffix of "0" or a non-numeric one clears the wait, so the next
						// request fetches again.
						string[] subParts = adOrder[0].Split(":"[0]);
						adOrder[0] = subParts[0];
						if (subParts.Length > 1) {
							
							int adOrderStale = 0;
							
							int.TryParse(subParts[1], out adOrderStale);
							
							if (adOrderStale > 0)
								timeToWaitTillNewList = Time.realtimeSinceStartup + adOrderStale;
							else 
								timeToWaitTillNewList = 0;
						} else {
							timeToWaitTillNewList = 0;
						}
						
					}
				}
			}
			
			if (debugMessages)
				Debug.Log("VAD---GetMyAdsPriorityList---->>>>> 4");
			// Runs with whatever list is current: the fresh one, the reused one, or the old one
			// after a failed fetch.
			internalShowAd();
			
		} else {
			
			if (debugMessages)
				Debug.Log("VAD---GetMyAdsPriorityList---->>>>> 5");
			
			// incentive is cleared before the result is read, so even a rewarded request that
			// reaches this branch gets adSeen, which is false.
			showingAd = false;
			adViewed = false;
			adSeen = false;
			actualAd = 0;
			delayFrames = 0;
			showTheAd = false;
			adStarted = false;
			backFromPause = false;
			incentive = false;
			
			
			showingAd = false;
			
			AudioListener.pause = false;

			bool retVal = adSeen;

            if (incentive)
            {
                retVal = isRewarded;
            }

            if (MessageBackObject) {
                MessageBackObject.SendMessage("QualatraVideoAdFinished", retVal, SendMessageOptions.DontRequireReceiver);
            }
        }
		
	}
	
	
	#region GUI
	/// <summary>
	/// Covers the game with the black texture while an ad runs; -200000000 puts it in front of
	/// every other OnGUI layer.
	/// </summary>
	void  OnGUI () {
		if (adStarted && !interstitialNoBackground)
		{
			GUI.depth = -200000000;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blackTexture, ScaleMode.StretchToFill, false);
		}
		
	}
	#endregion
	
	
	#region QUALATRA NO CONNECTION
	/// <summary>
	/// On resume during a cycle it marks backFromPause so Update can finalize the running ad; while
	/// the offline interstitial is up it does nothing.
	/// </summary>
	public void OnApplicationPause (bool pauseStatus) {
		
		if (debugMessages)
			Debug.Log("VAD*PAUSE*********************************************** pause ---"+pauseStatus+"--- Application.internetReachability "+Application.internetReachability+" delayFrames: "+delayFrames + " adViewed: "+adViewed+" adStarted: "+adStarted);
		
		if (pauseStatus == false && !QualatraNoConnectionStarted) {
			
			// Audio stays muted while the ad still counts as running after the resume.
			if (adStarted == true) {
				AudioListener.pause = true;
			}
			backFromPause = true;
			// Right after a play method starts, delayFrames is 3, so a plain resume waits for
			// Update's countdown; a resume with adViewed already set by AdColony, or after a close
			// event cleared the count, finalizes at once.
			if (delayFrames <= 0 || adViewed) {
				if (adStarted) {
					if(debugMessages)
						Debug.Log("VAD*PAUSE************************************************ adViewed start in pause: "+adViewed+" delayFrames: "+delayFrames);
					
					delayFrames = 0;
					backFromPause = false;
					
					internalShowAd();
				}
				
			}
			
		}
	}
	
	//QUALATRA NO CONNECTION
	public void QualatraNoConnection () {
		// Called twice per showing: first to show the offline interstitial, then, with adStarted
		// set, to finalize it.
		if (QualatraNoConnectionActive) {
			if (adSeen == false) {
				if (adStarted == false) {
					
					deactivateQuitButtonController();
					if(debugMessages)
						Debug.Log("VAD*qualatra No Connection Interstitial ************************************ gestartet");
					
					// The interstitial draws its own screen, so OnGUI skips the black cover and
					// the spinner is stopped.
					interstitialNoBackground = true;
					
					stopIndicator();
					GetComponentInChildren<qualatraNoConnection> ().showNoConnectionInterstitial ();
					QualatraNoConnectionStarted = true;
					adStarted = true;
					
				} else {
					interstitialNoBackground = false;
					
					QualatraNoConnectionStarted = false;
					adStarted = false;
					// Advancing actualAd and setting adSeen before internalShowAd makes that call
					// end the cycle, restore the UI and answer true.
					actualAd++;

					if(debugMessages)
						Debug.Log(" VAD*qualatra No Connection Interstitial *********************************** adseen TRUE");
					
					adSeen = true;
					
					internalShowAd ();
					
					StartCoroutine( adPlayedLog ("qualatranoconnection", "no connection interstitial shown") );
					
					AudioListener.pause = false;
					
					StartCoroutine (waitActivateQuitMenu ());
					
				}
			}
		}
	}
	#endregion
	//QUALATRA INTERSTITIAL
	
	public void qualatraInterstitialInit() {
		
		// On a weak device with the exclusion set, the interstitial is turned off for the session;
		// otherwise the child component is enabled and prepares its content.
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			
			if (debugMessages)
				Debug.Log("VAD*qualatra Interstitial************************************ bad device?");
			
			if (QualatraInterstitialExcludeWithBadDevice) {
				
				if (debugMessages)
					Debug.Log("VAD*qualatra Interstitial************************************ bad device? YES");
				
				QualatraInterstitialActive = false;
				return;
			}
			
		}
		
		GetComponentInChildren<qualatraInterstitial> ().interstitialActive = true;
	}
	
	/// <summary>
	/// Same two-call pattern as the other networks, for the interstitial drawn by the child
	/// component; it works only while online.
	/// </summary>
	public void QualatraInterstitial() {
		
		
		if (QualatraInterstitialActive) {
			
			if (adSeen == false) {
				
				
				
				if (KCNetwork.KCOnline()) {
					
					if (adStarted == false) {
						
						
						deactivateQuitButtonController();
						if(debugMessages)
							Debug.Log("VAD*qualatra Interstitial************************************ gestartet");
						
						// Its own screen replaces the black cover, and the spinner is stopped
						// before it shows.
						interstitialNoBackground = true;
						
						stopIndicator();
						GetComponentInChildren<qualatraInterstitial> ().showKcInterstitial ();
						
						adStarted = true;
						
					} else {
						
						interstitialNoBackground = false;
						
						adStarted = false;
						actualAd++;
						
						
						
						if(debugMessages)
							Debug.Log(" VAD*qualatra Interstitial*********************************** adseen TRUE qualatra");

						adSeen = true;
						
						// The finalizing call ends the cycle through internalShowAd, which
						// restores the UI and answers true; the quit controller comes back 0.3
						// seconds later.
						internalShowAd ();
						StartCoroutine (waitActivateQuitMenu ());
						
						StartCoroutine( adPlayedLog ("qualatrainterstitial", GetComponentInChildren<qualatraInterstitial>().myRedirectFilename) );
						
						AudioListener.pause = false;
						
						
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Brings back the quit controller that deactivateQuitButtonController hid; while the
	/// 0.3-second wait is still pending it does nothing.
	/// </summary>
	void activateQuitButtonController() {
		
		
		if (debugMessages)
			Debug.Log(" VAD*qualatra Interstitial*******------------------****** NOW activate quit controller ");
		
		if (!waitActivateQuitSet) {
			
			if (debugMessages)
				Debug.Log(" VAD*qualatra Interstitial*******------------------****** 1111 ");
			
			if (quitControllerObject) {
				
				if (setQuitButtonController) {
					quitControllerObject.SetActive( true );
				}
				
				quitControllerObject = null;
				
				if (debugMessages)
					Debug.Log(" VAD*qualatra Interstitial*******------------------****** 2222 ");
			}
			
			setQuitButtonController = false;
		}
	}
	
	/// <summary>
	/// Hides the quit controller only when it is active, and remembers that it did, so
	/// activateQuitButtonController restores only its own change.
	/// </summary>
	void deactivateQuitButtonController() {
		
		if (debugMessages)
			Debug.Log(" VAD*qualatra Interstitial*********************************** DEactivate quit controller ");
		
		setQuitButtonController = false;
		quitControllerObject = GameObject.Find("QuitController");
		if (quitControllerObject) {
			
			if (debugMessages)
				Debug.Log(" VAD*qualatra Interstitial*********************************** DEactivate quit menu: there is a quit controller");
			
			if (quitControllerObject.activeSelf == true) {
				
				if (debugMessages)
					Debug.Log(" VAD*qualatra Interstitial*********************************** DEactivate quit menu: quit controller");
				
				
				quitControllerObject.SetActive(false);
				setQuitButtonController = true;
			}
			
		}
	}
	
	private bool waitActivateQuitSet;
	/// <summary>
	/// Holds the controller back 0.3 seconds; this wait uses scaled time, unlike the realtime delay
	/// used for the quit menu.
	/// </summary>
	IEnumerator waitActivateQuitMenu() {
		
		if (debugMessages)
			Debug.Log(" VAD*qualatra Interstitial*******------------------****** activate quit controller 1: ");
		
		waitActivateQuitSet = true;
		loadingActivated = false;
		
		
		yield return new WaitForSeconds(0.3f);
		
		if (debugMessages)
			Debug.Log(" VAD*qualatra Interstitial*******------------------****** activate quit controller 2: ");
		
		waitActivateQuitSet = false;
		activateQuitButtonController ();
		
		
	}
	
	
	//-----------------------------------------
	//1st TREMOR
	
	void TremorInit() {
		
	}
	
	void TremorPlayVideo()
	{
		
	}
	
	
	//-----------------------------------------
	//2nd FLURRY
	
	void flurryInit() {

		
		
		// A weak device drops Flurry only when static ads are not the fallback; with the static
		// option Flurry stays on with the static space chosen in Awake.
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			
			if (FlurryExcludeWithBadDevice && !FlurryBadDeviceSetStaticAd) {
				
				
				flurryActiveAndroid = false;
				flurryActiveIOS = false;
				
				return;
				
			}
			
		}
		
		// The receive handler starts playback once flurryPlayNow is set, so these handlers drive
		// the actual showing.
		FlurryAdAgent.OnReceiveAdInterstitial += FlurryOnReceiveAdInterstitial;
		FlurryAdAgent.OnFailedToReceiveAdInterstitial += FlurryOnFailedToReceiveAdInterstitial;
		FlurryAdAgent.OnPresentScreenInterstitial += FlurryOnPresentScreenInterstitial;
		FlurryAdAgent.OnDismissScreenInterstitial += FlurryOnDismissScreenInterstitial;
		FlurryAdAgent.OnLeaveApplicationInterstitial += FlurryOnLeaveApplicationInterstitial;
		FlurryAdAgent.OnVideoAdFinished += FlurryOnVideoAdFinished;
		
		string FlurryApiKey = FlurryApiKeyAndroid;

		//Banners not in use but needed for Flurry
		FlurryAd.Instance().Init (FlurryApiKey, "Basic_Banner", "Basic_Banner_Bottom", FlurryAdCode);
		
		if(testFlurry)
			FlurryAd.Instance().SetTestMode(true);
		
		// Starts the first load; flurryReady becomes true when the ad arrives.
		FlurryAd.Instance().LoadInterstitialAd(true);
		// Saves the orientation used for the interstitial; internalShowAd compares later
		// orientations with it.
		SaveOrientation = Screen.orientation;
		
		
		if(debugMessages)
			Debug.Log("VAD*flurry*********************************** initalized Flurry "+FlurryApiKey + " "+FlurryAdCode);
		
	}
	
	/// <summary>
	/// The show call only asks for a fresh load with flurryPlayNow set, and the receive handler
	/// shows the ad; the finalizing call counts it as seen.
	/// </summary>
	void FlurryPlayVideo()
	{
		
		if(debugMessages)
			Debug.Log("VAD*Flurry*********************************** in function is video available? "+flurryReady);
		
		if (adSeen == false) {
			if (KCNetwork.KCOnline()) {
				if (!adStarted && flurryReady) {
					
					// delayFrames 3 makes the resume path wait two frames before finalizing, see
					// Update.
					adStarted = true;
					delayFrames = 3;
					flurryPlayNow = true;
					playingFlurryAd = false;
					
					FlurryAd.Instance().LoadInterstitialAd(true);
					
					if(debugMessages)
						Debug.Log("VAD*Flurry*********************************** started");
				} else {

					// Entered when adStarted is set, or when called without a ready ad; the ad
					// counts as seen and a new load starts.
					AudioListener.pause = false;
					
					adStarted = false;
					actualAd++;
					
					flurryReady = false;
					flurryPlayNow = false;
					playingFlurryAd = false;
					
					FlurryAd.Instance().LoadInterstitialAd(true);
					
					if(debugMessages)
						Debug.Log("VAD*Flurry*********************************** adseen");
					
					adSeen = true;

					StartCoroutine( adPlayedLog ("flurry", "") );

					adViewed = false;
				}
			}
		}
	}
	
	/* FLURRY */
	
	// Ad has been received
	void FlurryOnReceiveAdInterstitial() {
		// Marks an ad as available, and shows it at once when FlurryPlayVideo is waiting for one.
		flurryReady = true;
		
		if(flurryPlayNow) {
			if(debugMessages)
				Debug.Log("VAD*Flurry******" + GetType().ToString() + " - OnReceiveAdInterstitial() Fired and playing now.");
			
			playingFlurryAd = true;
			flurryPlayNow = false;
			FlurryAd.Instance().ShowInterstitialAd();
		}
		
		if(debugMessages)
			Debug.Log("VAD*Flurry******" + GetType().ToString() + " - OnReceiveAdInterstitial() Fired finished");
	}
	
	// Failed to receieve Ad
	void FlurryOnFailedToReceiveAdInterstitial(string err) {
		// Tries again after 60 seconds; flurryReady stays false until then, so internalShowAd
		// passes Flurry over.
		flurryReady = false;
		StartCoroutine(retryToGetFlurryAds());
		if(debugMessages)
			Debug.Log("VAD*Flurry******" + GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: "+ err);
		
	}
	
	IEnumerator  retryToGetFlurryAds () {
		yield return new WaitForSeconds(60);
		FlurryAd.Instance().LoadInterstitialAd(true);
	}
	
	// The Interstitial ad will be presented.
	void FlurryOnPresentScreenInterstitial() {
		if(debugMessages)
			Debug.Log(GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");
	}
	
	// The Interstitial has been dismissed
	void FlurryOnDismissScreenInterstitial() {
		if(debugMessages)
			Debug.Log(GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");
	}
	
	//  The Interstitial caused the user to leave the application.
	void FlurryOnLeaveApplicationInterstitial() {
		if(debugMessages)
			Debug.Log(GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");
	}
	
	void FlurryOnVideoAdFinished() {
		if(debugMessages)
			Debug.Log(GetType().ToString() + " - FlurryOnVideoAdFinished() Fired.");
	}
	
	
	#region ADCOLONY
	
	/// <summary>
	/// Asks for a new interstitial in the Android zone; the OnRequestInterstitial handler stores
	/// it.
	/// </summary>
	void AdColonyRestart() {
		AdColony.AdOptions adColonyAdOptions = new AdColony.AdOptions();
		adColonyAdOptions.ShowPrePopup = true;
		adColonyAdOptions.ShowPostPopup = true;
		AdColony.Ads.RequestInterstitialAd (AdColonyZoneId, adColonyAdOptions);
	}
	
	/// <summary>
	/// Only drops the reference, so internalShowAd treats AdColony as having no ad until a new one
	/// arrives.
	/// </summary>
	void AdColonyStop() {
		adColonyAd = null;
	}
	
	/// <summary>
	/// Configures AdColony and subscribes the handlers that keep adColonyAd and adViewed current;
	/// the first interstitial is requested once configuration completes.
	/// </summary>
	void AdColonyInit () {
		
		// On a weak device with the exclusion set, AdColony is turned off for the session.
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			
			if (AdcolonyExcludeWithBadDevice) {
				
				AdColonyActive = false;
				return;
				
			}
			
		}
		AppOptions app_options = new AppOptions();
		app_options.UserId = AdColonyZoneIdAnyNumber;
		
		
		app_options.AdOrientation = AdOrientationType.AdColonyOrientationAll;
		
		var all_zones = new string[] { AdColonyZoneId };
		
		AdColony.Ads.Configure(AdColonyAppId, app_options, all_zones);
		AdColony.Ads.OnConfigurationCompleted += (List<AdColony.Zone> zones_) =>
		{
			if (debugMessages)
				Debug.Log("AdColony.Ads.OnConfigurationCompleted called");
			
			// A null or empty zone list means configuration failed; nothing is requested and
			// adColonyAd stays null.
			if (zones_ == null || zones_.Count <= 0)
			{
				if (debugMessages)
					Debug.Log("Configure Failed");
			}
			else
			{				
				
				
				if (debugMessages)
					Debug.Log("Configure Succeeded.");
				
				AdColony.AdOptions adColonyAdOptions = new AdColony.AdOptions();
				
				adColonyAdOptions.ShowPrePopup = true;
				adColonyAdOptions.ShowPostPopup = true;
				
				AdColony.Ads.RequestInterstitialAd (AdColonyZoneId, adColonyAdOptions);
			}
		};
		AdColony.Ads.OnRequestInterstitial += (AdColony.InterstitialAd ad_) =>
		{
			if (debugMessages)
				Debug.Log("AdColony.Ads.OnRequestInterstitial called");
			
			// The received ad becomes the one internalShowAd checks and AdColonyPlayVideo shows.
			adColonyAd = ad_;
		};
		
		AdColony.Ads.OnRequestInterstitialFailed += () => 
		{
			adColonyAd = null;
			if (debugMessages)
				Debug.Log("AdColony.Ads.OnRequestInterstitialFailed called");
		};
		
		// Opening and closing both set adViewed, which makes the finalizing call count the ad as
		// seen and lets OnApplicationPause finalize without the frame delay.
		AdColony.Ads.OnOpened += (AdColony.InterstitialAd ad_) =>
		{
			adViewed = true;
			
			if (debugMessages)
				Debug.Log("AdColony.Ads.OnOpened called");
		};
		
		AdColony.Ads.OnClosed += (AdColony.InterstitialAd ad_) =>
		{
			adViewed = true;
			adColonyAd = null;
			
			if (debugMessages)
				Debug.Log("AdColony.Ads.OnClosed called, expired: " + ad_.Expired);
		};
		
		// An expiring ad is dropped, so internalShowAd won't try to show it.
		AdColony.Ads.OnExpiring += (AdColony.InterstitialAd ad_) =>
		{
			if (debugMessages)
				Debug.Log("AdColony.Ads.OnExpiring called");
			adColonyAd = null;
		};
		
		AdColony.Ads.OnIAPOpportunity += (AdColony.InterstitialAd ad_, string iapProductId_, AdColony.AdsIAPEngagementType engagement_) =>
		{
			if (debugMessages)
				Debug.Log("AdColony.Ads.OnIAPOpportunity called");
		};
		
		AdColony.Ads.OnCustomMessageReceived += (string type, string message) =>
		{
			if (debugMessages)
				Debug.Log(String.Format ("AdColony.Ads.OnCustomMessageReceived called\n\ttype: {0}\n\tmessage: {1}", type, message));
		};
		
		
	}
	
	/// <summary>
	/// Shows the stored AdColony ad on the first call; the second call requests the next ad and
	/// counts this one as seen if it opened or closed.
	/// </summary>
	void AdColonyPlayVideo()
	{
		
		if (debugMessages)
			Debug.Log("VAD*AdColony*********************************** in function is video available? "+AdColonyActive);
		if (AdColonyActive == true){
			if (adSeen == false) {
				if (KCNetwork.KCOnline()) {
					if (adStarted == false) {
						
						// delayFrames 3 makes the resume path wait two frames, unless adViewed is
						// already set.
						adStarted = true;
						delayFrames = 3;
						
						AdColony.Ads.ShowAd(adColonyAd);
						
						if (debugMessages)
							Debug.Log("VAD*AdColony*********************************** started");
					} else {
						// actualAd has already moved past AdColony, so the nested internalShowAd
						// below tries the next key when the ad never opened.
						UnityEngine.AudioListener.pause = false;
						adStarted = false;
						
						actualAd ++;
						adColonyAd = null;
						
						AdColony.AdOptions adColonyAdOptions = new AdColony.AdOptions();
						
						adColonyAdOptions.ShowPrePopup = true;
						adColonyAdOptions.ShowPostPopup = true;
						
						AdColony.Ads.RequestInterstitialAd (AdColonyZoneId, adColonyAdOptions);
						
						// Only an ad that opened or closed counts; otherwise the cycle continues
						// with the next network instead of answering.
						if (adViewed == true) {
							
							if (debugMessages)
								Debug.Log("VAD*AdColony*********************************** adseen");
							
							adSeen = true;
							
							StartCoroutine (adPlayedLog ("adcolony", ""));
							
							adViewed = false;
						} else {
							
							if (debugMessages)
								Debug.Log("VAD*AdColony*********************************** go a head");
							
							internalShowAd ();
						}
					}
				} 
			}
		}
	}
	#endregion
	
	// 4rd VUNGLE
	
	void VunglePlayVideo()
	{
		
	}
	
	/// <summary>
	/// Unity Ads restart and init have empty bodies.
	/// </summary>
	void UnityAdsRestart() {
		UnityAdsInit();
		
	}
	
	/// <summary>
	/// Has an effect only on a weak device with the exclusion set, where it turns Unity Ads off for
	/// the session.
	/// </summary>
	void UnityAdsStop() {
		
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			
			if (UnityAdsExcludeWithBadDevice) {
				
				UnityAdsActive = false;
				
				return;
				
			}
			
		}
		
		
	}
	
	void UnityAdsInit() {

	}
	
	void UnityAdsPlayVideo()
	{
		
		
		
	}
	
	#region admob incentive
	void AdmobIncentiveRestart() {
		CreateAndLoadIncentive();
		
	}
	
	void AdmobIncentiveStop() {
		adMobIncentive = null;
	}
	
	/// <summary>
	/// Shows the rewarded video on the first call; the second call reloads it and marks adSeen,
	/// while the reward itself arrives through HandleRewardBasedVideoRewarded.
	/// </summary>
	public void AdmobIncentive () {
		if (AdmobIncentiveActive == true) {
			if (adSeen == false) {
				
				if (adStarted == false) {
					
					adStarted = true;
					delayFrames = 3;
					
					// Cleared before showing, so only the reward event of this showing can make
					// the answer true.
					isRewarded = false;
					adMobIncentive.Show();
					
					if(debugMessages)
						Debug.Log("VAD*Admob*********************************** started");
				} else {
					
					adStarted = false;
					actualAd=actualAd+1;
					AdRequest adRequest;
					// Uses the same child-directed request rule as the first load.
					if (familyApp && !adultUser) {
						if (debugMessages)
							Debug.Log("VAD*Admob Incentive*********************************** not ADULT USER ");
						
						adRequest = new AdRequest.Builder().
							AddExtra ("is_designed_for_families", "true").
								TagForChildDirectedTreatment(true).
								Build ();
					} else {
						adRequest = new AdRequest.Builder().Build ();
					}
					
					adMobIncentive.LoadAd(adRequest, adMobIncentivePublisherId);
					
					if(debugMessages)
						Debug.Log("VAD*Admob*********************************** adseen");

					adSeen = true;

					adViewed = false;
					StartCoroutine( adPlayedLog ("admob", "") );
				}   
			}
		}
	}
	
	// 1rd ADMOB
	public void CreateAndLoadIncentive()
	{
		
		// On a weak device with the exclusion set, both rewarded flags are turned off and nothing
		// is loaded.
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			
			if (AdmobIncentiveExcludeWithBadDevices) {
				
				AdmobIncentiveActive = false;
				AdmobIncentiveActiveIOS = false;
				
				return;
			}
		}
		
		if(debugMessages)
			Debug.Log("VAD*Admob Incentive*********************************** init the ad 1 "+familyApp);

		// The rewarded object is a shared SDK instance that outlives a retry, a stop or a rebuild,
		// so each handler is taken off before it is added: every event reaches it once.
		adMobIncentive = RewardBasedVideoAd.Instance;
		adMobIncentive.OnAdLoaded -= HandleIncentiveLoaded;
		adMobIncentive.OnAdLoaded += HandleIncentiveLoaded;
		adMobIncentive.OnAdFailedToLoad -= HandleIncentiveFailedToLoad;
		adMobIncentive.OnAdFailedToLoad += HandleIncentiveFailedToLoad;
		adMobIncentive.OnAdOpening -= HandleIncentiveOpened;
		adMobIncentive.OnAdOpening += HandleIncentiveOpened;
		adMobIncentive.OnAdClosed -= HandleIncentiveClosed;
		adMobIncentive.OnAdClosed += HandleIncentiveClosed;
		adMobIncentive.OnAdLeavingApplication -= HandleIncentiveLeftApplication;
		adMobIncentive.OnAdLeavingApplication += HandleIncentiveLeftApplication;
        adMobIncentive.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        adMobIncentive.OnAdRewarded += HandleRewardBasedVideoRewarded;
		
		AdRequest adRequest;
		// A family app whose user is under 13 gets a child-directed request marked as designed for
		// families; everyone else gets a plain request.
		if (familyApp && !adultUser) {
			if (debugMessages)
				Debug.Log("VAD*Admob Incentive*********************************** not ADULT USER ");
			
			adRequest = new AdRequest.Builder().
				AddExtra ("is_designed_for_families", "true").
					TagForChildDirectedTreatment(true).
					Build ();
		} else {
			adRequest = new AdRequest.Builder().Build ();
		}
		
		// Load the interstitial with the request.
		adMobIncentive.LoadAd(adRequest, adMobIncentivePublisherId);
		
		if(debugMessages)
			Debug.Log("VAD*Admob Incentive*********************************** init the ad 2 "+familyApp);

    }

    /// <summary>
    /// The only place that sets isRewarded; a rewarded request answers true only after this event.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
    {
        isRewarded = true;

        if (debugMessages)
            Debug.Log("Admob HandleRewardBasedVideoRewarded event received.");
    }
    
    public void HandleIncentiveLoaded(object sender, EventArgs args)
    {
        if (debugMessages)
            Debug.Log("Admob HandleIncentiveLoaded event received.");
    }

    /// <summary>
    /// Counts reload attempts after failures; nothing here resets it, so at most five reloads
    /// follow failures over the player's lifetime.
    /// </summary>
    int correctErrorsTimesAdmobIncentive = 0;
    public void HandleIncentiveFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (debugMessages)
            Debug.Log("Admob HandleIncentiveFailedToLoad event received with message: "
                               + args.Message);

        if (correctErrorsTimesAdmobIncentive < 5)
        {
            CreateAndLoadIncentive();
            correctErrorsTimesAdmobIncentive++;
        }
    }
    
    public void HandleIncentiveOpened(object sender, EventArgs args)
    {
        if (debugMessages)
            Debug.Log("Admob HandleIncentiveOpened event received");
    }
    
    public void HandleIncentiveClosed(object sender, EventArgs args)
    {
        if (debugMessages)
            Debug.Log("Admob HandleIncentiveClosed event received");

        // it is closed with pressing the back button, no adSeen
        delayFrames = 0;
		backFromPause = false;

        // On an iPhone the close event itself finalizes the ad; on other platforms finalizing is
        // left to the resume path.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			internalShowAd();
		}
	}
	
	public void HandleIncentiveLeftApplication(object sender, EventArgs args)
    {
        if (debugMessages)
            Debug.Log("Admob HandleIncentiveLeftApplication event received");
    }
	
	#endregion
	
	#region ADMOB CODE
	/// <summary>
	/// Builds and loads a new interstitial with the current adMobPublisherId.
	/// </summary>
	void AdmobRestart() {
		CreateAndLoadInterstitial();
		
	}
	
	void AdmobStop() {
		if (adMobInterstitial != null)
			adMobInterstitial.Destroy();
	}
	
	/// <summary>
	/// Shows the loaded interstitial on the first call; the second call swaps in a fresh one and
	/// counts the shown ad as seen.
	/// </summary>
	public void AdmobInterstitial () {
		if (AdmobActive == true) {
			if (adSeen == false) {
				
				if (adStarted == false) {
					
					adStarted = true;
					delayFrames = 3;
					
					adMobInterstitial.Show();
					
					if(debugMessages)
						Debug.Log("VAD*Admob*********************************** started");
				} else {
					
					adStarted = false;
					actualAd=actualAd+1;
					
					// An interstitial object is used once, so the shown one is destroyed and a new
					// one starts loading for the next request.
					adMobInterstitial.Destroy();
					CreateAndLoadInterstitial();
					
					if(debugMessages)
						Debug.Log("VAD*Admob*********************************** adseen");

					adSeen = true;

					adViewed = false;
					
					StartCoroutine( adPlayedLog ("admob", ""));
				}   
			}
		}
	}

	// 1rd ADMOB
	public void CreateAndLoadInterstitial()
	{
		
		if(debugMessages)
			Debug.Log("VAD*Admob*********************************** init the ad 1 "+familyApp);

		// Each call makes a new object with its own handlers, using the id in force at that
		// moment, which may be a store or weak-device id.
		adMobInterstitial = new GoogleMobileAds.Api.InterstitialAd (adMobPublisherId);
		// Register for ad events.
		adMobInterstitial.OnAdLoaded += HandleInterstitialLoaded;
		adMobInterstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		adMobInterstitial.OnAdOpening += HandleInterstitialOpened;
		adMobInterstitial.OnAdClosed += HandleInterstitialClosed;
		adMobInterstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
		
		AdRequest adRequest;
		if (familyApp && !adultUser) {
			if (debugMessages)
				Debug.Log("VAD*Admob*********************************** not ADULT USER ");

			adRequest = new AdRequest.Builder().
				AddExtra ("is_designed_for_families", "true").
					TagForChildDirectedTreatment(true).
					Build ();
		} else {
			adRequest = new AdRequest.Builder().Build ();
		}
		
		// Load the interstitial with the request.
		adMobInterstitial.LoadAd (adRequest);
		
		if(debugMessages)
			Debug.Log("VAD*Admob*********************************** init the ad 2 "+familyApp);

	}
	// Returns an ad request with custom ad targeting.
	private AdRequest createAdRequest() {
		// Builds a request with test devices, a keyword, demographic targeting, a child-directed
		// flag and an extra.
		return new GoogleMobileAds.Api.AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
				.AddKeyword("game")
				.SetGender (Gender.Male)
				.SetBirthday (new DateTime (1985, 1, 1))
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.Build ();
	}
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		if(debugMessages)
			Debug.Log("Admob HandleInterstitialLoaded event received.");
	}
	
	int correctErrorsTimesAdmob = 0;
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		if(debugMessages)
			Debug.Log("Admob HandleInterstitialFailedToLoad event received with message: "
			          + args.Message);

		// Up to five times, a failed load is replaced by a fresh object and request.
		if (correctErrorsTimesAdmob < 5) {
			adMobInterstitial.Destroy ();
			CreateAndLoadInterstitial ();
			correctErrorsTimesAdmob++;
		}
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		if(debugMessages)
			Debug.Log("Admob HandleInterstitialOpened event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		if(debugMessages)
			Debug.Log("Admob HandleInterstitialClosed event received");
		
		// it is closed with pressing the back button, no adSeen
		delayFrames = 0;
		backFromPause = false;

		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			internalShowAd();
		}
	}
	
	
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		if(debugMessages)
			Debug.Log("Admob HandleInterstitialLeftApplication event received");
	}
	#endregion
	
	#region adxCode
	
	/// <summary>
	/// Slot 0 reloads without an id check, because Awake always gives it an id.
	/// </summary>
	void AdxRestart() {
		AdxCreateAndLoadInterstitial();
		
	}
	
	void AdxStop() {
		if (adxInterstitial != null)
			adxInterstitial.Destroy();
	}
	
	/// <summary>
	/// Same two-call show and finalize as the plain interstitial, using the slot-0 object; plays
	/// are logged as "adx".
	/// </summary>
	public void AdxInterstitial () {
		if (AdxActive == true) {
			if (adSeen == false) {
				
				if (adStarted == false) {
					
					adStarted = true;
					delayFrames = 3;
					
					adxInterstitial.Show();
					
					if(debugMessages)
						Debug.Log("VAD*Adx*0********************************** started");
				} else {
					
					adStarted = false;
					actualAd=actualAd+1;
					
					adxInterstitial.Destroy();
					
					AdxCreateAndLoadInterstitial();
					
					if(debugMessages)
						Debug.Log("VAD*Adx*0********************************** adseen");

					adSeen = true;

					adViewed = false;
					StartCoroutine( adPlayedLog ("adx", "") );
				}   
			}
		}
	}
	
	// 1rd ADMOB0
	public void AdxCreateAndLoadInterstitial()
	{
		
		// On a weak device with the exclusion set, this slot is turned off for the session.
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			
			if (AdxExcludeWithBadDevice) {
				
				AdxActive = false;
				return;
				
			}
		}
		
		// Each reload makes a new object with fresh handlers; the failed or shown one is destroyed
		// by the caller.
		adxInterstitial = new GoogleMobileAds.Api.InterstitialAd (adxPublisherId);
		// Register for ad events.
		adxInterstitial.OnAdLoaded += AdxHandleInterstitialLoaded;
		adxInterstitial.OnAdFailedToLoad += AdxHandleInterstitialFailedToLoad;
		adxInterstitial.OnAdOpening += AdxHandleInterstitialOpened;
		adxInterstitial.OnAdClosed += AdxHandleInterstitialClosed;
		adxInterstitial.OnAdLeavingApplication += AdxHandleInterstitialLeftApplication;
		AdRequest adRequest;
		if (familyApp && !adultUser) {

			adRequest = new AdRequest.Builder().
				AddExtra ("is_designed_for_families", "true").
					TagForChildDirectedTreatment(true).
					Build ();
		} else {
			adRequest = new AdRequest.Builder().Build ();
		}
		
		// Load the interstitial with the request.
		adxInterstitial.LoadAd (adRequest);
	}
	
	public void AdxHandleInterstitialLoaded(object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log("0 AdxHandleInterstitialLoaded event received.");
	}
	
	int correctErrorsTimesAdx = 0;
	public void AdxHandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		if (debugMessages)
			Debug.Log("0 AdxHandleInterstitialFailedToLoad event received with message: "
			          + args.Message);
		// At most five reloads after failures over the lifetime; the count is kept separately for
		// each slot.
		if (correctErrorsTimesAdx < 5) {
			adxInterstitial.Destroy ();
			AdxCreateAndLoadInterstitial ();
			correctErrorsTimesAdx++;
		}
	}
	
	public void AdxHandleInterstitialOpened(object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log("0 AdxHandleInterstitialOpened event received");
	}
	
	public void AdxHandleInterstitialClosed(object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log("0 AdxHandleInterstitialClosed event received");
		
		// it is closed with pressing the back button, no adSeen
		delayFrames = 0;
		backFromPause = false;

		// On an iPhone the close event finalizes; elsewhere the resume path does.
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			internalShowAd();
		}
	}
	
	public void AdxHandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log("0 AdxHandleInterstitialLeftApplication event received");
	}
	
	
	//----------------------------adx1---------------------
	void AdxRestart1() {
		AdxCreateAndLoadInterstitial1();
		
	}
	
	void AdxStop1() {
		if (adxInterstitial1 != null)
			adxInterstitial1.Destroy();
	}
	
	
	/// <summary>
	/// Slot 1 follows slot 0; its play and finalize calls are only reached when its id is set.
	/// </summary>
	public void AdxInterstitial1 () {
		if (AdxActive1 == true) {
			if (adSeen == false) {
				
				if (adStarted == false) {
					
					adStarted = true;
					delayFrames = 3;
					
					adxInterstitial1.Show();
					
					if(debugMessages)
						Debug.Log("VAD*Adx*1********************************** started");
				} else {
					
					adStarted = false;
					actualAd=actualAd+1;
					
					adxInterstitial1.Destroy();
					
					AdxCreateAndLoadInterstitial1();
					
					if(debugMessages)
						Debug.Log("VAD*Adx*1********************************** adseen");

					adSeen = true;

					adViewed = false;
					StartCoroutine( adPlayedLog ("adx", "") );
				}   
			}
		}
	}
	
	// 1rd ADMOB1
	public void AdxCreateAndLoadInterstitial1()
	{
		
		// Without an id nothing is created, so adxInterstitial1 stays as it was.
		if (adxPublisherId1 != string.Empty) {
			
			if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
				
				if (AdxExcludeWithBadDevice) {
					
					AdxActive1 = false;
					return;
					
				}
			}
			
			if (debugMessages)
				Debug.Log("1 Adx initalized start");
			
			adxInterstitial1 = new GoogleMobileAds.Api.InterstitialAd (adxPublisherId1);
			// Register for ad events.
			adxInterstitial1.OnAdLoaded += AdxHandleInterstitialLoaded1;
			adxInterstitial1.OnAdFailedToLoad += AdxHandleInterstitialFailedToLoad1;
			adxInterstitial1.OnAdOpening += AdxHandleInterstitialOpened1;
			adxInterstitial1.OnAdClosed += AdxHandleInterstitialClosed1;
			adxInterstitial1.OnAdLeavingApplication += AdxHandleInterstitialLeftApplication1;
			
			AdRequest adRequest;
			if (familyApp && !adultUser) {
				
				adRequest = new AdRequest.Builder().
					AddExtra ("is_designed_for_families", "true").
						TagForChildDirectedTreatment(true).
						Build ();
			} else {
				adRequest = new AdRequest.Builder().Build ();
			}
			
			// Load the interstitial with the request.
			adxInterstitial1.LoadAd (adRequest);
			

			if (debugMessages)
				Debug.Log("1 Adx initalized end");

		}
	}
	
	public void AdxHandleInterstitialLoaded1(object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log("1 AdxHandleInterstitialLoaded event received.");
	}

	int correctErrorsTimesAdx1 = 0;
	public void AdxHandleInterstitialFailedToLoad1(object sender, AdFailedToLoadEventArgs args)
	{
		if (debugMessages)
			Debug.Log("1 AdxHandleInterstitialFailedToLoad event received with message: "
			          + args.Message);

		// Up to five times, a failed load is replaced by a fresh one.
		if (correctErrorsTimesAdx1 < 5) {
			adxInterstitial1.Destroy ();
			AdxCreateAndLoadInterstitial1 ();
			correctErrorsTimesAdx1++;
		}
	}
	
	public void AdxHandleInterstitialOpened1(object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log("1 AdxHandleInterstitialOpened event received");
	}
	
	public void AdxHandleInterstitialClosed1(object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log("1 AdxHandleInterstitialClosed event received");
		
		// it is closed with pressing the back button, no adSeen
		delayFrames = 0;
		backFromPause = false;

		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			internalShowAd();
		}
	}
	
	public void AdxHandleInterstitialLeftApplication1(object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log("1 AdxHandleInterstitialLeftApplication event received");
	}
	
	//----------------------------adx2---------------------------------
	
	void AdxRestart2() {
		AdxCreateAndLoadInterstitial2();
		
	}
	
	void AdxStop2() {
		if (adxInterstitial2 != null)
			adxInterstitial2.Destroy();
	}
	
	/// <summary>
	/// Slot 2 follows slot 0 with its own object and id.
	/// </summary>
	public void AdxInterstitial2 () {
		if (AdxActive2 == true) {
			if (adSeen == false) {
				
				if (adStarted == false) {
					
					adStarted = true;
					delayFrames = 3;
					
					adxInterstitial2.Show();
					
					if(debugMessages)
						Debug.Log("VAD*Adx*2********************************** started");
				} else {
					
					adStarted = false;
					actualAd=actualAd+1;
					
					adxInterstitial2.Destroy();
					
					AdxCreateAndLoadInterstitial2();
					
					if(debugMessages)
						Debug.Log("VAD*Adx*2********************************** adseen");

					adSeen = true;

					adViewed = false;
					StartCoroutine( adPlayedLog ("adx", "") );
				}   
			}
		}
	}
	
	// 1rd ADMOB2
	public void AdxCreateAndLoadInterstitial2()
	{
		
		// Without an id nothing is created or loaded.
		if (adxPublisherId2 != string.Empty) {

			if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
				
				if (AdxExcludeWithBadDevice) {
					
					AdxActive2 = false;
					return;
					
				}
			}
			
			adxInterstitial2 = new GoogleMobileAds.Api.InterstitialAd (adxPublisherId2);
			// Register for ad events.
			adxInterstitial2.OnAdLoaded += AdxHandleInterstitialLoaded2;
			adxInterstitial2.OnAdFailedToLoad += AdxHandleInterstitialFailedToLoad2;
			adxInterstitial2.OnAdOpening += AdxHandleInterstitialOpened2;
			adxInterstitial2.OnAdClosed += AdxHandleInterstitialClosed2;
			adxInterstitial2.OnAdLeavingApplication += AdxHandleInterstitialLeftApplication2;
			
			AdRequest adRequest;
			if (familyApp && !adultUser) {

				
				adRequest = new AdRequest.Builder().
					AddExtra ("is_designed_for_families", "true").
						TagForChildDirectedTreatment(true).
						Build ();
			} else {
				adRequest = new AdRequest.Builder().Build ();
			}
			
			// Load the interstitial with the request.
			adxInterstitial2.LoadAd (adRequest);
			
		}
	}
	
	public void AdxHandleInterstitialLoaded2(object sender, EventArgs args)
	{

		if (debugMessages)
			Debug.Log("2 AdxHandleInterstitialLoaded event received.");
	}

	int correctErrorsTimesAdx2 = 0;
	public void AdxHandleInterstitialFailedToLoad2(object sender, AdFailedToLoadEventArgs args)
	{
		if (debugMessages)
			Debug.Log("2 AdxHandleInterstitialFailedToLoad event received with message: "
			          + args.Message);

		// Up to five times, a failed load is replaced by a fresh one.
		if (correctErrorsTimesAdx2 < 5) {
			adxInterstitial2.Destroy ();
			AdxCreateAndLoadInterstitial2 ();
			correctErrorsTimesAdx2++;
		}
	}
	
	public void AdxHandleInterstitialOpened2(object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log("2 AdxHandleInterstitialOpened event received");
	}
	
	public void AdxHandleInterstitialClosed2(object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log("2 AdxHandleInterstitialClosed event received");
		
		// it is closed with pressing the back button, no adSeen
		delayFrames = 0;
		backFromPause = false;

		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			internalShowAd();
		}
	}
	
	public void AdxHandleInterstitialLeftApplication2(object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log("2 AdxHandleInterstitialLeftApplication event received");
		
	}
	
	
	
	//----------------------------adx3---------------
	void AdxRestart3() {
		AdxCreateAndLoadInterstitial3();
		
	}
	
	void AdxStop3() {
		if (adxInterstitial3 != null)
			adxInterstitial3.Destroy();
	}
	
	/// <summary>
	/// Slot 3 follows slot 0 with its own object and id.
	/// </summary>
	public void AdxInterstitial3 () {
		if (AdxActive3 == true) {
			if (adSeen == false) {
				
				if (adStarted == false) {
					
					adStarted = true;
					delayFrames = 3;
					
					adxInterstitial3.Show();
					
					if(debugMessages)
						Debug.Log("VAD*Adx*3********************************** started");
				} else {
					
					adStarted = false;
					actualAd=actualAd+1;
					
					adxInterstitial3.Destroy();
					
					AdxCreateAndLoadInterstitial3();
					
					if(debugMessages)
						Debug.Log("VAD*Adx*3********************************** adseen");

					adSeen = true;

					adViewed = false;
					StartCoroutine( adPlayedLog ("adx", "") );
				}   
			}
		}
	}
	
	// 1rd ADMOB3
	public void AdxCreateAndLoadInterstitial3()
	{
		
		// Without an id nothing is created or loaded.
		if (adxPublisherId3 != string.Empty) {
			
			if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
				
				if (AdxExcludeWithBadDevice) {
					
					AdxActive3 = false;
					return;
					
				}
			}
			
			adxInterstitial3 = new GoogleMobileAds.Api.InterstitialAd (adxPublisherId3);
			// Register for ad events.
			adxInterstitial3.OnAdLoaded += AdxHandleInterstitialLoaded3;
			adxInterstitial3.OnAdFailedToLoad += AdxHandleInterstitialFailedToLoad3;
			adxInterstitial3.OnAdOpening += AdxHandleInterstitialOpened3;
			adxInterstitial3.OnAdClosed += AdxHandleInterstitialClosed3;
			adxInterstitial3.OnAdLeavingApplication += AdxHandleInterstitialLeftApplication3;
			
			AdRequest adRequest;
			if (familyApp && !adultUser) {

				
				adRequest = new AdRequest.Builder().
					AddExtra ("is_designed_for_families", "true").
						TagForChildDirectedTreatment(true).
						Build ();
			} else {
				adRequest = new AdRequest.Builder().Build ();
			}
			
			// Load the interstitial with the request.
			adxInterstitial3.LoadAd (adRequest);
			
		}
	}
	
	public void AdxHandleInterstitialLoaded3(object sender, EventArgs args)
	{
		if(debugMessages)
			Debug.Log("3 AdxHandleInterstitialLoaded event received.");
	}
	
	int correctErrorsTimesAdx3 = 0;

	public void AdxHandleInterstitialFailedToLoad3(object sender, AdFailedToLoadEventArgs args)
	{
		if(debugMessages)
			Debug.Log("3 AdxHandleInterstitialFailedToLoad event received with message: "
			          + args.Message);

		// Up to five times, a failed load is replaced by a fresh one.
		if (correctErrorsTimesAdx3 < 5) {
			adxInterstitial3.Destroy ();
			AdxCreateAndLoadInterstitial3 ();
			correctErrorsTimesAdx3++;
		}
	}
	
	public void AdxHandleInterstitialOpened3(object sender, EventArgs args)
	{
		if(debugMessages)
			Debug.Log("3 AdxHandleInterstitialOpened event received");
	}
	
	public void AdxHandleInterstitialClosed3(object sender, EventArgs args)
	{
		if(debugMessages)
			Debug.Log("3 AdxHandleInterstitialClosed event received");
		
		// it is closed with pressing the back button, no adSeen
		delayFrames = 0;
		backFromPause = false;

		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			internalShowAd();
		}
	}
	
	public void AdxHandleInterstitialLeftApplication3(object sender, EventArgs args)
	{
		if(debugMessages)
			Debug.Log("3 AdxHandleInterstitialLeftApplication event received");
	}
	#endregion
	
	//-------------windows (win8 and wsa)
	public delegate void ShowWindowsInterstitial(object arg);
	/// <summary>
	/// Hooks for the native Windows layer; it subscribes to the events below, and without
	/// subscribers the Windows interstitial never shows or loads.
	/// </summary>
	public delegate void CloseWindowsInterstitial(object arg);
	public delegate void RequestWindowsInterstitial(object arg);
	public delegate void InterstitialStatus(object arg);
	public delegate void InterstitialErrorMessage(object arg);

	[HideInInspector]
    public ShowWindowsInterstitial ShowWindowsInterstitialEvent;
    [HideInInspector]
    public CloseWindowsInterstitial CloseWindowsInterstitialEvent;
    [HideInInspector]
    public RequestWindowsInterstitial RequestWindowsInterstitialEvent;

    /// <summary>
    /// Set from outside when an interstitial is loaded; internalShowAd reads it, and the finalizing
    /// call clears it before asking for the next one.
    /// </summary>
    [HideInInspector]
	public bool InterstitialWindowsReady = false;
        
    
	/// <summary>
	/// Shows through the native show event and blocks UI input on the first call; the second call
	/// restores input, requests a new interstitial and counts the ad as seen.
	/// </summary>
	public void WindowsInterstitial()
	{
		if (WindowsInterstitalActive == true)
		{
			if (adSeen == false){
				if (adStarted == false){
				                     
					adStarted = true;
					delayFrames = 3;
					backFromPause = false;

					// Input is blocked only when a show handler exists, so without one the UI
					// stays usable while the black cover is drawn.
					if (ShowWindowsInterstitialEvent != null)
                    {
						ShowWindowsInterstitialEvent.Invoke(this);
						blockCanvas();
					}

					if(debugMessages)
						Debug.Log("VAD*Windows*********************************** started");
				} else { 
					
					adStarted = false;
					actualAd=actualAd+1;

					resumeCanvas();
					
					InterstitialWindowsReady = false;

					if (RequestWindowsInterstitialEvent != null)
						RequestWindowsInterstitialEvent.Invoke(this);
					
					if(debugMessages)
						Debug.Log("VAD*Windows*********************************** adseen");
					adSeen = true;

					adViewed = false;

					StartCoroutine( adPlayedLog ("windows", ""));
				} 
			}
		}
	}
    
	/// <summary>
	/// Asks the native layer for an interstitial; InterstitialWindowsReady reports the result.
	/// </summary>
	public void WindowsCreateAndLoadInterstitial() {
		if (RequestWindowsInterstitialEvent != null)
			RequestWindowsInterstitialEvent.Invoke(this);
	}
	
	/// <summary>
	/// Closes the native interstitial and clears the frame count and backFromPause, which stops any
	/// pending countdown in Update.
	/// </summary>
	public void InterstitialStatusResult(string status) {
		if(debugMessages)
			Debug.Log("VAD*Windows***********************************InterstitialStatus: "+status);
		Application.runInBackground = false;

		if (CloseWindowsInterstitialEvent != null)
			CloseWindowsInterstitialEvent.Invoke(this);
				
		delayFrames = 0;
		backFromPause = false;
	}
	
	/// <summary>
	/// An error also clears the countdown state, but does nothing else to the cycle.
	/// </summary>
	public void InterstitialErrorReceived(string error) {
		if(debugMessages)
			Debug.Log("VAD*Windows***********************************InterstitialErrorReceived: "+error);
		
		delayFrames = 0;
		backFromPause = false;
	}
	
	UnityEngine.UI.GraphicRaycaster[] grObjects;
	
	/// <summary>
	/// Turns off every enabled raycaster and nulls out the ones that were already off. With three
	/// raycasters where the second was already disabled, the array becomes [first, null, third], so
	/// resumeCanvas re-enables only the first and third.
	/// </summary>
	public void blockCanvas() {
		grObjects = FindObjectsOfType(typeof(UnityEngine.UI.GraphicRaycaster)) as UnityEngine.UI.GraphicRaycaster[];
		if (grObjects != null && grObjects.Length > 0) {
			int i = 0;
			foreach (var gr in grObjects) {
				if (gr.enabled) {
					gr.enabled = false;
				} else {
					grObjects[i] = null;
				}
				i++;
			}
		}
	}
	
	/// <summary>
	/// The Unity null check also passes over raycasters destroyed since blockCanvas, for example by
	/// a scene change.
	/// </summary>
	void resumeCanvas() {
		if (grObjects != null && grObjects.Length > 0) {
			foreach (var gr in grObjects) {
				if (gr) {
					gr.enabled = true;
				}
			}
		}
	}
}
