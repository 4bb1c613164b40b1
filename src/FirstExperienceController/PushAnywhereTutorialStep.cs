/*
 * A tutorial step that ends with doneMark on any press of the primary mouse button. On start it
 * asks the shared tutorial UI to allot each listed element and, when disableButtons is set, turns
 * off raycasting on that element's Image. On completion it turns those raycasts back on and clears
 * every allotment, which leaves both lists empty for the next start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FirstExperienceController {
	public class PushAnywhereTutorialStep : TutorialStep {

		[SerializeField]
		public List<UIElement> buttonsToAllot = new List<UIElement>();

		[SerializeField]
		private bool disableButtons = true;

		[SerializeField]
		private TutorialStepEndingMark doneMark = TutorialStepEndingMark.straight;

		private List<Image> disableRaycastImages = new List<Image>();
		private List<UIManagebleElement> allotedElements = new List<UIManagebleElement>();

		public override void StartStep() {
			base.StartStep();
			InitStep();
		}

		public override void CompleteStep() {
			base.CompleteStep();
			FlushStep();
		}

		private void InitStep() {
			for(int i = 0; i < buttonsToAllot.Count; i++) {
				UIManagebleElement element = tutorialUI.AllotUIElement(buttonsToAllot[i]);
				allotedElements.Add(element);
				// Only the Images switched off here are stored, so FlushStep re-enables just
				// those.
				if (disableButtons && element.GetComponent<Image>() != null) {
					element.GetComponent<Image>().raycastTarget = false;
					disableRaycastImages.Add(element.GetComponent<Image>());
				}
			}
		}

		private void FlushStep() {
			foreach(Image image in disableRaycastImages) {
				image.raycastTarget = true;
			}

			disableRaycastImages.Clear();

			foreach(UIManagebleElement element in allotedElements) {
				tutorialUI.ClearAllot(element);
			}

			allotedElements.Clear();
		}

		protected virtual void Update() {
			// Update runs only while the object is active, and the base StartStep turns it on
			// while CompleteStep turns it off.
			if (Input.GetMouseButtonDown(0)) {
				FinishStep (doneMark);
			}
		}
	}

}
