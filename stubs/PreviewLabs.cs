// Working replacement for PreviewLabs' PlayerPrefs: a key-value store of the current profile. The
// profiles are the subfolders of DataFolder(); a profile's values live in a file in its folder, or
// in the data folder itself while that profile has no folder.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static string profile = string.Empty;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= Prefs.Read(File);

		static string File
		{
			get
			{
				string folder = Path.Combine(DataFolder(), profile);
				return Path.Combine(profile != string.Empty && Directory.Exists(folder) ? folder : DataFolder(), FileName);
			}
		}

		internal static void Unload()
		{
			values = null;
			profile = string.Empty;
		}

		public static string DataFolder() => Directory.CreateDirectory(Path.Combine(Host.PersistentPath, "Profiles")).FullName;

		/// <summary>Switches to the named profile and loads its values.</summary>
		public static void UpdateProfile(string name)
		{
			profile = name ?? string.Empty;
			values = null;
		}

		public static void Flush() => Prefs.Write(File, Values);

		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value.ToString();
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetString(string key, string value) => Values[key] = value;
	}
}
