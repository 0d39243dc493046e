// Stand-in for the Unity engine's Debug (plain replacement, not the real engine): one line per message on standard output.
using System;

namespace UnityEngine {

	public static class Debug {
		public static void Log(object message) { Write(LogType.Log, "", message); }
		public static void LogWarning(object message) { Write(LogType.Warning, "Warning: ", message); }
		public static void LogError(object message) { Write(LogType.Error, "Error: ", message); }

		static void Write(LogType type, string prefix, object message) {
			string text = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(prefix + text.Replace("\r", "").Replace('\n', ' '));
			Application.RaiseLog(text, "", type);
		}
	}
}
