/*
 * Tutorial effect that points at the map mark found by the sibling FindMapMark: it can spawn a
 * finger animation at the mark and can finish the sibling TutorialStep when the mark's Button is
 * clicked. InitEffect fetches references, then acts at once if the mark is already known or
 * otherwise waits for OnMarkFound. FinishEffect removes the subscription, the click listener and
 * the finger. Update copies the mark's local position onto the finger each frame so it follows a
 * moving mark.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FirstExperienceController
{
	[RequireComponent(typeof(TutorialStep))]
	[RequireComponent(typeof(FindMapMark))]
	public class AddFingerToMapMark : AdditionalEffect
	{
		[SerializeField]
		private RectTransform fingerAnimationPrefab;
		[SerializeField]
		private bool useFingerAnimation = true;
		[SerializeField]
		private bool endStepOnPush;
		[SerializeField]
		private TutorialStepEndingMark endingMark = TutorialStepEndingMark.additional1;

		private FindMapMark markFinder;
		private RectTransform fingerAnimation;

		private Button markButton;
		private TutorialStep step;

		private bool listnerAdded;

		public override void InitEffect()
		{
			// References come first because SearchForMark and UpdateFingerPosition both read
			// markFinder.
			base.InitEffect();

			InitReferences();
			SearchForMark();
			UpdateFingerPosition();
		}

		public override void FinishEffect()
		{
			base.FinishEffect();
			markFinder.OnMarkFound -= OnMarkFound;
			RemoveListner();
			RemoveFinger();
		}

		private void InitReferences()
		{
			markFinder = GetComponent<FindMapMark>();
			step = GetComponent<TutorialStep>();
		}

		private void SearchForMark()
		{
			if (markFinder.IsMarkInitialized)
			{
				if (useFingerAnimation)
				{
					AddMarkAnimation();
				}
				if(endStepOnPush)
				{
					AddListner();
				}
			}
			else
			{
				markFinder.OnMarkFound += OnMarkFound;
			}
		}

		private void Update()
		{
			UpdateFingerPosition();
		}

		private void OnMarkFound()
		{
			if (useFingerAnimation)
			{
				AddMarkAnimation();
			}
			if(endStepOnPush)
			{
				AddListner();
			}
			// Unsubscribing here stops later mark assignments from spawning a second finger or
			// adding a second listener.
			markFinder.OnMarkFound -= OnMarkFound;
		}

		private void AddMarkAnimation()
		{
			AddFinger();
		}

		private void AddListner()
		{
			// A mark without a Button gets no listener and listnerAdded stays false, so
			// RemoveListner does nothing.
			markButton = markFinder.Mark.GetComponent<Button>();
			if (markButton != null)
			{
				markButton.onClick.AddListener(OnClick);
				listnerAdded = true;
			}
		}

		private void OnClick()
		{
			step.FinishStep(endingMark);
		}

		private void AddFinger()
		{
			Transform markTransform = markFinder.Mark.transform;
			// Parented to the mark's parent, so the localPosition copied in UpdateFingerPosition
			// is in the same space as the mark's.
			fingerAnimation = Instantiate(fingerAnimationPrefab, markTransform.position, Quaternion.identity, markTransform.parent);
		}

		private void RemoveListner()
		{
			if (listnerAdded)
			{
				markButton.onClick.RemoveListener(OnClick);
				listnerAdded = false;
			}
		}

		private void RemoveFinger()
		{
			if (fingerAnimation != null)
			{
				Destroy(fingerAnimation.gameObject);
			}
		}

		private void UpdateFingerPosition()
		{
			if (markFinder != null && markFinder.Mark != null && fingerAnimation != null)
			{
				fingerAnimation.transform.localPosition = markFinder.Mark.transform.localPosition;
			}
		}
	}
}
