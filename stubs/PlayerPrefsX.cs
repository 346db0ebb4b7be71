// Stand-in for PlayerPrefsX (arrays in PlayerPrefs), kept as JSON strings through PlayerPrefs.
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray)
	{
		// Stored as JSON text, unlike the real class's Base64 byte packing.
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(intArray));
	}

	//キーがなければdefaultSize個のdefaultValue
	public static int[] GetIntArray(string key, int defaultValue = 0, int defaultSize = 0)
	{
		if (!PlayerPrefs.HasKey(key)) return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
		return JsonSerializer.Deserialize<int[]>(PlayerPrefs.GetString(key));
	}

	//PlayerPrefsはnullを持てないので空文字で保存
	public static void SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray.Select(s => s ?? string.Empty).ToArray()));
	}

	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key)) return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
		return JsonSerializer.Deserialize<string[]>(PlayerPrefs.GetString(key));
	}
}
