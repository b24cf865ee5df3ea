// Stand-in for FarseerUnity's XNA-style vector (Microsoft.Xna.Framework.FVector2) used by the
// Farseer stand-in: X and Y in world units.
using System;

namespace Microsoft.Xna.Framework
{
	public struct FVector2
	{
		public float X, Y;

		public FVector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public static FVector2 Zero { get { return new FVector2(0f, 0f); } }

		public float Length()
		{
			return (float)Math.Sqrt(X * X + Y * Y);
		}

		public static FVector2 operator +(FVector2 a, FVector2 b) { return new FVector2(a.X + b.X, a.Y + b.Y); }
		public static FVector2 operator -(FVector2 a, FVector2 b) { return new FVector2(a.X - b.X, a.Y - b.Y); }
		public static FVector2 operator *(FVector2 v, float f) { return new FVector2(v.X * f, v.Y * f); }
	}
}
