// Stand-in for the Facebook sample's Util helper (own replacement): picks the lists out of Graph API answers.
using System.Collections.Generic;
using Facebook.MiniJSON;

public static class Util
{
	/// <summary>The "friends"."data" list of a "me?fields=friends" answer: one dictionary per friend.</summary>
	public static List<object> DeserializeJSONFriends(string response)
	{
		Dictionary<string, object> root = Json.Deserialize(response) as Dictionary<string, object>;
		object friends;
		if (root == null || !root.TryGetValue("friends", out friends))
			return new List<object>();
		return Data(friends);
	}

	/// <summary>The "data" list of a "/app/scores" answer: dictionaries with "score" and "user" (a dictionary with "name", "id").</summary>
	public static List<object> DeserializeScores(string response)
	{
		return Data(Json.Deserialize(response));
	}

	private static List<object> Data(object answer)
	{
		Dictionary<string, object> d = answer as Dictionary<string, object>;
		object data;
		return d != null && d.TryGetValue("data", out data) && data is List<object> ? (List<object>)data : new List<object>();
	}
}
