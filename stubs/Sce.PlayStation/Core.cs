// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. Core math: vectors, FMath, Rectangle.
using System;
using System.Globalization;

namespace Sce.PlayStation.Core
{
	public struct Vector2 : IEquatable<Vector2>
	{
		public float X;
		public float Y;

		public static readonly Vector2 Zero = new Vector2(0.0f, 0.0f);

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float Length()
		{
			return (float)System.Math.Sqrt(X * X + Y * Y);
		}

		/// <summary>The vector of length 1 in the same direction (this one is left as it is); a zero vector stays zero.</summary>
		public Vector2 Normalize()
		{
			float length = Length();
			if (length == 0.0f)
			{
				return Zero;
			}
			return new Vector2(X / length, Y / length);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X + b.X, a.Y + b.Y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X - b.X, a.Y - b.Y);
		}

		public static Vector2 operator *(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X * b.X, a.Y * b.Y);
		}

		public static Vector2 operator *(Vector2 a, float f)
		{
			return new Vector2(a.X * f, a.Y * f);
		}

		public static Vector2 operator /(Vector2 a, float f)
		{
			return new Vector2(a.X / f, a.Y / f);
		}

		public static bool operator ==(Vector2 a, Vector2 b)
		{
			return a.X == b.X && a.Y == b.Y;
		}

		public static bool operator !=(Vector2 a, Vector2 b)
		{
			return !(a == b);
		}

		public bool Equals(Vector2 other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			return obj is Vector2 && this == (Vector2)obj;
		}

		public override int GetHashCode()
		{
			return X.GetHashCode() ^ (Y.GetHashCode() * 397);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
		}
	}

	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}
	}

	/// <summary>Four floats; R, G, B, A name the same values as X, Y, Z, W (the game uses it as a colour).</summary>
	public struct Vector4 : IEquatable<Vector4>
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public static readonly Vector4 Zero = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public float R
		{
			get { return X; }
			set { X = value; }
		}

		public float G
		{
			get { return Y; }
			set { Y = value; }
		}

		public float B
		{
			get { return Z; }
			set { Z = value; }
		}

		public float A
		{
			get { return W; }
			set { W = value; }
		}

		public bool Equals(Vector4 other)
		{
			return X == other.X && Y == other.Y && Z == other.Z && W == other.W;
		}

		public override bool Equals(object obj)
		{
			return obj is Vector4 && Equals((Vector4)obj);
		}

		public override int GetHashCode()
		{
			return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919) ^ (W.GetHashCode() * 104729);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2},{3})", X, Y, Z, W);
		}
	}

	public static class FMath
	{
		public static float Clamp(float value, float min, float max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static float Abs(float value)
		{
			return value < 0.0f ? -value : value;
		}
	}

	public struct Rectangle
	{
		public float X;
		public float Y;
		public float Width;
		public float Height;

		public Rectangle(float x, float y, float width, float height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}
	}
}
