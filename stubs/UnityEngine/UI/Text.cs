// Stand-in for Unity UI's Text: keeps its string and font size, draws nothing.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		string textValue = "";

		public virtual string text { get { return textValue; } set { textValue = value; } }
		public int fontSize { get; set; } = 14;
	}
}
