// Stand-in for Unity's Camera: keeps its settings only, renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; }
		public float farClipPlane { get; set; } = 1000f;
		public float fieldOfView { get; set; } = 60f;

		public static Camera main {
			get {
				foreach (Camera camera in Object.FindObjectsOfType<Camera> ())
					if (camera.enabled && camera.CompareTag ("MainCamera"))
						return camera;
				return null;
			}
		}
	}
}
