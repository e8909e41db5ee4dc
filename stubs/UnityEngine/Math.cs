// Stands in for Unity (UnityEngine), which is not here: the vector and rotation math the scripts use.
// The rotations are System.Numerics' quaternions.
using N = System.Numerics;

namespace UnityEngine {
	public enum Space { World, Self }

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 back => new Vector3(0f, 0f, -1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		const float Deg2Rad = System.MathF.PI / 180f;
		N.Quaternion q;

		Quaternion(N.Quaternion q) {
			this.q = q;
		}
		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		// Unity turns about z, then x, then y: roll, pitch, then yaw.
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Deg2Rad, x * Deg2Rad, z * Deg2Rad));
		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(new N.Vector3(axis.x, axis.y, axis.z)), angle * Deg2Rad));

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs) => new Quaternion(lhs.q * rhs.q);
		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			N.Vector3 v = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.q);
			return new Vector3(v.X, v.Y, v.Z);
		}
		public override string ToString() => $"({q.X:F2}, {q.Y:F2}, {q.Z:F2}, {q.W:F2})";
	}
}
