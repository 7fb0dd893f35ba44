using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the banner adapters, its children, across scenes: shows the banner at start, hides it
/// while a video ad plays, checks each adapter every second and tries again after an error.
/// </summary>
public class QualatraAdsManager : MonoBehaviour {

	private QualatraAdMobAndroidIOSAdapter[] adapters;
	private bool adsActive = true;

	void Awake () {
		DontDestroyOnLoad(gameObject);
		adapters = GetComponentsInChildren<QualatraAdMobAndroidIOSAdapter>();
	}

	void Start () {
		activateAds();
		StartCoroutine(checkAds());
	}

	public void deactivateAds () {
		adsActive = false;
		foreach (QualatraAdMobAndroidIOSAdapter adapter in adapters)
			adapter.RemoveAd();
	}

	public void activateAds () {
		adsActive = true;
		foreach (QualatraAdMobAndroidIOSAdapter adapter in adapters)
			adapter.ShowAd();
	}

	/// <summary>
	/// Asked by an adapter whose banner has loaded. AdMob is the one banner network, so its banner
	/// is the best-ranked loaded one and stays shown, unless banners are off while a video ad plays.
	/// </summary>
	public void ShouldIBeActive (string network) {
		if (!adsActive) {
			foreach (QualatraAdMobAndroidIOSAdapter adapter in adapters)
				adapter.RemoveAd();
		}
	}

	IEnumerator checkAds () {
		while (true) {
			yield return new WaitForSeconds(1);

			if (adsActive) {
				foreach (QualatraAdMobAndroidIOSAdapter adapter in adapters) {
					if (adapter.CheckAd() == "error")
						adapter.RefreshAd();
				}
			}
		}
	}

	/// <summary>
	/// "top", "bottom" or "nobanner", handed to every adapter.
	/// </summary>
	public void SetPosition (string position) {
		foreach (QualatraAdMobAndroidIOSAdapter adapter in adapters)
			adapter.SetPosition(position);
	}
}
