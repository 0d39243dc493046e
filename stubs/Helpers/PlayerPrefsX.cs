// Stand-in for the PlayerPrefsX helper script (own replacement): bools, longs and string arrays kept in PlayerPrefs.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static long GetLong(string key)
	{
		long value;
		return long.TryParse(PlayerPrefs.GetString(key, ""), out value) ? value : 0;
	}

	public static void SetLong(string key, long value)
	{
		PlayerPrefs.SetString(key, value.ToString());
	}

	public static string[] GetStringArray(string key)
	{
		string json = PlayerPrefs.GetString(key, "");
		return json == "" ? new string[0] : JsonSerializer.Deserialize<string[]>(json);
	}

	public static void SetStringArray(string key, string[] value)
	{
		// Kept as JSON text in this stub, unlike PlayerPrefsX, which packs arrays in its own
		// format.
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(value));
	}
}
