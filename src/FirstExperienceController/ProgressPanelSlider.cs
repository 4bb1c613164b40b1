using UnityEngine;
using UnityEngine.UI;

namespace FirstExperienceController
{
	/// <summary>
	/// The tutorial's progress bar; its slider shows the progress, from 0 to 1.
	/// </summary>
	public class ProgressPanelSlider : MonoBehaviour
	{
		[SerializeField]
		private Slider slider;

		public float Progress
		{
			get
			{
				return slider.value;
			}
			set
			{
				slider.value = value;
			}
		}
	}
}
