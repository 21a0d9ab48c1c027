// Stands in for the Unity engine: the value types (Color, Vector2, Vector3, Quaternion, Matrix4x4)
// and Mathf, with only the members that the game's scripts call.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds its colours, the road's or the river's, as numbers from 0 to 1.
	/// </summary>
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color red => new Color(1f, 0f, 0f, 1f);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => new Quaternion { w = 1f };

		/// <summary>Rotates about z, then x, then y, as the engine does; angles in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			double hx = x * Math.PI / 360, hy = y * Math.PI / 360, hz = z * Math.PI / 360;
			double cx = Math.Cos(hx), sx = Math.Sin(hx), cy = Math.Cos(hy), sy = Math.Sin(hy), cz = Math.Cos(hz), sz = Math.Sin(hz);
			return new Quaternion {
				w = (float)(cy * cx * cz + sy * sx * sz),
				x = (float)(cy * sx * cz + sy * cx * sz),
				y = (float)(sy * cx * cz - cy * sx * sz),
				z = (float)(cy * cx * sz - sy * sx * cz)
			};
		}

		public Vector3 eulerAngles
		{
			// This stub has only a setter. In Unity, eulerAngles can also be read; here, code that
			// reads it does not compile.
			set { this = Euler(value.x, value.y, value.z); }
		}
	}

	public struct Matrix4x4
	{
		/// <summary>
		/// Unity's Matrix4x4 holds its sixteen values itself. This one keeps them in an array made
		/// on first use, so a copy made after that shares its cells with the original.
		/// </summary>
		private float[] m;

		private float[] Cells => m ??= new float[16];

		public float this[int row, int column]
		{
			get { return Cells[row * 4 + column]; }
			set { Cells[row * 4 + column] = value; }
		}

		public static Matrix4x4 identity
		{
			get {
				var r = new Matrix4x4();
				r[0, 0] = r[1, 1] = r[2, 2] = r[3, 3] = 1f;
				return r;
			}
		}

		/// <summary>Translation times rotation times scale.</summary>
		public static Matrix4x4 TRS(Vector3 t, Quaternion q, Vector3 s)
		{
			float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z, xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
			float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
			var r = identity;
			r[0, 0] = (1 - 2 * (yy + zz)) * s.x; r[0, 1] = 2 * (xy - wz) * s.y; r[0, 2] = 2 * (xz + wy) * s.z; r[0, 3] = t.x;
			r[1, 0] = 2 * (xy + wz) * s.x; r[1, 1] = (1 - 2 * (xx + zz)) * s.y; r[1, 2] = 2 * (yz - wx) * s.z; r[1, 3] = t.y;
			r[2, 0] = 2 * (xz - wy) * s.x; r[2, 1] = 2 * (yz + wx) * s.y; r[2, 2] = (1 - 2 * (xx + yy)) * s.z; r[2, 3] = t.z;
			return r;
		}

		public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
		{
			var r = identity;
			r[0, 0] = 2f / (right - left); r[0, 3] = -(right + left) / (right - left);
			r[1, 1] = 2f / (top - bottom); r[1, 3] = -(top + bottom) / (top - bottom);
			r[2, 2] = -2f / (zFar - zNear); r[2, 3] = -(zFar + zNear) / (zFar - zNear);
			return r;
		}
	}

	public static class Mathf
	{
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Min(float a, float b) => a < b ? a : b;
	}
}
