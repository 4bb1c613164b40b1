// Stand-in for Unity's RectTransformUtility: screen points against UI rectangles.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		/// <summary>
		/// True when the screen point lies in the rect. With no camera, as on an overlay canvas,
		/// screen points are world points.
		/// </summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			return rect.rect.Contains(rect.InverseTransformPoint(screenPoint));
		}
	}
}
