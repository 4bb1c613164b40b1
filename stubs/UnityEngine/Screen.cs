// Stand-in for Unity's Screen: a fixed virtual landscape phone screen of 1280 by 720 pixels.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}
	}
}
