// Stand-in for Unity's ParticleSystem (UnityEngine): no particles; alive for one second (60 frames) after Play.
namespace UnityEngine {
	public class ParticleSystem : Component {
		const int LIFE_FRAMES = 60;
		int _aliveUntilFrame;

		public bool enableEmission { get; set; } = true;

		// Plays on awake, as a freshly made effect does.
		internal override void Awoken() {
			Play(false);
		}

		public void Play(bool withChildren) {
			_aliveUntilFrame = Time.frameCount + LIFE_FRAMES;
			if (withChildren) {
				foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>()) {
					ps._aliveUntilFrame = _aliveUntilFrame;
				}
			}
		}

		public bool IsAlive(bool withChildren) {
			if (!withChildren) {
				return Time.frameCount < _aliveUntilFrame;
			}
			foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>()) {
				if (Time.frameCount < ps._aliveUntilFrame) {
					return true;
				}
			}
			return false;
		}
	}
}
