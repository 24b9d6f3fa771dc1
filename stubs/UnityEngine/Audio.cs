// Stand-in for Unity's AudioSource and AudioClip: keep state only, play no sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float playStart;

		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1f;
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }

		public bool isPlaying {
			get { return playing && (loop || (clip != null && Time.realtimeSinceStartup < playStart + clip.length)); }
		}

		public void Play ()
		{
			playing = true;
			playStart = Time.realtimeSinceStartup;
		}

		public void Stop ()
		{
			playing = false;
		}
	}
}
