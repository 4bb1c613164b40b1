// Stand-in for Unity Standard Assets' CrossPlatformInput: the virtual joystick and buttons. Nothing
// in the build reads them yet.
namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
	}
}
