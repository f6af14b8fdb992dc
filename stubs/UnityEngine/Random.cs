// Stand-in for Unity's Random (UnityEngine): one seedable generator behind Range.
namespace UnityEngine {
	public static class Random {
		static System.Random _generator = new System.Random();
		static int _seed;

		public static int seed {
			get { return _seed; }
			set {
				_seed = value;
				_generator = new System.Random(value);
			}
		}

		// max excluded; min when max <= min.
		public static int Range(int min, int max) {
			return max <= min ? min : _generator.Next(min, max);
		}

		// Both ends included; min > max allowed.
		public static float Range(float min, float max) {
			double u = _generator.Next(0, (1 << 24) + 1) / (double)(1 << 24);
			return (float)(min + (max - min) * u);
		}
	}
}
