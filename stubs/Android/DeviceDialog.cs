// Stand-in for the device's system dialogs (plain replacement): the open dialogs, printed and answered by button text.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class DeviceDialog {

	class Entry {
		public string text;
		public string[] buttons;
		public Action<int> onAnswer;
	}

	static readonly List<Entry> open = new List<Entry>();

	public static void Open(string title, string message, string[] buttons, Action<int> onAnswer) {
		Entry e = new Entry { text = "[dialog] " + title + ": " + message + " [" + string.Join("|", buttons) + "]", buttons = buttons, onAnswer = onAnswer };
		open.Add(e);
		Debug.Log(e.text);
	}

	public static string Current {
		get { return open.Count == 0 ? null : open[open.Count - 1].text; }
	}

	public static bool Answer(string buttonText) {
		for (int i = open.Count - 1; i >= 0; i--) {
			int b = Array.IndexOf(open[i].buttons, buttonText);
			if (b < 0) continue;
			Entry e = open[i];
			open.RemoveAt(i);
			if (e.onAnswer != null) e.onAnswer(b);
			return true;
		}
		return false;
	}

	public static void Clear() {
		open.Clear();
	}
}
