// Stand-in for Unity UI's Selectable, Button and Scrollbar: keep state only; the host presses buttons by method name.
namespace UnityEngine.UI
{
	public class Selectable : Behaviour
	{
		Image imageValue;

		public bool interactable { get; set; } = true;
		public Image image { get { return imageValue != null ? imageValue : GetComponent<Image> (); } set { imageValue = value; } }
	}

	public class Button : Selectable
	{
	}

	public class Scrollbar : Selectable
	{
		public float value { get; set; }
	}
}
