// Stand-in for Unity's Input: the host's tap is the touch (mouse button 0) of one frame, and its key
// command a key pressed in one frame.
using StandIn;

namespace UnityEngine
{
	public static class Input
	{
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Engine.mouseDownFrame == Time.frameCount;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.KeyDown(key);
		}
	}

	public enum KeyCode
	{
		E = 101,
		M = 109
	}
}
