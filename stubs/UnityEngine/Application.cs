// Stand-in for Unity's Application, Debug, Resources and TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string bundleIdentifier => "com.studio.racer";
		public static int targetFrameRate { get; set; } = -1;

		public static void LoadLevel (string name) => Engine.pendingScene = name;
		public static void OpenURL (string url) => Debug.Log ("Application.OpenURL " + url);
		public static void CaptureScreenshot (string filename, int superSize) => Debug.Log ("Application.CaptureScreenshot " + filename);

		public static void Quit ()
		{
			Debug.Log ("Application.Quit");
			PlayerPrefs.Flush ();
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static Object Load (string path) => (Object)Engine.Prefab (path) ?? LoadText (path);

		public static Object Load (string path, Type systemTypeInstance) => systemTypeInstance == typeof (TextAsset) ? LoadText (path) : Engine.Prefab (path);

		static TextAsset LoadText (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists (file) ? new TextAsset { name = Path.GetFileName (path), text = File.ReadAllText (file) } : null;
		}
	}
}
