/*
 * Wraps one Google Mobile Ads banner for Android and iOS behind a string-based adapter interface:
 * createBanner, ShowAd, RemoveAd, RefreshAd, CheckAd and SetPosition. Creation picks an ad unit id
 * from the Inspector fields, which a build id read from a GlobalVariables component may swap and
 * which iOS overrides. It then builds a BannerView, subscribes to its events and loads a request.
 * The event handlers set the shared flags error, adOK and adLoaded, and a successful load also
 * notifies the parent QualatraAdsManager. CheckAd reports those flags as a string and rebuilds the
 * banner after a rotation or a scene load. On any other platform, creation only sets error.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class QualatraAdMobAndroidIOSAdapter : MonoBehaviour {
	
	[Space(20)]
	public string adMobPublisherId;
	public string adMobPublisherIdAmazon;
	public string adMobPublisherIdSamsung;
	public string adMobPublisherIdHuawei;
	public string adMobPublisherIdIOS;

	/// <summary>
	/// True from the start of createBanner until a load failure, SetPosition("nobanner") or quit;
	/// ShowAd, RefreshAd and CheckAd only touch bannerView while it is set.
	/// </summary>
	bool _bannerCreated;

	[Space(20)]
	public bool printDebugs;

	/// <summary>
	/// Makes createAdRequest build the test request instead of an empty one.
	/// </summary>
	public bool testAdMob;
	
	[Space(20)]
	[SerializeField] public AdPosition placement = AdPosition.Bottom;
	AdSize bannerFormat = AdSize.SmartBanner;
	
	private BannerView bannerView;
	/// <summary>
	/// Makes CheckAd return "error" before anything else; cleared by ShowAd, RefreshAd, RemoveAd
	/// and a top/bottom SetPosition.
	/// </summary>
	private bool error;
	/// <summary>
	/// Together with adLoaded, gates the OnGUI label; CheckAd reports it as "adOK" or "adNotOK".
	/// </summary>
	private bool adOK;
	private bool adLoaded;

	/// <summary>
	/// Holds "Landscape" or "Portrait", derived from a strict width &gt; height test, so a square
	/// screen counts as portrait.
	/// </summary>
	private string myOrientation;
	private string previousOrientation;
	/// <summary>
	/// Set by OnLevelWasLoaded and cleared whenever a banner is created, so CheckAd rebuilds the
	/// banner once per scene load.
	/// </summary>
	private bool levelWasLoaded;

	/// <summary>
	/// Only an exact empty string is replaced with the placeholder id; a null field is left as it
	/// is.
	/// </summary>
	void Start () {

		if(adMobPublisherId == string.Empty)
		{
			Debug.LogWarning ("NO PUBLISHER ID FOR ADMOB BANNER ANDROID FOUND!!!! - Setting id to standard id.");
			adMobPublisherId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
		}

		if(adMobPublisherIdAmazon == string.Empty)
		{
			Debug.LogWarning ("NO PUBLISHER ID FOR ADMOB BANNER AMAZON ANDROID FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdAmazon = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
		}

		if(adMobPublisherIdSamsung == string.Empty)
		{
			Debug.LogWarning ("NO PUBLISHER ID FOR ADMOB BANNER SAMSUNG ANDROID FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdSamsung = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
		}

		if(adMobPublisherIdHuawei == string.Empty)
		{
			Debug.LogWarning ("NO PUBLISHER ID FOR ADMOB BANNER HUAWEI ANDROID FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdHuawei = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
		}

		if(adMobPublisherIdIOS == string.Empty)
		{
			Debug.LogWarning ("NO PUBLISHER ID FOR ADMOB BANNER IOS FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdIOS = "YOUR_IOS_BANNER_AD_UNIT_ID";
		}
	}

	/// <summary>
	/// Builds the view, attaches all five handlers before LoadAd so no load event is missed, and
	/// starts loading; callers must have already set _bannerCreated.
	/// </summary>
	void createBannerIntern ()
	{
		if(GameObject.Find ("_KC Global Variable - do not destroy") != null)
		{
			if(adMobPublisherIdAmazon != string.Empty && GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_build_id.Contains ("amazon"))
			{
				adMobPublisherId = adMobPublisherIdAmazon;
			}

			if(adMobPublisherIdSamsung != string.Empty && GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_build_id.Contains ("samsung"))
			{
				adMobPublisherId = adMobPublisherIdSamsung;
			}

			// The checks run in order, so if the build id matches more than one substring, the
			// last matching non-empty id wins.
			if(adMobPublisherIdHuawei != string.Empty && GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_build_id.Contains ("huawei"))
			{
				adMobPublisherId = adMobPublisherIdHuawei;
			}
		}

		// On iOS the iOS id overrides any store-specific id chosen above.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			adMobPublisherId = adMobPublisherIdIOS;
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
				bannerView = new BannerView (adMobPublisherId, AdSize.SmartBanner, placement);
			} else {
				bannerView = new BannerView (adMobPublisherId, AdSize.SmartBanner, placement);
			}
		} else {
			bannerView = new BannerView (adMobPublisherId, AdSize.SmartBanner, placement);
		}
		
		// Register for ad events.
		bannerView.OnAdLoaded += this.HandleAdLoaded;
		bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		bannerView.OnAdOpening += this.HandleAdOpened;
		bannerView.OnAdClosed += this.HandleAdClosed;
		bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
		
		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());

		if (printDebugs) {
			Debug.LogWarning ("Admob android/ios banner: Banner Created");
		}

		// A fresh banner already reflects the newly loaded scene, so CheckAd need not rebuild it
		// again.
		levelWasLoaded = false;
	}
	
	// Called when an ad request is made.
	AdRequest createAdRequest()
	{
		// When testAdMob is false, the request carries no targeting at all.
		if (testAdMob) {

			
			// Finally, call Build on the instance to generate an
			// AdRequest which can be passed to LoadAd.
			return new AdRequest.Builder()
					.AddTestDevice(AdRequest.TestDeviceSimulator)		// Simulator.
					.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")        // Test Device 2

					// An extra piece of targeting information.
					.AddKeyword("game")

					// Informs the publisher of the user's gender.
					.SetGender(Gender.Male)

					// Sets the user's birthday.
					.SetBirthday(new System.DateTime(1985, 1, 1))

					// Tell the server to tag inventory as tagged for
					// child-directed treatment.
					.TagForChildDirectedTreatment(false)

					// Specify an "extra" key-value pair.
					.AddExtra("color_bg", "9B30FF")

					// Builds the AdRequest.
					.Build();
		} else {
			return new AdRequest.Builder()  .Build();
		}
	}
	
	// Called when an ad request has successfully loaded.
	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		if (printDebugs) {
			Debug.Log ("Admob android/ios banner: HandleAdLoaded event received.");
		}

		// adOK is set here too, so a banner created through ShowAd's else branch or RefreshAd,
		// which clear adOK, is reported as OK once it loads.
		adOK = true;
		error = false;
		adLoaded = true;

		GetComponentInParent<QualatraAdsManager>().ShouldIBeActive("admob");
	}
	
	// Called when an ad request failed to load.
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		if (printDebugs) {
			Debug.Log ("Admob android/ios banner: HandleAdFailedToLoad: ");
		}

		// The view is destroyed and _bannerCreated is cleared, so the next ShowAd or RefreshAd
		// takes its createBanner branch instead of reusing a dead view; CheckAd reports "error"
		// until then.
		error = true;
		adLoaded = false;

		bannerView.Destroy();
		_bannerCreated = false;
	}
	
	// Called when an ad is clicked.
	public void HandleAdOpened(object sender, System.EventArgs args)
	{
		if (printDebugs) {
			Debug.Log ("Admob android/ios banner: HandleAdOpened event received");
		}

		adOK = true;
		error = false;
	}
	
	// Called when the user returned from the app after an ad click.
	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		if (printDebugs) {
			Debug.Log ("Admob android/ios banner: HandleAdClosed event received");
		}
	}
	
	// Called when the ad click caused the user to leave the application.
	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		if (printDebugs) {
			Debug.Log ("Admob android/ios banner: HandleAdLeftApplication event received");
		}
	}

	
	/* Functions for AdAdapter*/

	void OnApplicationQuit ()
	{
		// Skipped when no banner was ever created, because bannerView is still null.
		if (bannerView != null) {
			bannerView.Destroy();
			adLoaded = false;
			_bannerCreated = false;
		}
	}
	
	public void createBanner ()
	{
		// Set before the platform check, so in the editor the flag is true even though no view
		// exists; the error flag keeps CheckAd from touching it there.
		_bannerCreated = true;
		// Hides the OnGUI label until HandleAdLoaded confirms the new load.
		adLoaded = false;

		if (printDebugs) {
			Debug.Log ("Admob android/ios banner: create date - " + bannerFormat + " - " + placement);
		}
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			createBannerIntern ();
		} else {
			// Lets CheckAd report "error" on unsupported platforms.
			error = true;
		}
	}
	
	/// <summary>
	/// Only hides the view and does not destroy it. Recording the current orientation lets a later
	/// ShowAd detect a rotation that happened while the banner was hidden.
	/// </summary>
	public void RemoveAd ()
	{
		error = false;
		
		if (_bannerCreated) {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				bannerView.Hide(); 
			}
		}

		adOK = false;

		if(Screen.width > Screen.height)
		{
			myOrientation = "Landscape";
		}else{ 
			myOrientation = "Portrait";
		}

		previousOrientation = myOrientation;
	}
	
	public void ShowAd ()
	{
		if(Screen.width > Screen.height)
		{
			myOrientation = "Landscape";
		}else{ 
			myOrientation = "Portrait";
		}

		error = false;
		
		if (_bannerCreated && (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)) {

			adOK = true;

			// Example: hidden at 1080x1920 ("Portrait") and shown at 1920x1080 ("Landscape"): the
			// strings differ, so the view is rebuilt for the new orientation. Otherwise the
			// existing view just reloads.
			if(previousOrientation != myOrientation)
			{
				bannerView.Destroy();
				createBanner();
			}else{
				bannerView.LoadAd(createAdRequest());
			}

			// Runs after createBanner too, so a rebuilt view is shown at once.
			bannerView.Show();	

			previousOrientation = myOrientation;
		} else {
			// With no live banner, this creates one but does not call Show, and leaves adOK false
			// until the load succeeds.
			adOK = false;
			createBanner ();

			previousOrientation = myOrientation;
		}
	}
	
	/// <summary>
	/// Unlike ShowAd, it shows the existing view without reloading it or checking orientation.
	/// </summary>
	public void RefreshAd ()
	{
		error = false;
		
		if (_bannerCreated && (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)) {
				
			adOK = true;
				
			bannerView.Show();
		} else {
			adOK = false;
			createBanner ();
		}
	}

	/// <summary>
	/// The label is drawn only while the banner is both shown and loaded, and a very low GUI.depth
	/// draws it above other OnGUI content.
	/// </summary>
	void OnGUI ()
	{
		if(adOK && adLoaded)
		{
			GUI.depth = -99999999;
			
			GUIStyle myGUIStyle = new GUIStyle();
			// The font size is 2.5% of the smaller screen side, using integer math: at 1080x1920,
			// min(27000/1000, 48000/1000) gives 27.
			myGUIStyle.fontSize = Mathf.Min (Mathf.FloorToInt(Screen.width * 25 / 1000), Mathf.FloorToInt(Screen.height * 25 / 1000));
			myGUIStyle.normal.textColor = new Color(0.9f, 0.9f, 0.9f, 1);
			
			GUI.color = new Color(1f, 1f, 1f, 0.5f);
			// At the bottom, the label sits fontSize + 1 pixels above the screen edge, e.g. y =
			// 1920 - 27 - 1 = 1892.
			if (placement == AdPosition.Bottom) {
				GUI.Label (new Rect (0, Screen.height - myGUIStyle.fontSize - 1, 200, 20), "mda", myGUIStyle);
			} else {
				GUI.Label (new Rect (0, 0, 200, 20), "mda", myGUIStyle);
			}
		}
	}

	void OnLevelWasLoaded (int level)
	{
		levelWasLoaded = true;
	}

	/// <summary>
	/// Returns early on "error" without checking rotation. Otherwise it rebuilds the banner when
	/// orientation changed or a scene loaded, then reports adOK.
	/// </summary>
	public string CheckAd ()
	{
		if (error) {
			return "error";
		}

		// The orientation blocks clear levelWasLoaded, so a rotation plus a scene load causes only
		// one rebuild. A square screen matches none of the four blocks.
		if(Screen.width > Screen.height && myOrientation != "Landscape")
		{
			myOrientation = "Landscape";
			
			if (_bannerCreated) {
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					bannerView.Destroy();
				}
			}
			
			if (_bannerCreated) {
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					createBanner ();
				}
			} 
			
			levelWasLoaded = false;
		}
		
		if(Screen.height > Screen.width && myOrientation != "Portrait")
		{
			myOrientation = "Portrait";
			
			if (_bannerCreated) {
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					bannerView.Destroy();
				}
			}
			
			if (_bannerCreated) {
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					createBanner ();
				}
			}

			levelWasLoaded = false;
		}

		// No rotation occurred, but a scene loaded since the last creation, so the banner is
		// rebuilt for the new scene.
		if(Screen.height > Screen.width && myOrientation == "Portrait" && levelWasLoaded)
		{
			if (_bannerCreated) {
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					bannerView.Destroy();
				}
			}
			
			if (_bannerCreated) {
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					createBanner ();
				}
			}
			
			levelWasLoaded = false;
		}

		if(Screen.width > Screen.height && myOrientation == "Landscape" && levelWasLoaded)
		{
			if (_bannerCreated) {
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					bannerView.Destroy();
				}
			}
			
			if (_bannerCreated) {
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					createBanner ();
				}
			}
			
			levelWasLoaded = false;
		}
		
		// adOK is not changed by the rebuilds above, so the result reflects the last ShowAd,
		// RefreshAd, RemoveAd or load event.
		if (adOK) {
			return "adOK";
		} else {
			return "adNotOK";
		}
	}

	public void SetPosition (string position)
	{
		// "nobanner" destroys the view and clears its flags, as a load failure does, so the next
		// ShowAd or RefreshAd builds a fresh banner; placement stays unchanged.
		if (bannerView != null && position == "nobanner")
		{
			bannerView.Destroy();
			adLoaded = false;
			_bannerCreated = false;
		}
		else if ((placement != AdPosition.Top && position == "top") || (placement != AdPosition.Bottom && position == "bottom")) {
		
			// Reached only for "top" or "bottom" when that differs from the current placement;
			// repeated or unknown strings do nothing.
			if (position == "top") {
				placement = AdPosition.Top;
			}

			if (position == "bottom") {
				placement = AdPosition.Bottom;
			}

			if (printDebugs) {
				Debug.Log ("Admob android/ios banner: set rotation");
			}
		
			error = false;
		
			// Without a live banner, only placement changes, and the next createBanner uses it.
			if (_bannerCreated) {
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					adOK = true;

					if (printDebugs) {
						Debug.Log ("Admob android/ios banner: set rotation 1111");
					}

					if(bannerView != null)
					{
						bannerView.Destroy();
					}
				
					createBanner ();
				}
			}
		}
	}
}
