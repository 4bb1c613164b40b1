/*
 * Hides chosen tutorial UI elements through TutorialUI while the effect runs and clears that
 * hiding on finish. Init resolves the references, then asks TutorialUI to hide each resolved
 * element. Update repeats this every frame while not paused, so elements that appear later are
 * hidden too. Each distinct non-null element is recorded once. FinishEffect clears the hiding for
 * every recorded element and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FirstExperienceController
{
	[RequireComponent(typeof(TutorialStep))]
	public class ButtonHiderShortTutorial : AdditionalEffect
	{
        [SerializeField]
		private List<UIElement> elementsToHide = new List<UIElement>();
		private List<UIManagebleElement> hidedElements = new List<UIManagebleElement>();

		private TutorialStep tutorialStep;
		private TutorialUI tutorialUI;

		public override void InitEffect ()
		{
			base.InitEffect();
			InitReferences();
			HideElements();
		}

		public override void FinishEffect()
		{
			RevealElements();
			base.FinishEffect ();
		}

		private void InitReferences()
		{
			if(tutorialStep == null)
			{
				tutorialStep = gameObject.GetComponent<TutorialStep>();
				tutorialUI = tutorialStep.tutorialUI;
			}
		}

		private void HideElements()
		{
			for(int i = 0; i < elementsToHide.Count; i++)
			{
				UIManagebleElement managebleElement = tutorialUI.GetExternalElement(elementsToHide[i]);
				tutorialUI.HideElement(managebleElement);

				if(managebleElement != null && !hidedElements.Contains(managebleElement))
				{
					hidedElements.Add(managebleElement);
				}
			}
		}

		private void Update()
		{
			if(!paused) 
			{
				HideElements();
			}
		}

		private void RevealElements()
		{
			for(int i = 0; i < hidedElements.Count; i++)
			{
				tutorialUI.ClearHiding(hidedElements[i]);
				hidedElements[i] = null;
			}
			hidedElements.Clear();
		}
	}
}
