// Stand-in for Unity's Input: the host's tap is the touch (mouse button 0) of one frame.
using StandIn;

namespace UnityEngine
{
	public static class Input
	{
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Engine.mouseDownFrame == Time.frameCount;
		}
	}
}
