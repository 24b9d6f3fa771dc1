// Stand-in for Unity's Collision: the other side of a contact, passed to OnCollisionEnter/Stay/Exit.
namespace UnityEngine
{
	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
	}
}
