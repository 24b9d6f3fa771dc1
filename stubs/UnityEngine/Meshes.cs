// Stand-in for Unity's Mesh, MeshFilter, TextMesh and Sprite: keep references and strings only, draw nothing.
namespace UnityEngine
{
	public class Mesh : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}
}
