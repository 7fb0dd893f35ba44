using UnityEngine;

/// <summary>
/// The in-house interstitial, on a child of the AdPlayer object: its image full screen with a Close
/// button, which hands back to the ad player. isReady is the name of the image ready to show,
/// myRedirectFilename the one shown.
/// </summary>
public class qualatraInterstitial : MonoBehaviour {

	public Texture2D interstitialImage;

	[HideInInspector]
	public bool interstitialActive = false;
	[HideInInspector]
	public string isReady = "";
	[HideInInspector]
	public string myRedirectFilename = "";

	private bool showing = false;

	void Update () {
		// Once the ad player turns it on, the image is ready to show.
		if (interstitialActive && isReady == string.Empty && interstitialImage != null)
			isReady = interstitialImage.name;
	}

	public void showKcInterstitial () {
		myRedirectFilename = isReady;
		showing = true;
	}

	// Leaving the app ends the ad: the ad player finishes it on resume.
	void OnApplicationPause (bool paused) {
		if (paused)
			showing = false;
	}

	void OnGUI () {
		if (!showing)
			return;

		GUI.depth = -300000000;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), interstitialImage, ScaleMode.StretchToFill, false);

		if (GUI.Button(new Rect(Screen.width - 160, 10, 150, 50), "Close")) {
			showing = false;
			GetComponentInParent<AdPlayer>().QualatraInterstitial();
		}
	}
}
