// Stand-in for Unity's Ray and RaycastHit: a ray and what Physics.Raycast/SphereCast found.
namespace UnityEngine
{
	public struct Ray
	{
		internal Vector3 origin;
		internal Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}
}
