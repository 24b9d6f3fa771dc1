// Stand-in for Unity's Time: scaled and unscaled clocks, kept by the frame loop.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; internal set; }
		internal static float time;

		internal static void Reset ()
		{
			deltaTime = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			realtimeSinceStartup = 0f;
			time = 0f;
		}
	}
}
