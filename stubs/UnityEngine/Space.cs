// Stand-in for Unity's Space: whether a transform's rotation is about world or local axes.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
