// Stand-in for the AppsFlyer analytics SDK (plain replacement): its calls are printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer {

	public static void init(string devKey) {
		Debug.Log("[AppsFlyer] init");
	}

	public static void setAppID(string appId) {
		Debug.Log("[AppsFlyer] app id set");
	}

	/// <summary>
	/// Neither callback is ever sent here, unlike the SDK, which reports the install's conversion
	/// data or an error.
	/// </summary>
	public static void loadConversionData(string callbackObject, string onData, string onError) {
		Debug.Log("[AppsFlyer] conversion data requested");
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> values) {
		Debug.Log("[AppsFlyer] event " + eventName + " {" + string.Join(", ", values.Select(v => v.Key + "=" + v.Value)) + "}");
	}
}
