using UnityEngine;

/// <summary>
/// The screen shown instead of an ad when the device is offline, on a child of the AdPlayer object:
/// full screen with a Close button, which hands back to the ad player.
/// </summary>
public class qualatraNoConnection : MonoBehaviour {

	public Texture2D noConnectionImage;

	private bool showing = false;

	public void showNoConnectionInterstitial () {
		showing = true;
	}

	void OnGUI () {
		if (!showing)
			return;

		GUI.depth = -300000000;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), noConnectionImage, ScaleMode.StretchToFill, false);
		GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height / 2, 300, 30), "No internet connection");

		if (GUI.Button(new Rect(Screen.width - 160, 10, 150, 50), "Close")) {
			showing = false;
			GetComponentInParent<AdPlayer>().QualatraNoConnection();
		}
	}
}
