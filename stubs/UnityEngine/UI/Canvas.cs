// Stand-in for Unity's Canvas: a disabled canvas shows nothing and takes no touch.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		[SerializeField]
		private int m_SortingOrder;

		/// <summary>Canvases of a higher order show over those of a lower one.</summary>
		public int sortingOrder
		{
			get { return m_SortingOrder; }
			set { m_SortingOrder = value; }
		}
	}
}
