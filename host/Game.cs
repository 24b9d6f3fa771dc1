// Starts the game in the engine stand-in and carries out the host's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Boot resets the engine and its statics, Run turns one typed line into inputs and engine
	/// frames, and Click calls a game script's public method by name. Every command that changes
	/// state ends by running at least one frame of FrameTime.
	/// </summary>
	public static class Game
	{
		/// <summary>
		/// The fixed step for every frame the host runs, so a run of commands plays out the same
		/// way each time.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		/// <summary>
		/// The first Boot records every writable static field of the game and engine assemblies,
		/// and each later Boot writes those values back, so a second boot starts from the same
		/// statics as the first.
		/// </summary>
		static List<(FieldInfo, object)> statics;

		public static bool quit => Engine.quit;

		// Starts from a clean engine: the start scene, with PlayerPrefs from the file (null keeps them in memory only).
		public static void Boot (string prefsFile)
		{
			Engine.Reset ();
			// Const and readonly fields are skipped. Fields of open generic types are skipped
			// because reading a static field of an open generic type throws.
			if (statics == null) {
				statics = new List<(FieldInfo, object)> ();
				foreach (Type type in typeof (startScript).Assembly.GetTypes ().Concat (typeof (Engine).Assembly.GetTypes ()))
					foreach (FieldInfo f in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly && !type.IsGenericTypeDefinition)
							statics.Add ((f, f.GetValue (null)));
			} else
				foreach ((FieldInfo f, object value) in statics)
					f.SetValue (null, value);
			Scenes.Register ();
			Prefabs.Register ();
			Engine.UsePrefsFile (prefsFile);
			Engine.LoadScene ("startScene");
		}

		public static void Frames (float seconds)
		{
			// Rounds to whole frames, with at least one: 0.5 s gives 30 frames, and 0.001 s rounds
			// to 0 and becomes 1. The loop stops early once the game quits.
			int count = Math.Max (1, (int)Math.Round (seconds / FrameTime));
			for (int i = 0; i < count && !Engine.quit; i++)
				Engine.Frame (FrameTime);
		}

		public static void Run (string line)
		{
			// Runs of spaces and tabs count as one separator, so a blank line does nothing.
			string[] w = line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				return;
			// n lines up with w, and n[0] stays 0. numbers is true only if every word after the
			// command parses as an invariant-culture float, so "wait 1,5" fails its guard.
			float[] n = new float[w.Length];
			bool numbers = true;
			for (int i = 1; i < w.Length; i++)
				numbers &= float.TryParse (w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
			// A command whose when guard fails falls through to default, as does an unknown key
			// name.
			switch (w[0]) {
			case "wait" when w.Length == 2 && numbers:
				Frames (n[1]);
				break;
			case "click" when w.Length == 2 || w.Length == 3:
				Click (w[1], w.Length == 3 ? w[2] : null);
				break;
			case "key" when w.Length == 2 && Enum.TryParse (w[1], out KeyCode key):
				Engine.PressKey (key);
				Frames (FrameTime);
				break;
			case "touch" when w.Length == 4 && numbers:
				// touch x y seconds uses at least 2 frames, so Began and Ended fall on different
				// frames. For example, 0.1 s gives 6 frames: Began, four Stationary, Ended.
				int frames = Math.Max (2, (int)Math.Round (n[3] / FrameTime));
				for (int i = 0; i < frames && !Engine.quit; i++) {
					Engine.SetTouch (n[1], n[2], i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary);
					Engine.Frame (FrameTime);
				}
				Engine.ClearTouches ();
				break;
			case "drag" when w.Length == 5 && numbers:
				// drag x1 y1 x2 y2 holds the button over 11 frames at tenths of the way, for
				// example x 0, 10, ... 100 for "drag 0 0 100 0". It then releases at the end point
				// on a twelfth frame.
				for (int i = 0; i <= 10; i++) {
					Engine.SetMouse (true, n[1] + (n[3] - n[1]) * i / 10f, n[2] + (n[4] - n[2]) * i / 10f);
					Engine.Frame (FrameTime);
				}
				Engine.SetMouse (false, n[3], n[4]);
				Engine.Frame (FrameTime);
				break;
			case "app" when w.Length == 2 && (w[1] == "pause" || w[1] == "resume"):
				Engine.SendToAll ("OnApplicationPause", w[1] == "pause");
				Frames (FrameTime);
				break;
			case "show" when w.Length == 1:
				Console.WriteLine ("scene " + Engine.sceneName);
				foreach (GameObject go in Engine.sceneObjects)
					if (go.activeInHierarchy && go.GetComponent<Text> () is Text text && !string.IsNullOrEmpty (text.text))
						Console.WriteLine ("text " + go.name + ": " + text.text.Replace ("\n", " | "));
				break;
			case "find" when w.Length >= 2:
				// The words after "find" are joined with single spaces, so names containing spaces
				// can be found. An active object of that name is preferred over an inactive one.
				string name = string.Join (" ", w.Skip (1));
				GameObject found = Engine.sceneObjects.FirstOrDefault (go => go.name == name && go.activeInHierarchy) ?? Engine.sceneObjects.FirstOrDefault (go => go.name == name);
				Console.WriteLine (found == null ? "find " + name + ": none" : string.Format ("find {0}: active {1} position {2} rotation {3} scale {4}",
					name, found.activeInHierarchy, found.transform.position, found.transform.eulerAngles, found.transform.localScale));
				break;
			case "prefs" when w.Length == 1:
				foreach (KeyValuePair<string, string> pair in PlayerPrefs.all)
					Console.WriteLine ("pref " + pair.Key + " " + pair.Value);
				break;
			default:
				Console.WriteLine ("unknown or malformed command: " + line);
				break;
			}
		}

		// A button: the public method of that name on the first active script that has it.
		static void Click (string method, string arg)
		{
			// Only the first match in sceneObjects order is called. A method counts when its
			// parameter count fits (none without an argument, one with) and it is declared in the
			// game's assembly, so public methods that scripts inherit from the engine are passed
			// over.
			foreach (MonoBehaviour mb in Engine.sceneObjects.Where (go => go.activeInHierarchy).SelectMany (go => go.GetComponents<MonoBehaviour> ())) {
				MethodInfo m = mb.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public)
					.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == (arg == null ? 0 : 1) && x.DeclaringType.Assembly == typeof (startScript).Assembly);
				if (m == null)
					continue;
				object[] args = null;
				if (arg != null) {
					Type type = m.GetParameters ()[0].ParameterType;
					try {
						// A string parameter gets the word as it is, and other types go through
						// Convert.ChangeType, so "2" becomes an int. A FormatException stops the
						// click without trying later scripts.
						args = new[] { type == typeof (string) ? arg : Convert.ChangeType (arg, type, CultureInfo.InvariantCulture) };
					} catch (FormatException) {
						Console.WriteLine ("click " + method + ": " + arg + " is not a " + type.Name);
						return;
					}
				}
				try {
					// Reflection wraps what the method throws, so the inner exception is reported,
					// and the frame after it still runs.
					m.Invoke (mb, args);
				} catch (TargetInvocationException e) {
					Engine.Report (e.InnerException);
				}
				Frames (FrameTime);
				return;
			}
			Console.WriteLine ("click " + method + ": no active script has it");
		}
	}
}
