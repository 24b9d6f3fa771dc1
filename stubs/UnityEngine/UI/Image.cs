// Stand-in for Unity UI's Image: keeps its sprite and fill amount, draws nothing.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		float fill = 1f;
		// As in Unity, kept within 0..1.
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01 (value); } }
	}
}
