using UnityEngine;
using System.Collections;

namespace QualatraWeb {

	/// <summary>
	/// One web request on a helper object of its own. The caller polls status, then reads error
	/// (null when the request went through) and textResult, and destroys the helper.
	/// </summary>
	public class KCWeb : MonoBehaviour {

		public bool status = false;
		public string error;
		public string textResult = "";

		/// <summary>
		/// Every read makes a new helper, so requests that run at the same time do not mix. It is
		/// kept across scenes, as its callers are, until destroyInstance.
		/// </summary>
		public static KCWeb Instance {
			get {
				GameObject helper = new GameObject("KCWeb");
				DontDestroyOnLoad(helper);
				return helper.AddComponent<KCWeb>();
			}
		}

		/// <summary>
		/// Posts the form to the url; status turns true once the answer is in.
		/// </summary>
		public void retrieveText (string url, WWWForm form) {
			status = false;
			StartCoroutine(retrieve(url, form));
		}

		IEnumerator retrieve (string url, WWWForm form) {
			WWW www = new WWW(url, form);
			yield return www;

			error = www.error;
			textResult = www.text;
			status = true;
		}

		public void destroyInstance () {
			Destroy(gameObject);
		}
	}
}
