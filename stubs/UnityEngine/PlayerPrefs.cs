// Stand-in for UnityEngine.PlayerPrefs: kept in a JSON file named by the PLAYERPREFS setting
// (default playerprefs.json in the working folder), written on Save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json"; } }

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			return Values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		/// <summary>
		/// Nothing is written to disk except here, unlike Unity, which also writes preferences when
		/// the application quits.
		/// </summary>
		public static void Save()
		{
			File.WriteAllText(Path, JsonSerializer.Serialize(Values));
		}
	}
}
