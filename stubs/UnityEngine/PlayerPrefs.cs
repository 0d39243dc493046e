// Stand-in for the Unity engine's PlayerPrefs (plain replacement, not the real engine): kept as JSON in prefs.json in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

	/// <summary>
	/// Keeps integer, float and string preferences in three dictionaries, loaded from a JSON file
	/// by Load; a key lives in at most one dictionary, so setting it under one type removes it from
	/// the others.
	/// </summary>
	public static class PlayerPrefs {
		class Store {
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		static Store store = new Store();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		// Engine.Reset calls this: the prefs as the last run saved them.
		public static void Load() {
			string path = FilePath;
			store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) : new Store();
		}

		public static void Save() {
			File.WriteAllText(FilePath, JsonSerializer.Serialize(store, options));
		}

		static void Set<T>(Dictionary<string, T> into, string key, T value) {
			T old;
			if (into.TryGetValue(key, out old) && EqualityComparer<T>.Default.Equals(old, value))
				return;
			store.ints.Remove(key);
			store.floats.Remove(key);
			store.strings.Remove(key);
			into[key] = value;
			// The file is written on every change and deletion, whereas Unity saves preferences
			// only on application quit or an explicit Save.
			Save();
		}

		static T Get<T>(Dictionary<string, T> from, string key, T defaultValue) {
			T v;
			return from.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(store.ints, key, value); }
		public static void SetFloat(string key, float value) { Set(store.floats, key, value); }
		public static void SetString(string key, string value) { Set(store.strings, key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(store.ints, key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(store.floats, key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(store.strings, key, defaultValue); }
		public static bool HasKey(string key) { return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key); }

		public static void DeleteKey(string key) {
			if (store.ints.Remove(key) | store.floats.Remove(key) | store.strings.Remove(key))
				Save();
		}
	}
}
