// Replacement for the outside anti-cheat package's ObscuredPrefs: the same calls, kept through
// PlayerPrefs under the same keys, with no encryption.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static int GetInt(string key) => PlayerPrefs.GetInt(key);
		public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
		public static string GetString(string key) => PlayerPrefs.GetString(key);
		public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
		public static void DeleteAll() => PlayerPrefs.DeleteAll();
		public static void Save() => PlayerPrefs.Save();
	}
}
