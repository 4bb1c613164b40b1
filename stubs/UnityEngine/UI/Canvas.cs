// Stand-in for Unity's Canvas: a disabled canvas shows nothing and takes no touch.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}
}
