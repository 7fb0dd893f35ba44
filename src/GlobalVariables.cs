using UnityEngine;

/// <summary>
/// App-wide settings on "_KC Global Variable - do not destroy", kept across scenes. The ad code
/// waits until Start has filled global_app_name, then reads the rest.
/// </summary>
public class GlobalVariables : MonoBehaviour {

	public string appName = "";
	public string global_app_build_id = "";
	public string ownApps = "";
	public bool premiumApp = false;
	public bool familyApp = false;
	public bool ageVerification = false;

	[HideInInspector]
	public string global_app_name = "";
	/// <summary>
	/// Sent with every ad server request, in the form "k1=v1&k2=v2".
	/// </summary>
	[HideInInspector]
	public string global_app_query = "";
	/// <summary>
	/// The year of birth the player entered; 0 while it is not known.
	/// </summary>
	[HideInInspector]
	public int ageVerifYear = 0;

	private string yearInput = "";
	private bool yearRefused = false;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
		ageVerifYear = PlayerPrefs.GetInt("ageVerifYear", 0);
		global_app_query = "app_name=" + appName + "&build_id=" + global_app_build_id + "&own_apps=" + ownApps;
		global_app_name = appName;
	}

	/// <summary>
	/// Asks for the year of birth while age verification is on and none is known. A year that is
	/// not a number, is not above 0, or lies ahead, is refused.
	/// </summary>
	void OnGUI () {
		if (!ageVerification || ageVerifYear != 0)
			return;

		GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 80, 300, 30), yearRefused ? "Please enter a valid year of birth" : "Your year of birth");
		yearInput = GUI.TextField(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 40, 300, 30), yearInput);

		if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 2, 100, 40), "OK")) {
			int year = 0;
			if (int.TryParse(yearInput, out year) && year > 0 && year <= System.DateTime.Now.Year) {
				ageVerifYear = year;
				PlayerPrefs.SetInt("ageVerifYear", year);
			} else {
				yearRefused = true;
			}
		}
	}
}
