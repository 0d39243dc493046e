// Stand-in for the Unity engine's audio (plain replacement, not the real engine): no sound, but a source plays for its clip's length in unscaled time.
namespace UnityEngine {

	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		bool playing;
		float started;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.unscaledTime - started < clip.length); } }

		public void Play() {
			playing = clip != null;
			started = Time.unscaledTime;
		}

		public void Stop() { playing = false; }
	}
}
