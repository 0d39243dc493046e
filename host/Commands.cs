// The device's input as typed commands (one a line, # starts a comment line): the host's Main and the tests
// drive the game through a Session.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Session {
	readonly TextWriter output;

	public Session(TextWriter output) {
		this.output = output;
	}

	// True after quit, or once the game asked to quit (Application.Quit).
	public bool Ended { get; private set; }

	// A fresh engine, the assets, the scene as at launch, and its first frame.
	public void Start() {
		Engine.Reset();
		Screen.width = 1136;
		Screen.height = 640;
		Prefabs.Make();
		Engine.SceneLoader = Scene.Build;
		Engine.BuildScene(Scene.Build);
		Engine.Step();
	}

	public void Do(string line) {
		line = line.Trim();
		if (Ended || line.Length == 0 || line.StartsWith("#")) return;
		output.WriteLine("> " + line);
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space), arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		string[] xy = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (verb) {
		case "tap":
		case "down":
		case "up":
			tk2dUIItem item = UnityEngine.Object.FindObjectsOfType<tk2dUIItem>().LastOrDefault(i => i.name == arg);
			if (item == null)
				output.WriteLine(verb + " " + arg + ": not found");
			else if (!(verb == "tap" ? item.SimulateClick() : verb == "down" ? item.SimulateDown() : item.SimulateUp()))
				output.WriteLine(verb + " " + arg + ": refused");
			break;
		case "touch":
		case "move":
			Input.SetTouch(Number(xy[0]), Number(xy[1]));
			break;
		case "lift":
			Input.LiftTouch();
			break;
		case "wait":
			Engine.Run(Number(arg));
			break;
		case "answer":
			if (!DeviceDialog.Answer(arg)) output.WriteLine("answer " + arg + ": no such button");
			break;
		case "offline":
			Application.internetReachability = NetworkReachability.NotReachable;
			break;
		case "online":
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			break;
		case "background":
		case "foreground":
			Engine.ApplicationPause(verb == "background");
			break;
		case "back":
			Input.PressKeyUp(KeyCode.Escape);
			Engine.Step();
			break;
		case "type":
			tk2dUITextInput input = UnityEngine.Object.FindObjectsOfType<tk2dUITextInput>().LastOrDefault();
			if (input == null) output.WriteLine("type: no text input");
			else input.Text = arg;
			break;
		case "show":
			Show();
			break;
		case "quit":
			Quit();
			break;
		default:
			output.WriteLine("unknown command: " + verb);
			break;
		}
		if (Engine.QuitRequested) Quit();
	}

	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	void Quit() {
		if (Ended) return;
		Ended = true;
		Engine.ApplicationQuit();
		output.WriteLine("quit");
	}

	// What is on screen: each active root object with its visible texts, sprites and pictures, then the sounds playing
	// and the open dialog.
	void Show() {
		output.WriteLine("-- screen at " + Time.unscaledTime.ToString("0.00", CultureInfo.InvariantCulture) + " s --");
		foreach (GameObject root in Engine.SceneRoots) {
			var parts = new List<string>();
			foreach (tk2dTextMesh t in root.GetComponentsInChildren<tk2dTextMesh>())
				if (t.enabled && t.text.Length > 0) parts.Add("\"" + t.text.Replace("\n", " / ") + "\"");
			foreach (var g in root.GetComponentsInChildren<tk2dBaseSprite>().Where(s => s.enabled && s.CurrentSprite != null).GroupBy(s => s.CurrentSprite.name))
				parts.Add(g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
			foreach (SpriteRenderer r in root.GetComponentsInChildren<SpriteRenderer>().Where(r => r.sprite != null))
				parts.Add(r.sprite.name.Length > 0 ? r.sprite.name : "picture " + r.sprite.texture.width + "x" + r.sprite.texture.height);
			output.WriteLine(root.name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
		}
		string[] sounds = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name).ToArray();
		if (sounds.Length > 0) output.WriteLine("sounds: " + string.Join(", ", sounds));
		if (DeviceDialog.Current != null) output.WriteLine(DeviceDialog.Current);
	}
}
