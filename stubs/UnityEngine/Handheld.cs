// Stand-in for the Unity engine's Handheld (plain replacement, not the real engine): the activity indicator is printed when it shows or hides.
namespace UnityEngine {

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld {
		static AndroidActivityIndicatorStyle style = AndroidActivityIndicatorStyle.DontShow;
		static bool shown;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle s) { style = s; }

		public static void StartActivityIndicator() {
			if (style == AndroidActivityIndicatorStyle.DontShow || shown)
				return;
			shown = true;
			Debug.Log("[activity indicator] shown");
		}

		public static void StopActivityIndicator() {
			if (!shown)
				return;
			shown = false;
			Debug.Log("[activity indicator] hidden");
		}
	}
}
