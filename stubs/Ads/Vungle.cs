// Stand-in for the Vungle video ads SDK (plain replacement): an ad plays while online and ends with a completed view after a few seconds of unscaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs {

	public double TimeWatched;
	public double TotalDuration;
	public bool IsCompletedView;
}

public static class Vungle {

	const float AdLength = 5f;

	public static event Action onAdStartedEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
	public static event Action<bool> adPlayableEvent;

	static bool inited, playing, paused, finishPending;

	public static void init(string iosAppId, string androidAppId, string windowsAppId) {
		inited = true;
		playing = paused = finishPending = false;
		Engine.Later(() => {
			foreach (Action<bool> h in Live(adPlayableEvent)) h(isAdvertAvailable());
		});
	}

	public static bool isAdvertAvailable() {
		return inited && !playing && Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static void setSoundEnabled(bool enabled) {
	}

	public static void playAdWithOptions(Dictionary<string, object> options) {
		if (!isAdvertAvailable()) {
			return;
		}
		playing = true;
		Debug.Log("[Vungle] video ad playing");
		foreach (Action h in Live(onAdStartedEvent)) h();
		Engine.Later(Finish, AdLength);
	}

	static void Finish() {
		if (paused) {
			finishPending = true;
			return;
		}
		playing = false;
		Debug.Log("[Vungle] video ad finished");
		AdFinishedEventArgs args = new AdFinishedEventArgs { TimeWatched = AdLength, TotalDuration = AdLength, IsCompletedView = true };
		foreach (Action<AdFinishedEventArgs> h in Live(onAdFinishedEvent)) h(args);
	}

	// Handlers of scripts destroyed since they subscribed (by an engine reset) are skipped.
	static IEnumerable<T> Live<T>(T handlers) where T : Delegate {
		return handlers == null ? Enumerable.Empty<T>() : handlers.GetInvocationList().Where(h => !(h.Target is UnityEngine.Object) || (UnityEngine.Object)h.Target != null).Cast<T>();
	}

	// While the app is in the background the ad does not end.
	public static void onPause() {
		paused = true;
	}

	public static void onResume() {
		paused = false;
		if (finishPending) {
			finishPending = false;
			Finish();
		}
	}
}
