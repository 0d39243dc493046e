// Stand-in for the Unity engine's Application (plain replacement, not the real engine); the host switches internetReachability.
using System;
using System.IO;

namespace UnityEngine {

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage { English = 10 }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application {
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		// The setting GAME_DATA_DIR, else a folder "data" under the current directory.
		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Directory.GetCurrentDirectory(), "data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Fixed here, whereas Unity returns the project's version setting.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "stand-in"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url) {
			// This stub only logs the URL, whereas Unity opens it.
			Debug.Log("[open url] " + url);
		}

		public static void Quit() {
			Debug.Log("[quit]");
			Engine.QuitRequested = true;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type) {
			if (logMessageReceived != null)
				logMessageReceived(condition, stackTrace, type);
		}
	}
}
