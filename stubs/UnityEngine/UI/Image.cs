// Stand-in for Unity UI's Image: keeps its sprite and fill amount, draws nothing.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}
}
