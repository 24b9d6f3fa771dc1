// Stand-in for Unity's PlayerPrefs: kept in memory, loaded from and written through to the file the host names.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, string> store = new SortedDictionary<string, string> (System.StringComparer.Ordinal);
		static string file;
		static bool dirty;

		public static IEnumerable<KeyValuePair<string, string>> all => store;

		public static int GetInt (string key) => GetInt (key, 0);

		public static int GetInt (string key, int defaultValue)
		{
			string value;
			int result;
			return store.TryGetValue (key, out value) && int.TryParse (value, out result) ? result : defaultValue;
		}

		public static string GetString (string key)
		{
			string value;
			return store.TryGetValue (key, out value) ? value : "";
		}

		public static void SetInt (string key, int value)
		{
			store[key] = value.ToString ();
			dirty = true;
		}

		// One "key value" pair a line.
		internal static void Load (string path)
		{
			file = path;
			dirty = false;
			store.Clear ();
			if (path == null || !File.Exists (path))
				return;
			foreach (string line in File.ReadAllLines (path)) {
				string[] parts = line.Trim ().Split (new[] { ' ' }, 2);
				if (parts.Length == 2)
					store[parts[0]] = parts[1].Trim ();
			}
		}

		/// <summary>
		/// Unity's PlayerPrefs.Save has no counterpart in this class, so values reach the file only
		/// when Flush runs after a change.
		/// </summary>
		internal static void Flush ()
		{
			if (!dirty || file == null)
				return;
			dirty = false;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, string> pair in store)
				lines.Add (pair.Key + " " + pair.Value);
			File.WriteAllLines (file, lines);
		}
	}
}
