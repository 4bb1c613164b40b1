// Stand-in for Unity's Random: one seedable generator for the whole game.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

		/// <summary>Starts the sequence again from seed, so that a run can be repeated.</summary>
		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		/// <summary>A number from 0 to 1, both included.</summary>
		public static float value
		{
			get { return (float)generator.Next(0, 16777217) / 16777216f; }
		}

		/// <summary>A number from min to max, both included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>An integer from min included to max excluded; min when they are equal.</summary>
		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			return min < max ? generator.Next(min, max) : max + 1 + generator.Next(min - max);
		}
	}
}
