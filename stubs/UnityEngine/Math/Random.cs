/*
 * Stand-in for UnityEngine's Random (not the real library): a seeded System.Random behind Unity's
 * calls. Range(float, float) includes max; Range(int, int) excludes max and returns min when
 * max <= min.
 */
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed = Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		public static void InitState(int seed)
		{
			s_Seed = seed;
			s_Rng = new System.Random(seed);
		}
		public static int seed
		{
			get { return s_Seed; }
			set { InitState(value); }
		}

		/// 0..1, both ends included.
		public static float value { get { return (float)(s_Rng.Next(0, 16777217) / 16777216.0); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = (float)(s_Rng.NextDouble() * 2.0 * Math.PI);
				float r = (float)Math.Sqrt(s_Rng.NextDouble());
				return new Vector2(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle));
			}
		}
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 p;
				do
				{
					p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				} while (p.sqrMagnitude > 1f);
				return p;
			}
		}
	}
}
