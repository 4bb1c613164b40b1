/*
 * Places prefab animations on the tutorial UI while a step's effect runs and removes them when it
 * finishes. On init it finds the TutorialStep on this GameObject once and takes its TutorialUI. It
 * then sizes a result array to the prefab count and asks TutorialUI to add each prefab at its
 * matching screen position. Finishing hands each stored instance back to TutorialUI for removal.
 */
using UnityEngine;

namespace FirstExperienceController
{
	public class AnimationAdder : AdditionalEffect
	{

		/// <summary>
		/// Placement for one prefab, paired by index with animationToAddPrefabs. The settings array
		/// must have at least as many entries as there are prefabs.
		/// </summary>
		[System.Serializable]
		public class PositionSettings
		{
			public float xPresentOfScreen;
			public float yPresentOfScreen;
		}


		[SerializeField]
		public RectTransform[] animationToAddPrefabs = new RectTransform[0];

		[SerializeField]
		public PositionSettings[] animationSettings = new PositionSettings[0];


		private RectTransform[] addedAnimations;
		
		private TutorialStep step;
		private TutorialUI tutorialUI;

		public override void InitEffect()
		{
			base.InitEffect();
			InitReferences();
			AddCustomAnimations();
		}

		public override void FinishEffect()
		{
			RemoveCustomAnimation ();
			base.FinishEffect();
		}

		private void InitReferences()
		{
			if(step == null)
			{
				step = gameObject.GetComponent<TutorialStep>();
				tutorialUI = step.tutorialUI;
			}
			addedAnimations = new RectTransform[animationToAddPrefabs.Length];
		}

		private void AddCustomAnimations()
		{
			for(int i = 0; i < animationToAddPrefabs.Length; i++)
			{
				addedAnimations[i] = tutorialUI.AddCustomAnimation(animationToAddPrefabs[i], 
				                                           animationSettings[i].xPresentOfScreen, animationSettings[i].yPresentOfScreen);
			}
		}
		
		private void RemoveCustomAnimation() 
		{
			for(int i = 0; i < animationToAddPrefabs.Length; i++)
			{
				tutorialUI.RemoveCustomAnimation(addedAnimations[i]);
			}
		}
	}
}
