// Stand-in for the Unity engine (UnityEngine 4.x), not Unity itself: the value types and the
// random numbers that the game's scripts use.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator -(Vector3 v) { return v * -1f; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.000}, {1:0.000}, {2:0.000})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity { get { return new Quaternion { w = 1f }; } }

		// Angles in degrees; the turn is about z, then x, then y, as in Unity.
		public Vector3 eulerAngles
		{
			set
			{
				double half = Math.PI / 360.0;
				double cx = Math.Cos(value.x * half), sx = Math.Sin(value.x * half);
				double cy = Math.Cos(value.y * half), sy = Math.Sin(value.y * half);
				double cz = Math.Cos(value.z * half), sz = Math.Sin(value.z * half);
				w = (float)(cy * cx * cz + sy * sx * sz);
				x = (float)(cy * sx * cz + sy * cx * sz);
				y = (float)(sy * cx * cz - cy * sx * sz);
				z = (float)(cy * cx * sz - sy * sx * cz);
			}
		}

		// Turns v: v + w t + u x t, where u is the vector part and t = 2 u x v.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		// The maximum is left out.
		public static int Range(int min, int max)
		{
			return source.Next(min, max);
		}

		// The maximum is included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * source.Next(1000001) / 1000000f;
		}
	}
}
