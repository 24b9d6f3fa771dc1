// Stand-in for Unity's Collider and BoxCollider: axis-aligned boxes that Physics tests against.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger { get; set; }
		public bool enabled { get; set; } = true;

		// The Rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody> ();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}
}
