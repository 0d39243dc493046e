// Stand-in for the BrainCloud client library's client and services (plain back end stand-in, not the real
// service): global properties and versioned leaderboards kept in the JSON file named by env BACKEND_FILE.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using BrainCloud.JsonFx.Json;
using UnityEngine;

namespace BrainCloud {

	public delegate void SuccessCallback(string jsonResponse, object cbObject);
	public delegate void FailureCallback(int status, int reasonCode, string jsonError, object cbObject);

	public class BrainCloudClient {
		public bool Authenticated { get; internal set; }
		public BrainCloudSocialLeaderboard SocialLeaderboardService { get; private set; }
		public BrainCloudGlobalApp GlobalAppService { get; private set; }
		internal string ProfileId = "";
		// {"properties": {...config's "data"...}, "leaderboards": {"ID": {"VERSION": [entries]}}}
		internal readonly JsonObject state;
		readonly string file = Environment.GetEnvironmentVariable("BACKEND_FILE");

		internal BrainCloudClient() {
			// Without BACKEND_FILE, state starts empty and Save writes nothing, so posted scores
			// last only as long as this client, unlike the real service, which keeps them on its
			// servers.
			state = !string.IsNullOrEmpty(file) && File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : new JsonObject();
			SocialLeaderboardService = new BrainCloudSocialLeaderboard(this);
			GlobalAppService = new BrainCloudGlobalApp(this);
		}

		internal void Save() {
			if (!string.IsNullOrEmpty(file)) File.WriteAllText(file, state.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}

		internal static JsonObject Child(JsonObject parent, string key) {
			if (parent[key] is not JsonObject child) {
				child = new JsonObject();
				parent[key] = child;
			}
			return child;
		}

		// Runs the request on a later frame, as from a network: its data comes in the service's envelope,
		// no data (or no network) as a failure.
		internal void Send(Func<JsonNode> request, SuccessCallback success, FailureCallback failure, object cbObject) {
			// Nothing here checks Authenticated, so requests succeed before sign-in, whereas the
			// real service rejects calls from a client with no session.
			Engine.Later(() => {
				int status = 900, reason = 90001;
				string message = "Network error";
				if (Application.internetReachability != NetworkReachability.NotReachable) {
					JsonNode data = request();
					if (data != null) {
						if (success != null) success(JsonWriter.Serialize(new JsonObject { ["data"] = data, ["status"] = 200 }), cbObject);
						return;
					}
					status = 404;
					reason = 40400;
					message = "Nothing stored";
				}
				Debug.Log("[backend] " + message);
				if (failure != null) failure(status, reason, JsonWriter.Serialize(new JsonObject { ["status"] = status, ["reason_code"] = reason, ["status_message"] = message }), cbObject);
			});
		}
	}

	public class BrainCloudGlobalApp {
		readonly BrainCloudClient client;

		internal BrainCloudGlobalApp(BrainCloudClient client) {
			this.client = client;
		}

		public void ReadProperties(SuccessCallback success = null, FailureCallback failure = null, object cbObject = null) {
			client.Send(() => client.state["properties"] is JsonObject p && p.Count > 0 ? p.DeepClone() : null, success, failure, cbObject);
		}
	}

	public class BrainCloudSocialLeaderboard {
		public enum SortOrder { HIGH_TO_LOW, LOW_TO_HIGH }

		readonly BrainCloudClient client;

		internal BrainCloudSocialLeaderboard(BrainCloudClient client) {
			this.client = client;
		}

		// A leaderboard turns over daily: its version is the number of days from 1970-01-01 to today's local date.
		static int CurrentVersion {
			get { return (DateTime.Now.Date - new DateTime(1970, 1, 1)).Days; }
		}

		// The stored entries of one version (none: an empty list, not stored).
		JsonArray Entries(string leaderboardId, int versionId) {
			return client.state["leaderboards"]?[leaderboardId]?[versionId.ToString()] as JsonArray ?? new JsonArray();
		}

		public void GetGlobalLeaderboardVersions(string leaderboardId, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null) {
			client.Send(() => {
				var stored = client.state["leaderboards"]?[leaderboardId] as JsonObject ?? new JsonObject();
				var ids = stored.Select(v => int.Parse(v.Key)).Append(CurrentVersion).Distinct().OrderBy(v => v);
				return new JsonObject { ["leaderboardId"] = leaderboardId, ["versions"] = new JsonArray(ids.Select(v => (JsonNode)new JsonObject { ["versionId"] = v }).ToArray()) };
			}, success, failure, cbObject);
		}

		public void GetGlobalLeaderboardPageByVersion(string leaderboardId, SortOrder sort, int startIndex, int endIndex, bool includeLeaderboardSize, int versionId, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null) {
			client.Send(() => {
				var rows = Entries(leaderboardId, versionId).Select(e => e.DeepClone().AsObject());
				rows = sort == SortOrder.HIGH_TO_LOW ? rows.OrderByDescending(e => (long)e["score"]) : rows.OrderBy(e => (long)e["score"]);
				JsonArray page = new JsonArray();
				int rank = 0;
				foreach (JsonObject e in rows) {
					if (rank >= startIndex && rank <= endIndex) {
						e["rank"] = rank + 1;
						page.Add(e);
					}
					rank++;
				}
				JsonObject data = new JsonObject { ["leaderboardId"] = leaderboardId, ["versionId"] = versionId, ["leaderboard"] = page, ["moreBefore"] = startIndex > 0, ["moreAfter"] = rank > endIndex + 1 };
				if (includeLeaderboardSize) data["leaderboardSize"] = rank;
				return data;
			}, success, failure, cbObject);
		}

		// The player's entry in today's version keeps the best score posted, with that post's data.
		public void PostScoreToLeaderboard(string leaderboardId, long score, string jsonOtherData, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null) {
			client.Send(() => {
				JsonArray entries = Entries(leaderboardId, CurrentVersion);
				if (entries.Parent == null) BrainCloudClient.Child(BrainCloudClient.Child(client.state, "leaderboards"), leaderboardId)[CurrentVersion.ToString()] = entries;
				JsonObject mine = entries.OfType<JsonObject>().FirstOrDefault(e => (string)e["playerId"] == client.ProfileId);
				if (mine == null) {
					entries.Add(new JsonObject { ["playerId"] = client.ProfileId, ["score"] = score, ["data"] = JsonNode.Parse(jsonOtherData) });
				} else if (score > (long)mine["score"]) {
					mine["score"] = score;
					mine["data"] = JsonNode.Parse(jsonOtherData);
				}
				client.Save();
				return new JsonObject();
			}, success, failure, cbObject);
		}
	}
}

namespace BrainCloud.JsonFx.Json {

	public static class JsonWriter {
		public static string Serialize(object value) {
			return JsonSerializer.Serialize(value);
		}
	}
}
