// Stand-in for Unity's Sprite: an image's name for the host to show; nothing is drawn.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		private Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}
}
