// Stand-in for the Unity engine's maths types, written from what the game's scripts call; not
// Unity's own code. Rotations use Unity's convention: Euler angles in degrees, applied z, x, then y.
using System;
using N = System.Numerics;

namespace UnityEngine
{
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

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).ToNumerics().Length();

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var distance = Distance(current, target);
			if (distance <= maxDistanceDelta || distance == 0f)
			{
				return target;
			}
			return current + (target - current) / distance * maxDistanceDelta;
		}

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

		internal N.Vector3 ToNumerics() => new N.Vector3(x, y, z);

		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;
	}

	public struct Quaternion
	{
		internal N.Quaternion Value;

		public static Quaternion identity => new Quaternion { Value = N.Quaternion.Identity };

		internal static N.Quaternion Euler(Vector3 degrees)
		{
			const float toRadians = MathF.PI / 180f;
			return N.Quaternion.CreateFromYawPitchRoll(degrees.y * toRadians, degrees.x * toRadians, degrees.z * toRadians);
		}

		internal static Vector3 ToEuler(N.Quaternion q)
		{
			var forward = N.Vector3.Transform(N.Vector3.UnitZ, q);
			var up = N.Vector3.Transform(N.Vector3.UnitY, q);
			var right = N.Vector3.Transform(N.Vector3.UnitX, q);
			return new Vector3(Degrees(MathF.Asin(Math.Clamp(-forward.Y, -1f, 1f))), Degrees(MathF.Atan2(forward.X, forward.Z)), Degrees(MathF.Atan2(right.Y, up.Y)));
		}

		private static float Degrees(float radians)
		{
			var degrees = radians * 180f / MathF.PI % 360f;
			return degrees < 0f ? degrees + 360f : degrees;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Max(float a, float b) => Math.Max(a, b);
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();

		/// <summary>
		/// This stub never returns 1, unlike Unity, whose value includes 1. So Range(float) here
		/// never returns its maximum, which Unity's can.
		/// </summary>
		public static float value => (float)_random.NextDouble();

		public static void InitState(int seed)
		{
			_random = new System.Random(seed);
		}

		public static int Range(int minInclusive, int maxExclusive) => minInclusive >= maxExclusive ? minInclusive : _random.Next(minInclusive, maxExclusive);

		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
	}
}
