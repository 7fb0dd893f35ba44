using UnityEngine;

namespace QualatraWeb {

	/// <summary>
	/// Whether the device can reach the internet at all.
	/// </summary>
	public class KCNetwork {

		public static bool KCOnline () {
			return Application.internetReachability != NetworkReachability.NotReachable;
		}
	}
}
