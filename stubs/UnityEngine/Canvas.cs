// Stand-in for Unity's Canvas and CanvasGroup: keep state only, draw nothing.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}
}
