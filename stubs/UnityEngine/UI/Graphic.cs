// Stand-in for Unity UI's Graphic: keeps its colour only, draws nothing.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		Color colorValue = Color.white;

		public virtual Color color { get { return colorValue; } set { colorValue = value; } }
	}
}
