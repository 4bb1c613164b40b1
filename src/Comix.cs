/*
 * Plays a sequence of comic pages taken from this object's children, showing one page at a time
 * and each page's messages in turn through a single localized text field. OnEnable resets and
 * shows the first page, Update advances on a timer, NextStep moves through messages and then
 * pages, and EndComix notifies listeners, reports completion and destroys the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Comix : MonoBehaviour
{
	public event Action OnEndComix;

	[SerializeField]
	private float showComixPageTime = 5f;

	private float currentShowComixPageTime;

	[SerializeField]
	private Text comixText;

	private int currentStepIndex;

	private ComixStep[] steps = new ComixStep[0];

	private void OnEnable()
	{
		currentStepIndex = 0;
		// The true argument includes inactive children, so pages that start hidden are still
		// collected.
		steps = GetComponentsInChildren<ComixStep>(true);
		foreach (ComixStep comixStep in steps)
		{
			comixStep.gameObject.SetActive(value: false);
		}
		if (steps.Length > 0)
		{
			SetComixPage(steps[currentStepIndex]);
		}
	}

	private void Update()
	{
		// Unscaled time keeps the timer running while the game's time scale is zero.
		currentShowComixPageTime += Time.unscaledDeltaTime;
		if (currentShowComixPageTime > showComixPageTime)
		{
			NextStep();
		}
	}

	public void NextStep()
	{
		currentShowComixPageTime = 0f;
		if (steps[currentStepIndex].HaveMessagesLeft)
		{
			SetMessage(steps[currentStepIndex].NextMessage());
			return;
		}
		steps[currentStepIndex].gameObject.SetActive(value: false);
		currentStepIndex++;
		if (currentStepIndex < steps.Length)
		{
			SetComixPage(steps[currentStepIndex]);
		}
		else
		{
			EndComix();
		}
	}

	private void SetComixPage(ComixStep step)
	{
		step.gameObject.SetActive(value: true);
		SetMessage(step.CurrentMessage);
	}

	private void SetMessage(string message)
	{
		comixText.text = XLocalization.Get(message);
	}

	public void EndComix()
	{
		if (this.OnEndComix != null)
		{
			this.OnEndComix();
		}
		MediatorUnityAnalytics.TutorialComixComplete();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
