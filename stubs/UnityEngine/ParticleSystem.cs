// Stand-in for Unity's ParticleSystem: alive for a fixed time of game time after Play, draws nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		const float duration = 1f;
		float playStart = float.NegativeInfinity;

		public bool enableEmission { get; set; } = true;

		public void Play ()
		{
			playStart = Time.time;
		}

		public void Play (bool withChildren)
		{
			Play ();
		}

		public bool IsAlive (bool withChildren)
		{
			return Time.time < playStart + duration;
		}
	}
}
