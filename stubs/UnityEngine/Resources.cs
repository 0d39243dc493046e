// Stand-in for the Unity engine's Resources and TextAsset (plain replacement, not the real engine): a file
// of the Resources folder beside the build named by its path without the file's extension, as the engine
// names assets, else an asset the host registered under that name.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class TextAsset : Object {
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Path.Combine(dir, path);
			file = Directory.Exists(Path.GetDirectoryName(file)) ? Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(path) + ".*")
				.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			if (file != null && typeof(T).IsAssignableFrom(typeof(TextAsset)))
				return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			Object asset = Engine.Asset(path);
			if (asset is GameObject g && typeof(Component).IsAssignableFrom(typeof(T))) return (T)(Object)g.GetComponent(typeof(T));
			return asset as T;
		}

		public static void UnloadUnusedAssets() { }
	}
}
