// Stand-in for Unity's AudioSource (UnityEngine): plays nothing; prints one line when it starts a clip.
using System.Globalization;

namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		bool _playing;

		// Playing from Play until Stop.
		public bool isPlaying {
			get { return _playing; }
		}

		public void Play() {
			if (clip == null) {
				return;
			}
			_playing = true;
			System.Console.Out.WriteLine("[sound] " + clip.name + " vol " + volume.ToString(CultureInfo.InvariantCulture));
		}

		public void Stop() {
			_playing = false;
		}
	}
}
