// Stand-in for Unity's Quaternion (UnityEngine): x,y,z,w as given; Euler conversions (Unity's Z, X, Y order).
using System;

namespace UnityEngine {
	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion Euler(float x, float y, float z) {
			double h = Math.PI / 360.0;
			double cx = Math.Cos(x * h), sx = Math.Sin(x * h);
			double cy = Math.Cos(y * h), sy = Math.Sin(y * h);
			double cz = Math.Cos(z * h), sz = Math.Sin(z * h);
			return new Quaternion((float)(cz * cy * sx + cx * sy * sz), (float)(cz * cx * sy - cy * sx * sz),
				(float)(cx * cy * sz - cz * sx * sy), (float)(cx * cy * cz + sx * sy * sz));
		}

		// Angles in degrees, each in [0, 360); the value is normalized first.
		public Vector3 eulerAngles {
			get {
				double n = Math.Sqrt(x * x + y * y + z * z + w * w);
				if (n < 1e-9) {
					return new Vector3(0, 0, 0);
				}
				double qx = x / n, qy = y / n, qz = z / n, qw = w / n;
				double m12 = 2 * (qy * qz - qw * qx);
				double ax = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -m12)));
				double ay = Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy));
				double az = Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz));
				return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
			}
		}

		static float Degrees(double radians) {
			double d = radians * 180.0 / Math.PI % 360.0;
			if (d < 0) {
				d += 360.0;
			}
			return Math.Abs(d - 360.0) < 1e-4 || Math.Abs(d) < 1e-4 ? 0f : (float)d;
		}

		public override string ToString() {
			// Prints full floats; Unity rounds each component to fixed decimals.
			return "(" + x + ", " + y + ", " + z + ", " + w + ")";
		}
	}
}
