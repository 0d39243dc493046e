// Stand-in for the Chartboost ads SDK (plain replacement): the ads the device would show are printed.
using UnityEngine;

namespace ChartboostSDK {

	public sealed class CBLocation {

		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public class Chartboost : MonoBehaviour {

		static Chartboost instance;

		public static void Create() {
			if (instance == null) {
				GameObject go = new GameObject("Chartboost");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<Chartboost>();
			}
		}

		public static void showInterstitial(CBLocation location) {
			Show("interstitial", location);
		}

		public static void showMoreApps(CBLocation location) {
			Show("more apps", location);
		}

		/// <summary>
		/// Only prints a line; no ad appears and no SDK callbacks follow.
		/// </summary>
		static void Show(string kind, CBLocation location) {
			if (instance != null && Application.internetReachability != NetworkReachability.NotReachable) {
				Debug.Log("[Chartboost] " + kind + " ad shown at " + location);
			} else {
				Debug.Log("[Chartboost] no " + kind + " ad to show");
			}
		}
	}
}
