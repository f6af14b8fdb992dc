// Stand-in for Unity's Mathf (UnityEngine): the few math helpers the game calls.
using System;

namespace UnityEngine {
	public struct Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static int Abs(int value) {
			return Math.Abs(value);
		}

		public static float Floor(float f) {
			return (float)Math.Floor(f);
		}

		public static float Max(float a, float b) {
			return Math.Max(a, b);
		}

		public static float Min(float a, float b) {
			return Math.Min(a, b);
		}
	}
}
