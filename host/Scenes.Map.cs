// mapScene: mapScript (level count, back) and savegamedata (101 level buttons on a grid, their stars, the marker).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static void MapScene ()
		{
			// Levels sizes both arrays and the loop, so levelbtns[i] and stars[i] both belong to
			// the button labelled i + 1.
			const int Levels = 101;
			Build.Camera ("Main Camera", "MainCamera", null);
			GameObject canvas = Build.UI ("can_map", null, typeof (Canvas));
			mapScript map = Build.UI<mapScript> ("mapScript", canvas.transform);
			map.LevelNos = Build.UI<Text> ("LevelNos", canvas.transform);
			map.scrollViewObj = Build.UI ("scrollView", canvas.transform);
			map.content = Build.UI ("content", map.scrollViewObj.transform);

			savegamedata save = Build.UI<savegamedata> ("savegamedata", canvas.transform);
			save.levelbtns = new GameObject[Levels];
			save.stars = new GameObject[Levels];
			for (int i = 0; i < Levels; i++) {
				GameObject button = save.levelbtns[i] = Build.UI ("level" + (i + 1), map.content.transform, typeof (Button));
				// Five columns 140 apart, centred on x = 0, with integer division starting a new
				// row every five levels, 160 higher each time. For example, i = 7 gives column 2,
				// so x = 0, and row 1, so y = 160. The last level, i = 100, sits alone at (-280,
				// 3200).
				button.transform.localPosition = new Vector3 ((i % 5 - 2) * 140f, i / 5 * 160f, 0f);
				Text number = button.GetComponentInChildren<Text> ();
				number.gameObject.name = "levelNo";
				number.text = (i + 1).ToString ();
				// Each star image is a child of its level button, so it moves with the button
				// inside content.
				save.stars[i] = Build.UI ("stars" + (i + 1), button.transform, typeof (Image));
			}
			// The marker hangs from content rather than from a button, so it scrolls with the grid
			// but is placed on its own.
			save.marker = Build.UI ("marker", map.content.transform, typeof (Image));
		}
	}
}
