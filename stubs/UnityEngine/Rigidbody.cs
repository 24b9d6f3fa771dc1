// Stand-in for Unity's Rigidbody: velocity, mass and forces; Physics.Step moves it.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public CollisionDetectionMode collisionDetectionMode { get; set; }

		public void AddForce (Vector3 force)
		{
			AddForce (force, ForceMode.Force);
		}

		/// <summary>
		/// Velocity changes at once here, while Unity applies added forces at the next physics
		/// step.
		/// </summary>
		public void AddForce (Vector3 force, ForceMode mode)
		{
			switch (mode) {
			case ForceMode.Force:
				velocity += force * (Time.fixedDeltaTime / mass);
				break;
			case ForceMode.Acceleration:
				velocity += force * Time.fixedDeltaTime;
				break;
			case ForceMode.Impulse:
				velocity += force / mass;
				break;
			case ForceMode.VelocityChange:
				velocity += force;
				break;
			}
		}
	}
}
