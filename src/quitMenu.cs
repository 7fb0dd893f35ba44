using UnityEngine;

/// <summary>
/// The quit menu on "Quit Menu": Resume closes it, Quit leaves the game. The ad player hides it
/// while an ad plays, with doNotShowResume set meanwhile.
/// </summary>
public class quitMenu : MonoBehaviour {

	public bool doNotShowResume = false;

	void OnGUI () {
		if (!doNotShowResume && GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 60, 200, 50), "Resume")) {
			gameObject.SetActive(false);
		}

		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 10, 200, 50), "Quit")) {
			Application.Quit();
		}
	}
}
