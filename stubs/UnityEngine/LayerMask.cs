// Stand-in for Unity's LayerMask: the project's layer names and numbers.
namespace UnityEngine
{
	public struct LayerMask
	{
		public static int NameToLayer (string layerName)
		{
			switch (layerName) {
			case "Default": return 0;
			case "TransparentFX": return 1;
			case "Ignore Raycast": return 2;
			case "Water": return 4;
			case "UI": return 5;
			case "Player": return 8;
			case "road": return 9;
			case "ramp": return 10;
			default: return -1;
			}
		}
	}
}
