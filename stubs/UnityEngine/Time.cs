// Stand-in for Unity's Time: game time is scaled by timeScale, unscaled time is not. During a fixed
// step, time and deltaTime are those of the step, as in Unity's FixedUpdate.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		private static float frameTime;
		private static float frameDeltaTime;
		private static float fixedTime;
		private static bool inFixedStep;

		public static float time
		{
			get { return inFixedStep ? fixedTime : frameTime; }
		}

		public static float deltaTime
		{
			get { return inFixedStep ? fixedDeltaTime : frameDeltaTime; }
		}

		public static float fixedDeltaTime
		{
			get { return 0.02f; }
		}

		public static float unscaledTime { get; private set; }

		public static float unscaledDeltaTime { get; private set; }

		public static int frameCount { get; private set; }

		internal static void Advance(float delta)
		{
			frameCount++;
			unscaledDeltaTime = delta;
			unscaledTime += delta;
			frameDeltaTime = delta * timeScale;
			frameTime += frameDeltaTime;
		}

		/// <summary>Starts the next fixed step if game time has reached it.</summary>
		internal static bool BeginFixedStep()
		{
			if (fixedTime + fixedDeltaTime > frameTime)
			{
				return false;
			}
			fixedTime += fixedDeltaTime;
			inFixedStep = true;
			return true;
		}

		internal static void EndFixedStep()
		{
			inFixedStep = false;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			frameTime = frameDeltaTime = fixedTime = unscaledTime = unscaledDeltaTime = 0f;
			inFixedStep = false;
			frameCount = 0;
		}
	}
}
