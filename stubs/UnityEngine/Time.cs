// Stands in for UnityEngine.Time (driven by the engine's frame loop) and UnityEngine.Random.
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_fDeltaTime;
		internal static float s_fTime;
		internal static int s_nFrameCount;
		internal static float s_fTimeScale = 1f;

		// inside FixedUpdate this is the fixed step, as in Unity
		public static float deltaTime { get { return s_fDeltaTime; } }
		public static float time { get { return s_fTime; } }

		public static float timeScale
		{
			get { return s_fTimeScale; }
			set { s_fTimeScale = value; }
		}

		internal static void Reset()
		{
			s_fDeltaTime = 0f;
			s_fTime = 0f;
			s_nFrameCount = 0;
			s_fTimeScale = 1f;
		}
	}

	public static class Random
	{
		internal static System.Random s_pRandom = new System.Random(0);

		// max excluded (min when max <= min)
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return s_pRandom.Next(min, max);
		}

		// from min up to (just short of) max
		public static float Range(float min, float max)
		{
			return min + (float)s_pRandom.NextDouble() * (max - min);
		}
	}
}
