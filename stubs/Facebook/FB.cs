// Stand-in for the Facebook SDK for Unity (plain sign-in stand-in, not the real SDK): the user is set by
// env FB_USER_ID, FB_USER_NAME and FB_FRIENDS (comma separated ids); the login screen is a system dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity {

	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult {
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { }
	public interface IShareResult : IResult { }

	class Result : ILoginResult, IGraphResult, IShareResult {
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string RawResult { get; set; }
		public IDictionary<string, object> ResultDictionary {
			get { return Json.Deserialize(RawResult) as IDictionary<string, object> ?? new Dictionary<string, object>(); }
		}
	}

	public class AccessToken {
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; private set; }

		internal AccessToken(string userId) {
			UserId = userId;
		}
	}

	public static class FB {
		// Scores posted through "/me/scores" this session, by user id.
		static readonly Dictionary<string, int> scores = new Dictionary<string, int>();
		static int posts;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		static string Setting(string name, string fallback) {
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}
		static string UserId { get { return Setting("FB_USER_ID", "100001"); } }
		static string UserName { get { return Setting("FB_USER_NAME", "Player"); } }
		static string[] Friends {
			get { return Setting("FB_FRIENDS", "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries); }
		}

		static void Answer<T>(FacebookDelegate<T> callback, JsonNode raw, string error = null, bool cancelled = false) where T : IResult {
			IResult r = new Result { RawResult = raw.ToJsonString(), Error = error, Cancelled = cancelled };
			Engine.Later(() => { if (callback != null) callback((T)r); });
		}

		static void Fail<T>(FacebookDelegate<T> callback, string error) where T : IResult {
			Answer(callback, new JsonObject { ["error"] = error }, error);
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null) {
			IsInitialized = true;
			Engine.Later(() => { if (onInitComplete != null) onInitComplete(); });
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) {
			// The permissions argument is ignored and the dialog asks only Yes or No, whereas the
			// SDK's login asks the user to grant the listed permissions.
			DeviceDialog.Open("Facebook", "Log in as " + UserName + "?", new[] { "Yes", "No" }, button => {
				if (button == 0) {
					AccessToken.CurrentAccessToken = new AccessToken(UserId);
					Answer(callback, new JsonObject { ["user_id"] = UserId, ["access_token"] = Guid.NewGuid().ToString("N") });
				} else {
					Answer(callback, new JsonObject { ["cancelled"] = true }, null, true);
				}
			});
		}

		public static void LogOut() {
			AccessToken.CurrentAccessToken = null;
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null) {
			string q = query.TrimStart('/');
			string me = UserId;
			if (!IsLoggedIn) {
				Fail(callback, "An active access token must be used to query information about the current user.");
			} else if (q.StartsWith("me?fields=friends")) {
				JsonArray list = new JsonArray(Friends.Take(20).Select(id => (JsonNode)new JsonObject { ["id"] = id }).ToArray());
				Answer(callback, new JsonObject { ["friends"] = new JsonObject { ["data"] = list }, ["id"] = me });
			} else if (q.StartsWith("me?fields=")) {
				Answer(callback, new JsonObject { ["name"] = UserName, ["id"] = me });
			} else if (q == "me/scores" && method == HttpMethod.POST) {
				scores[me] = int.Parse(formData["score"]);
				Answer(callback, new JsonObject { ["success"] = true });
			} else if (q.StartsWith("app/scores")) {
				// The player and friends who posted a score, best first; a friend's name is not known here.
				JsonArray list = new JsonArray(scores.Where(s => s.Key == me || Friends.Contains(s.Key)).OrderByDescending(s => s.Value)
					.Select(s => (JsonNode)new JsonObject { ["score"] = s.Value, ["user"] = new JsonObject { ["name"] = s.Key == me ? UserName : s.Key, ["id"] = s.Key } }).ToArray());
				Answer(callback, new JsonObject { ["data"] = list });
			} else {
				Fail(callback, "Unsupported request: " + query);
			}
		}

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback) {
			// No share dialog appears and the post always succeeds, whereas the SDK's FeedShare
			// shows a dialog the user can cancel.
			Debug.Log("[facebook] " + UserName + " shared: " + linkName + " " + linkDescription + " " + link);
			Answer(callback, new JsonObject { ["id"] = UserId + "_" + ++posts });
		}
	}
}
