// Stand-in for Unity's RenderSettings, QualitySettings and Screen: keep values only; the screen is a 720 by 1280 portrait phone.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
		public static Color fogColor { get; set; }
	}

	public static class QualitySettings
	{
		// A fresh project's default level on Android: 2 of 0..5.
		static int level = 2;

		public static int GetQualityLevel ()
		{
			return level;
		}

		public static void SetQualityLevel (int index, bool applyExpensiveChanges)
		{
			level = index;
		}
	}

	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
	}
}
