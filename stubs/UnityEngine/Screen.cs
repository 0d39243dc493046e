// Stand-in for the Unity engine's Screen (plain replacement, not the real engine): the device's size in pixels, settable by the host.
namespace UnityEngine {

	public static class Screen {
		public static int width { get; set; } = 1136;
		public static int height { get; set; } = 640;
	}
}
