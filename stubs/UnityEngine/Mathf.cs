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
	}
}
